/*
 * Lets the user browse and search supplier-category records, loaded page by page from the
 * "/ProviderTypes" route. The user can delete a record after confirming, and can hand one or
 * several records back to the screen that opened this one. Every load goes through LoadCollection,
 * which either replaces the list (on arrival, reload or search) or appends to it (load more),
 * while OffSetStatus tracks the paging position between calls. Selections go back through
 * WeakReferenceMessenger on the token in NavParameter, so OnNavigateToAsync must run before
 * Confirm, SelectItem or GoBack can use it.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class ProviderTypeSearchViewModel : BaseViewModel
    {
        private string _searhText;
        private string? _activeSearchText;
        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        private ObservableCollection<ProviderTypeBind> _collection;
        public ObservableCollection<ProviderTypeBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }

        /// <summary>
        /// Follows the inherited prefix and version segments in every request path; deletes add
        /// "/{Id}" after it.
        /// </summary>
        readonly string _controller = "/ProviderTypes";
        public ProviderTypeSearchViewModel()
                    : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfProviderType, MaterialDesignIcons.BriefcaseAccount);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);   
            LoadMoreCommand = new RelayCommand(LoadMore);   
            DeleteCommand = new RelayCommand<ProviderTypeBind>(Delete);
            SelectCommand = new RelayCommand<ProviderTypeBind>(SelectItem);

            Collection = new ObservableCollection<ProviderTypeBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// Asks for confirmation only when a connection is present, and removes the row only after
        /// the service reports success, so a failed delete leaves the list unchanged.
        /// </summary>
        private async void Delete(ProviderTypeBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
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
                    // A fresh token source is used per request and cancelled after the configured
                    // interval; a timeout reaches the catch block and shows as an error.
                    cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource = cancelTokenSource;
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;

                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection.Remove(entity);
                    OffSetStatus--;
                    IsBusy = false;

                    _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Moves the offset forward before building the path, e.g. from 0 to 20 when
        /// _variableService.LimitItem is 20. After a search the description filter is kept, so the
        /// next page stays within the same search.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            // Passing false appends the new page after the rows already shown.
            LoadCollection(path, false);
        }

        /// <summary>
        /// Ignores the search text and restarts from the first unfiltered page.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Rejects an empty selection and one larger than the caller's limit; with MaxItemSelect 1,
        /// two ticked rows give a warning and nothing is sent.
        /// </summary>
        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<ProviderTypeBind>(list), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText))
                return;

            _activeSearchText = SearhText;
            OffSetStatus = 0;
            // The text is trimmed, upper-cased and URL-encoded, then placed after the description
            // segment.
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Sends only the given row and skips the count check that Confirm applies.
        /// </summary>
        private void SelectItem(ProviderTypeBind entity)
        {
            if (entity is null)
                return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<ProviderTypeBind>(new List<ProviderTypeBind> { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        /// <summary>
        /// Declared async void, so callers don't wait for it, and failures show only as an error
        /// notification.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource = cancelTokenSource;
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<ProviderTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The list is cleared only after the response arrives, so old rows stay visible
                // during the request and remain if it throws. OffSetStatus is reset here so a
                // replaced list always starts at offset zero.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<ProviderTypeBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                if (!clearBeforeLoading)
                    OffSetStatus -= _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Keeps the previous NavParameter when the argument is not a NavigationParameter, then
        /// loads the first unfiltered page.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter paramObject)
            {
                NavParameter = paramObject;
            }

            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Goes back without sending a message, so the caller receives no selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
