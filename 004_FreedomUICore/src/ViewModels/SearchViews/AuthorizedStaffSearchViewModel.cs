/*
 * Lets the user browse authorized staff from the web API one page at a time, filter them by
 * description, delete one after a confirmation, return the chosen records to the calling screen,
 * and open the staff entry screen. Requests use the shared prefix, version and paging segments
 * plus "/AuthorizedStaff". OffSetStatus is the paging cursor: navigation, Reload and Search set it
 * to 0, and LoadMore moves it forward by the configured page size. Records go back over
 * WeakReferenceMessenger under NavParameter.SendMessageToken before navigating to
 * NavParameter.ViewGoBack. The add button shows only when the incoming parameter's Condition is
 * true. Opening the entry screen passes the current NavigationParameter along, so the caller's
 * return settings are not lost.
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
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{

    public class AuthorizedStaffSearchViewModel : BaseViewModel
    {
        private string _searhText;
        private string? _activeSearchText;

        public AuthorizedStaffSearchViewModel()
        {
            this.PageTitle = new PageTitle(Lang.SearchOfAuthorizeStaff, MaterialDesignIcons.AccountTieHatOutline);
            this.SearchCommand = new RelayCommand(Search);
            this.ConfirmCommand = new RelayCommand(Confirm);
            this.ReloadCommand = new RelayCommand(Reload);
            this.LoadMoreCommand = new RelayCommand(LoadMore);
            this.DeleteCommand = new RelayCommand<AuthorizedStaffBind>(Delete);
            this.SelectCommand = new RelayCommand<AuthorizedStaffBind>(SelectItem);
            this.AuthorizedStaffCommand = new RelayCommand(AuthorizedStaff);
            this.Collection = [];
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand AuthorizedStaffCommand { get; private set; }
        /// <summary>
        /// Asks for an OK before deleting. The row is removed from Collection only after the API
        /// reports success, so a failed delete keeps the list as it was.
        /// </summary>
        private async void Delete(AuthorizedStaffBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet())
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    // Each request gets a new token source, so this call is bounded by the
                    // configured timeout.
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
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
        /// Both branches move the cursor forward by the configured page size before building the
        /// path. With 25 per page, the first press asks for offset 25 and the next for 50. The
        /// search branch adds the trimmed, upper-cased, URL-encoded description so later pages stay
        /// filtered. New rows are added to the end.
        /// </summary>
        private void LoadMore()
        {
            var path = "";
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                OffSetStatus += _variableService.LimitItem;
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            }
            else
            {
                OffSetStatus += _variableService.LimitItem;
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }

            LoadCollection(path, false);
        }
        /// <summary>
        /// Always fetches the first unfiltered page, whatever the search text, and replaces the
        /// list.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;

            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";

            LoadCollection(path, true);
        }
        /// <summary>
        /// The number of checked rows must be between 1 and NavParameter.MaxItemSelect. Zero
        /// checked rows, or more than the limit, shows a warning and keeps the user here.
        /// </summary>
        private void Confirm()
        {
            List<AuthorizedStaffBind> selectedItem = Collection.Where(x => x.IsSelected).ToList();
            if (selectedItem.Count <= 0 || selectedItem.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            WeakReferenceMessenger.Default.Send(new
                VMSendMessage<AuthorizedStaffBind>(selectedItem), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        /// <summary>
        /// A single picked row is sent as a one-element list under the same token, so the caller
        /// handles it the same way as a Confirm.
        /// </summary>
        private void SelectItem(AuthorizedStaffBind AuthorizedStaffBind)
        {
            List<AuthorizedStaffBind> selectedItem = [AuthorizedStaffBind];

            WeakReferenceMessenger.Default.Send(new VMSendMessage<AuthorizedStaffBind>(selectedItem), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        /// <summary>
        /// Empty text does nothing. Otherwise the text is trimmed and upper-cased before encoding,
        /// so " smith " is sent as "SMITH", starting again from offset 0.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText))
                return;
            _activeSearchText = SearhText;
            OffSetStatus = 0;

            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        /// <summary>
        /// Opens the staff entry view with this search view as its return target, Condition set to
        /// true, and the current NavParameter as the passed object. That way the original caller's
        /// return view, token and limit travel with it. Navigation errors are shown to the user
        /// instead of being thrown.
        /// </summary>
        private void AuthorizedStaff()
        {
            try
            {
                _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(AuthorizedStaffSearchView))
                 .SetCondition(true)
                 .SetPassObject(NavParameter))
               .Navigate<AuthorizedStaffView>();

            }
            catch (Exception ex)
            {
                _statusNotifyService.ShowError(ex.Message);
            }
        }

        #region Properties
        private readonly string _controller = "/AuthorizedStaff";
        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        private ObservableCollection<AuthorizedStaffBind> _collection;
        public ObservableCollection<AuthorizedStaffBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        /// <summary>
        /// Bound to the visibility of the add-staff button. OnNavigateToAsync resets it on every
        /// arrival.
        /// </summary>
        private bool _authorizedStaffButtonVisible;
        public bool AuthorizedStaffButtonVisible
        {
            get => _authorizedStaffButtonVisible;
            set => SetProperty(ref _authorizedStaffButtonVisible, value);
        }
        #endregion

        /// <summary>
        /// The method is async void so commands can start it without awaiting it, and every
        /// exception is caught here because one escaping would reach the dispatcher. The list is
        /// cleared only after the response arrives, so the old rows remain while the request runs
        /// and stay if it fails. IsBusy is turned off on both paths.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {

            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var authorizedStaffs = await _apiService.GetListAsync<AuthorizedStaffRTO>(path, _variableService.Token, cancelTokenSource.Token);
                if (clearBeforeLoading)
                {
                    // Sets the cursor back to 0 whenever the list restarts, so the next LoadMore
                    // begins from the first page size.
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                Collection.AddRange(_mapper.Map<List<AuthorizedStaffBind>>(authorizedStaffs));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // A failed next page puts the cursor back, so trying again asks for the same page.
                if (!clearBeforeLoading)
                    OffSetStatus -= _variableService.LimitItem;
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        #region Lifecycle Methods
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Copies the list, then sets each row's IsSelected to the select-all value.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);

            // Starts hidden, so a parameter without a bool Condition leaves the add button off.
            AuthorizedStaffButtonVisible = false;

            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
                // A parameter can carry another NavigationParameter as its object, as
                // AuthorizedStaff passes it on. In that case the inner one becomes NavParameter,
                // which restores the original caller's return view, token and selection limit.
                // Condition is still read from the outer parameter.
                if (navParameter.ObjectModel is NavigationParameter objParameter)
                {
                    NavParameter = objParameter;
                }
                if (navParameter.Condition is bool condition)
                {
                    AuthorizedStaffButtonVisible = condition;
                }
            }

            _topBarService.SetPageTitle(PageTitle);

            // Every arrival reloads the first unfiltered page and moves focus to the search box by
            // its name.
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            LoadCollection(path, true);

            FocusInitialize("searchTextbox");
        }

        public override void GoBack()
        {
            // Goes back to NavParameter.ViewGoBack without sending a message, so the caller gets
            // no selection.
            base.GoBack();

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion

    }
}
