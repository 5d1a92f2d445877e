/*
 * Shows expense types fetched page by page from a web API, narrowed by a description filter. The
 * user can delete one entry or return chosen entries to the page that opened this one. Arriving on
 * the page, Reload and Search call LoadCollection to replace the list from offset 0, and LoadMore
 * calls it to append the following page. OffSetStatus and _activeSearchText are the shared paging
 * state: each caller sets them before building the path. Returned entries go through
 * WeakReferenceMessenger on NavParameter's token, followed by navigation to
 * NavParameter.ViewGoBack.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.SendingMessages;
using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class ExpenceTypeSearchViewModel : BaseViewModel
    {
        #region CONSTRUCTORS
        public ExpenceTypeSearchViewModel()
        {
            PageTitle = new(Lang.SearchOfExepenceType, MaterialDesignIcons.CreditCardClockOutline);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<ExpenceTypeBind>(Delete);
            SelectCommand = new RelayCommand<ExpenceTypeBind>(SelectItem);
            // Empty at start so the code that uses Collection with the null-forgiving operator has
            // a list to work on.
            Collection = [];
        }

        #endregion

        #region PROPERTIES

        private string? _searhText;
        public string? SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        private ObservableCollection<ExpenceTypeBind>? _collection;
        public ObservableCollection<ExpenceTypeBind>? Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Resource segment for every path built here; deletion adds the record Id.
        /// </summary>
        private readonly string _controller = "/ExpenceTypes";
        /// <summary>
        /// Filter behind the rows currently shown; LoadMore reuses it, Reload and arrival clear it.
        /// </summary>
        private string? _activeSearchText;

        private async void Delete(ExpenceTypeBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                // A missing connection stops the deletion before the confirmation is shown.
                if (!_networkService!.CheckIfInternet())
                {
                    _statusNotifyService?.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                var result = _messageService!.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                // Only OK continues; any other answer does nothing.
                if (result == System.Windows.MessageBoxResult.OK)
                {
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService!.DeleteAsync(path, _variableService!.Token, cancelTokenSource.Token);
                    // A false result keeps the row and shows no message here.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection!.Remove(entity);
                    // Moves the offset back one to follow the server's shortened list: after 20
                    // rows at offset 0 and one delete, LoadMore asks from 19, now the first row
                    // not shown.
                    OffSetStatus--;
                    IsBusy = false;
                    _statusNotifyService!.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
            }
            catch (Exception ex) 
            { 
                IsBusy = false;
                _statusNotifyService!.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource?.Dispose();
            }
        }

        private void LoadMore()
        {
            string path = "";
            // The offset grows before the request and is rolled back on failure.
            OffSetStatus += _variableService!.LimitItem;
            // A null or empty stored filter means the unfiltered list is being paged.
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else 
            {
                // Encoded the same way as in Search, so the next page matches the filter the first
                // page used.
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            LoadCollection(path, false);
        }

        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            // First page of the unfiltered list, replacing the current rows.
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        private void Confirm()
        {
            List<ExpenceTypeBind> selectedItems = [.. Collection!.Where(x => x.IsSelected)];
            // Needs at least one and at most MaxItemSelect ticked rows; otherwise only a warning
            // is shown.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter!.MaxItemSelect)
            {
                _statusNotifyService!.ShowWarning(Lang.ErrorWhenSelectingItem);
            }
            else
            {
                // The receiver registered for this token gets the list, then the view returns.
                WeakReferenceMessenger.Default.Send(new VMSendMessage<ExpenceTypeBind>(selectedItems), NavParameter.SendMessageToken);
                _navigationService!.Navigate(NavParameter.ViewGoBack);
            }
        }
        private void Search()
        {
            // Null or empty search text leaves everything unchanged.
            if (string.IsNullOrEmpty(SearhText)) return;
            // Kept so later LoadMore calls stay within this filter.
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }
        private void SelectItem(ExpenceTypeBind entity)
        {
            // A null parameter is ignored.
            if (entity == null) return;
            WeakReferenceMessenger.Default.Send(new VMSendMessage<ExpenceTypeBind>([entity]), NavParameter!.SendMessageToken);
            _navigationService!.Navigate(NavParameter.ViewGoBack);
        }
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService!.GetListAsync<ExpenceTypeRTO>(path, _variableService!.Token, cancelTokenSource.Token);
                // A replacing load empties the list only after the response is in, so a failure
                // keeps the old rows.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection!.Clear();
                }
                // API objects are mapped into bindable rows and added in the order returned.
                Collection!.AddRange(_mapper!.Map<List<ExpenceTypeBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // An append failure gives back the offset LoadMore added, so the same page is
                // asked for next time.
                if (!clearBeforeLoading) OffSetStatus -= _variableService!.LimitItem;
                _statusNotifyService!.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Applies the flag to each row loaded so far.
            Collection!.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);
            // Keeps the earlier NavParameter when the parameter is of another type.
            if (parameter is NavigationParameter nav)
            {
                NavParameter = nav;
            }
            _topBarService!.SetPageTitle(PageTitle!);
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // Not awaited; rows appear when the response arrives.
            LoadCollection(path, true);
            _topBarService!.SetPageTitle(PageTitle!);
            // Focus goes to the search box while the request is still running.
            _focusService!.SetTextboxFocus("searchTextbox");
        }

        public override void GoBack()
        {
            base.GoBack();
            // Relies on NavParameter being set by an earlier navigation.
            _navigationService!.Navigate(NavParameter!.ViewGoBack);

        }
        #endregion
    }
}
