/*
 * Drives a searchable, paged list of authorizing officers loaded from the REST API and hands one
 * or more chosen officers back to the page that opened it. Search, Reload, LoadMore and
 * OnNavigateToAsync each build a request path and pass it to LoadCollection, which either replaces
 * the rows or appends to them. OffSetStatus holds the offset of the last requested page, and
 * _activeSearchText holds the filter that later pages keep. Delete removes a row on the server and
 * from the list, then shifts OffSetStatus so paging stays aligned. Chosen rows leave through
 * WeakReferenceMessenger on NavParameter.SendMessageToken, followed by navigation to
 * NavParameter.ViewGoBack, which OnNavigateToAsync fills from the incoming parameter.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    /// <summary>
    /// AuthorizingOfficerSearchViewModel Sınıfı
    /// </summary>
    public class AuthorizingOfficerSearchViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Bound search box text; it only reaches a request when Search copies it into
        /// _activeSearchText.
        /// </summary>
        private string _searhText;
        /// <summary>
        /// Filter used by paging: Search sets it, and Reload and navigation clear it, so LoadMore
        /// keeps the last executed search even if the box has since been edited.
        /// </summary>
        private string? _activeSearchText;
        /// <summary>
        /// Starts false on every navigation and becomes true only when the navigation parameter's
        /// Condition is true.
        /// </summary>
        private bool _authorizingOfficierButtonVisible;
        private ObservableCollection<AuthorizingOfficerBind> _collection;
        /// <summary>
        /// Resource segment that follows prefix and version in every request path built here.
        /// </summary>
        private readonly string _controller = "/AuthorizingOfficer";
        #endregion
        #region Constructors
        public AuthorizingOfficerSearchViewModel() : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfAuthorizingOfficer, MaterialDesignIcons.AccountCowboyHatOutline);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<AuthorizingOfficerBind>(Delete);
            SelectCommand = new RelayCommand<AuthorizingOfficerBind>(SelectItem);
            AuthorizingOfficierCommand = new RelayCommand(AuthorizingOfficier);
            // Starts as an empty collection so LoadCollection can Clear and AddRange on it before
            // any response has arrived.
            Collection = [];
        }
        #endregion
        #region Properties
        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand AuthorizingOfficierCommand { get; private set; }
        #endregion
        #region Method(s)

        /// <summary>
        /// Delete
        /// </summary>
        private async void Delete(AuthorizingOfficerBind entity)
        {
            // The connectivity check and the confirmation both run before the cancel source is
            // created, so the finally block disposes only the source this call created.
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
                    // The new source is also stored in the shared _cancelTokenSource field, and it
                    // times out after the span returned by GetCancelTokenAfter.
                    cancelTokenSource = _cancelTokenSource = new();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;

                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    // A false result keeps the row and ends the call without a message; an
                    // exception from the call goes to the catch instead.
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    // The row is removed locally instead of reloading the page, so OffSetStatus is
                    // moved back by one to match the server row that is gone.
                    if (Collection.Remove(entity)) OffSetStatus--;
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
        /// LoadMore
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            // OffSetStatus moves forward one page before the request, and LoadCollection moves it
            // back if the request fails. Example: with LimitItem 20 and OffSetStatus 0, the
            // request asks for offset 20 and limit 20.
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                OffSetStatus += _variableService.LimitItem;
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            }
            else
            {
                OffSetStatus += _variableService.LimitItem;
                // The filtered path appends the active text trimmed, upper-cased and URL-encoded,
                // in the same form Search uses, so later pages match the first one.
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }
            // false appends the new page below the rows already loaded.
            LoadCollection(path, false);
        }

        /// <summary>
        /// Reload
        /// </summary>
        private void Reload()
        {
            // Drops any filter and fetches the first page again, replacing the current rows.
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Confirm
        /// </summary>
        private void Confirm()
        {
            // Between 1 and MaxItemSelect rows, inclusive, must be ticked. For example, with
            // MaxItemSelect 1, ticking two rows shows the warning and nothing is sent.
            var selectItems = Collection.Where(x => x.IsSelected).ToList();
            if (!(selectItems.Count > 0 && selectItems.Count <= NavParameter.MaxItemSelect))
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // Only recipients registered with the same token receive the list; the view then
            // returns to the page stored in NavParameter.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<AuthorizingOfficerBind>(selectItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Select
        /// </summary>
        private void SelectItem(AuthorizingOfficerBind authorizingOfficer)
        {
            // The single row is wrapped in a list so the receiver gets the same message type that
            // Confirm sends.
            var addresses = new List<AuthorizingOfficerBind>();
            addresses.Add(authorizingOfficer);
            WeakReferenceMessenger.Default.Send(new VMSendMessage<AuthorizingOfficerBind>(addresses), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Search
        /// </summary>
        private void Search()
        {
            // An empty or null box does nothing; otherwise the filter is stored and paging
            // restarts at offset 0.
            if (string.IsNullOrEmpty(SearhText)) return;
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        private void AuthorizingOfficier()
        {

            try
            {
                // Opens AuthorizingOfficerView with this search view as its return target,
                // Condition set to true and the current NavParameter passed along; any exception
                // is shown as an error.
                _navigationService
                    .HavingParameter(x => x
                                    .SetViewGoBack(typeof(AuthorizingOfficerSearchView))
                                    .SetCondition(true)   
                                    .SetPassObject(NavParameter)
                                    )
                    .Navigate<AuthorizingOfficerView>();
            }
            catch (Exception ex)
            {
                _statusNotifyService.ShowError(ex.Message);
            }
        }
        #endregion
        #region Properties
        public string SearhText { get => _searhText; set { SetProperty(ref _searhText, value); } }
        public bool AuthorizingOfficierButtonVisible { get => _authorizingOfficierButtonVisible; set { SetProperty(ref _authorizingOfficierButtonVisible, value); } }
        public ObservableCollection<AuthorizingOfficerBind> Collection { get => _collection; set { SetProperty(ref _collection, value); } }
        #endregion
        #region LoadAsync
        /// <summary>
        /// Load List
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            // A local copy is kept so the finally disposes this call's source even if another load
            // replaces _cancelTokenSource meanwhile.
            CancellationTokenSource cancelTokenSource = _cancelTokenSource = new();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                IEnumerable<AuthorizingOfficerRTO> authorizingOfficers = await _apiService.GetListAsync<AuthorizingOfficerRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The list is cleared only after the response arrives, so a failed replace-load
                // leaves the old rows on screen.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<AuthorizingOfficerBind>>(authorizingOfficers));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Undoes LoadMore's advance so the next LoadMore asks for the same page again. For
                // example, a failed load at offset 40 returns OffSetStatus to 20.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }
        #endregion
        #region OnNavigate
        /// <summary>
        /// SelectAllItems
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Copies the rows to a list and sets IsSelected on each one.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// OnNavigate
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // Reset first, so a parameter without a boolean Condition leaves the button hidden.
            AuthorizingOfficierButtonVisible = false;
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
                // When ObjectModel holds a NavigationParameter, that inner parameter replaces the
                // outer one, so its token, selection limit and return view are used.
                if (navParameter.ObjectModel is NavigationParameter navParam)
                {
                    NavParameter = navParam;
                    NavParameter.ViewGoBack = navParam.ViewGoBack;
                }
                // Only a boolean Condition changes visibility; any other value keeps the false set
                // above.
                if (navParameter.Condition is bool isFilledFromEAddressBook)
                {
                    AuthorizingOfficierButtonVisible = isFilledFromEAddressBook;
                }
            }
            // OffSetStatus is reset here so the first page is requested from the start.
            OffSetStatus = 0;
            // Navigation always starts unfiltered and loads the first page, replacing whatever was
            // listed before.
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            LoadCollection(path, true);
            // Puts the keyboard focus on the search box once the load has been started.
            FocusInitialize("searchTextbox");
        }

        /// <summary>
        /// GoBack
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            // Returns to the view stored in NavParameter.ViewGoBack.
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion
    }
}
