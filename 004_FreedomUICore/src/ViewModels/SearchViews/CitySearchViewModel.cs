/*
 * Backs a city search page in which city records are fetched page by page from the API, narrowed
 * by a search text, deleted one at a time, and returned to the calling page. Navigation in stores
 * the caller's NavigationParameter and starts the first load. Reload, Search and LoadMore share
 * the OffSetStatus offset and the remembered search text to build paths for LoadCollection, which
 * fills Collection. Picks are sent with WeakReferenceMessenger on the caller's token and then the
 * view navigates back, so NavParameter has to be set first.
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
    public class CitySearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Bound search box text, read only when a search is run.
        /// </summary>
        private string _searhText;
        /// <summary>
        /// Filter of the last submitted search, reused by LoadMore. It is null when no filter is
        /// active, after Reload or on navigation.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<CityBind> _collection;
        /// <summary>
        /// Endpoint segment for cities, used for page requests and, with a city Id appended, for
        /// deletes.
        /// </summary>
        private readonly string _controller = "/Cities";

        /// <summary>
        /// One command per user action. DeleteCommand and SelectCommand receive the row's CityBind.
        /// </summary>
        public CitySearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfCities, MaterialDesignIcons.City);
            SearchCommand = new RelayCommand( Search);
            ConfirmCommand = new RelayCommand( Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<CityBind>(Delete);
            SelectCommand = new RelayCommand<CityBind>(SelectItem);

            Collection = new ObservableCollection<CityBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }


        /// <summary>
        /// Removes a city on the server and then locally, but only when a connection exists and the
        /// user confirms.
        /// </summary>
        private async void Delete(CityBind city)
        {
            CancellationTokenSource? requestSource = null;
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
                    // The new source is also stored in the shared _cancelTokenSource field and
                    // cancels the delete request once the configured timeout passes.
                    requestSource = new CancellationTokenSource();
                    _cancelTokenSource = requestSource;
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    string path = _prefix + _version + _controller + "/" + city.Id;
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                    // On a false result nothing changes locally and no message is shown here.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    Collection.Remove(city);
                    // One fewer record on the server shifts later records back by one, so the
                    // offset follows. An offset of 20 becomes 19, and the next LoadMore requests
                    // from 39, the first record still unseen.
                    OffSetStatus--;
                    IsBusy = false;
                    _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
               
            }
            catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
            finally {
                // Runs also when there was no connection or the user declined, disposing only the
                // source this call created.
                requestSource?.Dispose();
            }

        }


        /// <summary>
        /// Loads and appends the next page. The offset is raised first, and LoadCollection lowers
        /// it again on failure, so 40 returns to 20.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;

            // Further pages reuse the last search's text and stay within that filter; with no
            // search they page the full list.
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
        /// Clears the active filter and replaces the rows with the first page of all cities.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Returns one tapped row as a one-item list, the same message shape Confirm sends, then
        /// navigates back. A null row does nothing.
        /// </summary>
        private void SelectItem(CityBind entity)
        {

            if (entity is null)
                return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<CityBind>(new List<CityBind>() { entity }),
                                                    NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Returns all ticked rows, but only when there is at least one and no more than
        /// NavParameter.MaxItemSelect; otherwise a warning is shown and the page stays.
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
                WeakReferenceMessenger.Default.Send(new VMSendMessage<CityBind>(selectedCategories),
                                                    NavParameter.SendMessageToken);
                _navigationService.Navigate(NavParameter.ViewGoBack);
            }
        }
        /// <summary>
        /// New search from offset 0; empty text is ignored and the old list and filter stay. The
        /// untrimmed text is remembered, while the request sends it trimmed, upper-cased and
        /// URL-encoded.
        /// </summary>
        private void Search()
        {


            if (string.IsNullOrEmpty(SearhText)) { return; }
            _activeSearchText = SearhText;
           
            // Catches errors raised while the path is built or the load is started; errors of the
            // request itself are caught inside LoadCollection.
            try
            {
                OffSetStatus = 0;
                string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
                LoadCollection(path, true);

            }
            catch (Exception ex) { _statusNotifyService.ShowError(ex.Message); }
        }

        public string SearhText 
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }
        public ObservableCollection<CityBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }


        /// <summary>
        /// Single loader behind every list request. Being async void, it returns to callers
        /// immediately and reports its own failures.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var cityRTOs = await _apiService.GetListAsync<CityRTO>(path, _variableService.Token, cancelTokenSource.Token);
                
                // The list is emptied only once the response is in hand, so a failed first-page
                // load keeps the previous rows.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();

                }
                // Mapped rows are appended; for LoadMore this grows the list instead of replacing
                // it.
                var cities = _mapper.Map<IEnumerable<CityBind>>(cityRTOs);
                Collection.AddRange(cities);

                IsBusy = false;
                
            }
            catch (Exception ex) { IsBusy = false; if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem; _statusNotifyService.ShowError(ex.Message); }
            finally {
                
                cancelTokenSource.Dispose();
            }

        }

        /// <summary>
        /// Ticks or unticks every row currently loaded; rows from later pages are unaffected.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Called on navigation to the page. It keeps the caller's NavigationParameter when one is
        /// passed, resets offset and filter, starts the first load, then sets the title and focuses
        /// the search box.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {

 
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter navigationParameter)
                this.NavParameter = navigationParameter;
            

            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Goes back to the view the caller named in NavParameter.
        /// </summary>
        public override void GoBack()
        {          
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

    }
}
