/*
 * Lists employee records from a web API in pages, with a description filter, deletion of a single
 * record, and a way to return chosen records to the calling page. Opening the page, Reload and
 * Search send a first-page request that replaces the list, and LoadMore sends the next-page
 * request that extends it. All of these go through LoadCollection, which also resets or rolls back
 * OffSetStatus. _activeSearchText remembers which filter the rows on screen came from. Chosen rows
 * are sent by WeakReferenceMessenger on NavParameter's token before the view returns to
 * NavParameter.ViewGoBack.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.SendingMessages;
using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class EmployeeSearchViewModel : BaseViewModel
    {
        #region CONSTRUCTORS

        public EmployeeSearchViewModel()
        {
            PageTitle = new(Lang.SearchOfEmployees, MaterialDesignIcons.AccountHardHat);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<EmployeeBind>(Delete);
            SelectCommand = new RelayCommand<EmployeeBind>(SelectItem);
            // Created here so the null-forgiving uses of Collection hold from the first request
            // on.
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

        private ObservableCollection<EmployeeBind>? _collection;
        public ObservableCollection<EmployeeBind>? Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Appended to prefix and version; "/{Id}" is added for deletion, paging and filter
        /// segments for listing.
        /// </summary>
        private readonly string _controller = "/Employees";
        /// <summary>
        /// Null means the rows came from the unfiltered list; set by Search, cleared by Reload and
        /// on arrival.
        /// </summary>
        private string? _activeSearchText;
        private async void Delete(EmployeeBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                // With no connection the user gets a warning and is never asked to confirm.
                if (!_networkService!.CheckIfInternet())
                {
                    _statusNotifyService?.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                var result = _messageService!.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                // Deletion goes ahead only on OK.
                if (result == System.Windows.MessageBoxResult.OK)
                {
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService!.DeleteAsync(path, _variableService!.Token, cancelTokenSource.Token);
                    // When the API reports failure, the row stays in the list.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection!.Remove(entity);
                    // Pulls the paging offset back by one to match the shorter server list: offset
                    // 0 with 20 rows shown becomes -1, so the next page starts at 19, the first
                    // row not yet shown.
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
        private void Confirm()
        {
            List<EmployeeBind> selectedItems = [.. Collection!.Where(x => x.IsSelected)];
            // Zero ticks or more than MaxItemSelect gives a warning and no message is sent.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter!.MaxItemSelect)
            {
                _statusNotifyService!.ShowWarning(Lang.ErrorWhenSelectingItem);
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new VMSendMessage<EmployeeBind>(selectedItems), NavParameter.SendMessageToken);
                _navigationService!.Navigate(NavParameter.ViewGoBack);
            }
        }
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
            try
            {
                // Set before the await and cleared on both the success and the error path.
                IsBusy = true;
                var response = await _apiService!.GetListAsync<EmployeeRTO>(path, _variableService!.Token, cancelTokenSource.Token);
                // Only a first-page load replaces the rows, and only after a successful response.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection!.Clear();
                }
                Collection!.AddRange(_mapper!.Map<List<EmployeeBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Undoes the advance LoadMore made, so retrying asks for the same page: 20 becomes
                // 0 again if the second page fails.
                if (!clearBeforeLoading) OffSetStatus -= _variableService!.LimitItem;
                _statusNotifyService!.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        private void LoadMore()
        {
            var _limitfromott = _variableService!.LimitItem;
            string path = "";
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                // Both branches advance by the same amount; only the path differs.
                OffSetStatus += _variableService!.LimitItem;
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
            }
            else 
            {
                OffSetStatus += _variableService!.LimitItem;
                // The stored filter is reused, not the box text, so the appended page matches the
                // rows already shown.
                string encodedSearhText = _activeSearchText.Trim().ToUpper().ToUrlEncodeClient();
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_limitfromott}{_description}/{encodedSearhText}";
            }

            // Passing false keeps the loaded rows and lets a failure undo the offset.
            LoadCollection(path, false);
        }


        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            var _limitfromott = _variableService!.LimitItem;
            // Unfiltered first page; any filter is dropped.
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_limitfromott}";
            LoadCollection(path, true);
        }

        private void Search()
        {
            // Nothing happens when the box is null or empty.
            if (string.IsNullOrEmpty(SearhText)) return;
            _activeSearchText = SearhText;
            string encodedSearhText = SearhText.Trim().ToUpper().ToUrlEncodeClient();
            OffSetStatus = 0;
            var _offsetfromott = OffSetStatus;
            var _limitfromott = _variableService!.LimitItem;
            // Built after OffSetStatus is zeroed, so the filtered request always starts at the
            // first page.
            string path = $"{_prefix}{_version}{_controller}{_offset}/{_offsetfromott}{_limit}/{_limitfromott}{_description}/{encodedSearhText}";
            LoadCollection(path, true);
        }

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Marks or unmarks each loaded row, so Confirm sees the whole loaded set.
            Collection!.ToList().ForEach(x => x.IsSelected = value);
        }
        private void SelectItem(EmployeeBind entity)
        {
            // Ignores a null command parameter.
            if (entity == null) return;
            WeakReferenceMessenger.Default.Send(new VMSendMessage<EmployeeBind>([entity]), NavParameter!.SendMessageToken);
            _navigationService!.Navigate(NavParameter.ViewGoBack);
        }
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter nav)
            {
                NavParameter = nav;
            }
            _topBarService!.SetPageTitle(PageTitle!);
            var _limitfromott = _variableService!.LimitItem;
            // OffSetStatus is reset before the path is built, so every visit asks for the first page.
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_limitfromott}";
            LoadCollection(path, true);
        }
        public override void GoBack()
        {
            base.GoBack();
            // Needs NavParameter from an earlier navigation.
            _navigationService!.Navigate(NavParameter!.ViewGoBack);
        }
        #endregion
    }
}
