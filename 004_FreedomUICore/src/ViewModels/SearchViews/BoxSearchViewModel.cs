/*
 * Drives a searchable, paged list of cash boxes loaded from the REST API and returns the chosen
 * boxes to the page that opened it. Each load goes through LoadCollection with a path built from
 * the resource segment, OffSetStatus, the page size and, when set, the active search text. A
 * replace-load clears the list and an append-load adds to it. Search, Reload, LoadMore, Delete and
 * OnNavigateToAsync share OffSetStatus and _activeSearchText, which keep paging aligned with the
 * server rows. Selections go out through WeakReferenceMessenger on NavParameter.SendMessageToken,
 * and the view then returns to NavParameter.ViewGoBack.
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
    /// <summary>
    /// BoxSearchViewModel Sınıfı
    /// </summary>
    public class BoxSearchViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Bound search box text; Search copies it into _activeSearchText before it is used.
        /// </summary>
        private string _searhText;
        /// <summary>
        /// Filter that LoadMore reuses; Search sets it, and Reload and navigation clear it.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<BoxBind> _collection;
        /// <summary>
        /// Resource segment placed after prefix and version in every path.
        /// </summary>
        private readonly string _controller = "/Boxes";
        #endregion
        #region Constructors
        public BoxSearchViewModel() : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfBox, MaterialDesignIcons.CashRegister);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<BoxBind>(Delete);
            SelectCommand = new RelayCommand<BoxBind>(SelectItem);
            // Empty from the start so loads can Clear and AddRange on it.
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
        #endregion
        #region Method(s)

        /// <summary>
        /// Delete
        /// </summary>
        private async void Delete(BoxBind entity)
        {
            // Declared before the try so the finally can dispose it; it stays null when the
            // internet check fails or the user declines, and then nothing is disposed.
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
                    // Also stored in the shared _cancelTokenSource field; times out after
                    // GetCancelTokenAfter.
                    deleteTokenSource = _cancelTokenSource = new();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;

                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    // A false result keeps the row and clears the busy flag with no message.
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    // The row is removed locally instead of reloading the page, so OffSetStatus is
                    // lowered by one and the next LoadMore request does not pass over the server
                    // row that moved up.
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
                deleteTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// LoadMore
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            // The page is advanced before the path is built in both branches. For example, a page
            // size of 20 moves OffSetStatus from 0 to 20, and LoadCollection undoes this if the
            // request fails.
            OffSetStatus += _variableService.LimitItem;
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                // Reuses the stored filter trimmed, upper-cased and URL-encoded, matching the form
                // Search sends.
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }
            
            // false appends the page to the existing rows.
            LoadCollection(path, false);
        }

        /// <summary>
        /// Reload
        /// </summary>
        private void Reload()
        {
            // Clears the filter and reloads the first page, replacing the rows.
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Confirm
        /// </summary>
        private void Confirm()
        {
            var selectItems = Collection.Where(x => x.IsSelected).ToList();
            // Requires 1 to MaxItemSelect ticked rows, inclusive; otherwise a warning is shown and
            // nothing is sent or navigated.
            if (!(selectItems.Count > 0 && selectItems.Count <= NavParameter.MaxItemSelect))
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // Delivered only to recipients registered on the same token, then the view goes back.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<BoxBind>(selectItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Search
        /// </summary>
        private void Search()
        {
            // An empty box leaves the list and filter untouched.
            if (string.IsNullOrEmpty(SearhText)) return;
            _activeSearchText = SearhText;
            // A new search restarts at offset 0 and replaces the rows.
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Select
        /// </summary>
        private void SelectItem(BoxBind entity)
        {
            // A null command parameter is ignored, so nothing is sent and there is no navigation.
            if (entity is null) return;
            // A one-item list keeps the message type the same as Confirm's.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<BoxBind>(new List<BoxBind>() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion
        #region Properties
        public string SearhText { get => _searhText; set { SetProperty(ref _searhText, value); } }
        public ObservableCollection<BoxBind> Collection { get => _collection; set { SetProperty(ref _collection, value); } }
        #endregion
        #region LoadAsync
        /// <summary>
        /// Load List
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            // This source is local to the call and is disposed in the finally.
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                IEnumerable<BoxRTO> boxRTOs = await _apiService.GetListAsync<BoxRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Rows are cleared only after a successful response, so a failure keeps the old
                // list.
                if(clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<BoxBind>>(boxRTOs));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Undoes LoadMore's advance, for example from 40 back to 20, so the next LoadMore
                // retries that page.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                IsBusy = false;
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
            // Sets IsSelected on a copy-enumerated list of every row.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// OnNavigate
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            // Only a NavigationParameter replaces NavParameter here; any other argument leaves it
            // as it was.
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // Each navigation loads the unfiltered first page, replacing previous rows.
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            // Moves keyboard focus to the search box.
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// GoBack
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            // Returns to the view recorded in NavParameter.ViewGoBack.
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion
    }
}
