/*
 * Backs a category search page. It pages category records from the API into Collection, filters
 * them by a search text, deletes single records, and hands one or more chosen records back to the
 * page that opened it. OnNavigateToAsync stores the caller's NavigationParameter and loads the
 * first page. Reload, Search and LoadMore build request paths from the shared OffSetStatus counter
 * and the remembered search text, and all of them hand the path to LoadCollection. Chosen records
 * leave through WeakReferenceMessenger on the token the caller supplied, followed by navigation to
 * the caller's return view, so NavParameter must be set before SelectCommand or ConfirmCommand
 * run.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class CategorySearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Text bound to the search box; it is only read when SearchCommand runs.
        /// </summary>
        private string _searhText;
        /// <summary>
        /// Last submitted search text, kept so LoadMore pages within the same filter. Reload and
        /// navigation set it to null, which means no filter.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<CategoryBind> _collection;
        /// <summary>
        /// Route segment of the categories endpoint, used for list requests and, with the record Id
        /// appended, for deletes.
        /// </summary>
        private readonly string _controller = "/Categories";

        /// <summary>
        /// Commands are created once here; DeleteCommand and SelectCommand take the row's
        /// CategoryBind as their parameter.
        /// </summary>
        public CategorySearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfCategory, MaterialDesignIcons.AccountGroup);
            SearchCommand = new RelayCommand( Search);
            ConfirmCommand = new RelayCommand( Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<CategoryBind>(Delete);
            SelectCommand = new RelayCommand<CategoryBind>(SelectItem);

            Collection = new ObservableCollection<CategoryBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }


        /// <summary>
        /// Deletes one record on the server after an internet check and the user's confirmation,
        /// then removes it from the local list.
        /// </summary>
        private async void Delete(CategoryBind entity)
        {
            CancellationTokenSource? deleteTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet())
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }

                MessageBoxResult result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);

                if (result == MessageBoxResult.OK)
                {
                    // The new source goes into the shared _cancelTokenSource field as well as into
                    // a local, and it cancels the request once the configured timeout passes.
                    _cancelTokenSource = deleteTokenSource = new CancellationTokenSource();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    string path = _prefix + _version + _controller + "/" + entity.Id;
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                    // A false result leaves the rows and the offset as they were and shows no
                    // message here.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    Collection.Remove(entity);
                    // The server list has shrunk by one, so the paging offset moves back one. With
                    // a step of 20, one LoadMore makes the offset 20; a delete makes it 19, and
                    // the next LoadMore asks from 39, where the first record not yet shown now
                    // sits.
                    OffSetStatus--;
                    IsBusy = false;
                    _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
               
            }
            catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
            finally {
                // Runs also when there was no connection or the user declined, in which case no
                // source was created here and nothing is disposed.
                deleteTokenSource?.Dispose();
            }

        }


        /// <summary>
        /// Appends the next page. The offset is advanced before the request, and LoadCollection
        /// rolls it back if the request fails: 20 becomes 40, then 20 again on error.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;

            // The last search's text is reused, so further pages stay within the same filter; no
            // search pages the unfiltered list.
            if (string.IsNullOrEmpty(_activeSearchText))
            {     
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }
            LoadCollection(path, false);

        }

        /// <summary>
        /// Drops the search filter and reloads the first page of the full list, replacing the
        /// current rows.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        /// <summary>
        /// Sends every ticked row back to the caller. The count must be between 1 and
        /// NavParameter.MaxItemSelect; otherwise only a warning is shown and the page stays open.
        /// </summary>
        private void Confirm()
        {
            var selectedCategories = Collection.Where(x => x.IsSelected)
                                               .ToList();

            if (selectedCategories.Count <= 0 || selectedCategories.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new VMSendMessage<CategoryBind>(selectedCategories),
                                                    NavParameter.SendMessageToken);
                _navigationService.Navigate(NavParameter.ViewGoBack);
            }
        }
        /// <summary>
        /// Starts a new filtered search from offset 0; empty text leaves the current list and
        /// filter unchanged. The raw text is remembered, and the request uses it trimmed,
        /// upper-cased and URL-encoded, as LoadMore does.
        /// </summary>
        private void Search()
        {


            if (string.IsNullOrEmpty(SearhText)) { return; }
            _activeSearchText = SearhText;

            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }
        /// <summary>
        /// Single-row pick that ignores a null row. It wraps the row in a one-item list so the
        /// receiver gets the same message type as from Confirm, then returns to the calling view.
        /// </summary>
        private void SelectItem(CategoryBind entity)
        {
       
            if (entity is null)
                return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<CategoryBind>(new List<CategoryBind>() { entity }),
                                                    NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        public string SearhText 
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }
        public ObservableCollection<CategoryBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }


        /// <summary>
        /// Shared loader for every list request. It is async void, so callers continue at once, and
        /// all failures of the request are handled here.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<CategoryRTO>(path, _variableService.Token, cancelTokenSource.Token);

                // Rows are cleared only after the response arrives, so a failed reload or search
                // keeps the rows already shown.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                // Transfer objects from the API are mapped to bindable rows and appended, which is
                // how LoadMore grows the list.
                Collection.AddRange(_mapper.Map<List<CategoryBind>>(response));

                IsBusy = false;
                
            }
            catch (Exception ex)
            {
                // Only LoadMore advances the offset before calling, so only that case is undone
                // here; for a clearing load the caller has already set the offset to 0.
                if (!clearBeforeLoading)
                    OffSetStatus -= _variableService.LimitItem;
                IsBusy = false; _statusNotifyService.ShowError(ex.Message);
            }
            finally {
                
                cancelTokenSource.Dispose();
            }

        }

        /// <summary>
        /// Applies the select-all toggle to the rows already in Collection; rows loaded afterwards
        /// are not changed.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Runs when the page is shown. It takes the caller's NavigationParameter if one is passed
        /// (otherwise the previous one stays), clears any old filter, starts loading the first
        /// page, then sets the title and focuses the search box.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            
            if (parameter is NavigationParameter navigationParameter)
            {
                this.NavParameter = navigationParameter;
            }


            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Leaves through the caller's return view rather than a fixed one.
        /// </summary>
        public override void GoBack()
        {          
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

    }
}
