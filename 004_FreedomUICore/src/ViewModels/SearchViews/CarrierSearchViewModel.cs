/*
 * Serves a carrier picker: it loads carriers in pages from the "/Carriers" endpoint, filters them
 * by upper-cased text, deletes single rows after confirmation, and returns chosen rows to the
 * calling view. Entry, Search, Reload and LoadMore build a path from shared base fields,
 * OffSetStatus and LimitItem and call LoadCollection, which replaces rows for fresh loads and
 * appends them for paging. OffSetStatus is shared by all of these: zeroed on fresh loads, advanced
 * by LoadMore, rolled back on a failed page and lowered after a delete. Chosen rows go out through
 * WeakReferenceMessenger on the caller's token before navigating to NavParameter.ViewGoBack.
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
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class CarrierSearchViewModel : BaseViewModel
    {
        private string? _searhText;
        /// <summary>
        /// The filter LoadMore keeps applying. It is copied from SearhText only when Search runs,
        /// and Reload and navigation reset it to null.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<CarrierBind>? _collection;
        private readonly string _controller = "/Carriers";
        public CarrierSearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfCarrier, MaterialDesignIcons.TruckFast);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<CarrierBind>(Delete);
            SelectCommand = new RelayCommand<CarrierBind>(SelectItem);
            // Created up front so every later access finds a list, including before the first
            // response.
            Collection = new ObservableCollection<CarrierBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        /// <summary>
        /// Deletes one carrier on the server and then locally. Decrementing the offset makes up for
        /// the server's rows shifting by one: with page size 20, an offset of 0 becomes -1, and the
        /// next LoadMore requests 19 so no row is skipped.
        /// </summary>
        private async void Delete(CarrierBind? entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet())
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                // The delete only proceeds on an OK answer. Declining leaves everything as it was.
                MessageBoxResult result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity!.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token!, cancelTokenSource.Token);
                    // A failed delete keeps the row and the offset as they were.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection!.Remove(entity);
                    OffSetStatus--;
                    IsBusy = false;
                    _statusNotifyService!.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                // This runs even when the user declined or there was no connection, in which case
                // no source was created here and nothing is disposed.
                cancelTokenSource?.Dispose();
            }
        }
        /// <summary>
        /// The offset moves forward by one page before the path is built, e.g. with a page size of
        /// 20 it goes 0, 20, 40. The last search's text is kept in the path so the next page
        /// continues the same filter.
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
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }
            LoadCollection(path);
        }
        private void Reload()
        {
            // Clears paging and the filter but not the search box, so the unfiltered first page
            // replaces the list.
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        private void Confirm()
        {
            List<CarrierBind> selectedItems = Collection!.Where(x => x.IsSelected).ToList();
            // The checked count must be at least 1 and no more than MaxItemSelect. For example,
            // zero checked rows or five checked rows with a limit of 4 both show a warning and
            // send nothing.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter!.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // Rows are sent on the caller's token first, then the view navigates back.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<CarrierBind>(selectedItems), NavParameter.SendMessageToken);
            _navigationService?.Navigate(NavParameter.ViewGoBack!);
        }
        private void Search()
        {
            // Null or empty text is ignored. Whitespace-only text gets through and is trimmed to
            // an empty filter.
            if (string.IsNullOrEmpty(SearhText)) return;
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            // Trimming and upper-casing turn " fast " into "FAST" before it is encoded into the
            // path.
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText!.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        private void SelectItem(CarrierBind? entity)
        {
            // Selects one carrier without Confirm's count check and sends it as a list of one.
            if (entity is null) return;
            WeakReferenceMessenger.Default.Send(new VMSendMessage<CarrierBind>(new List<CarrierBind>() { entity }), NavParameter!.SendMessageToken);
            _navigationService?.Navigate(NavParameter.ViewGoBack!);
        }
        public string? SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        public ObservableCollection<CarrierBind>? Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        /// <summary>
        /// Callers pass true for a first page, which leaves only the new rows, and false for
        /// LoadMore, which adds to them. Busy state is cleared on both outcomes, and the timed
        /// source is disposed in finally.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading = false)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<CarrierRTO>(path, _variableService.Token!, cancelTokenSource.Token);
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection!.Clear();
                }
                Collection!.AddRange(_mapper!.Map<List<CarrierBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Undoes LoadMore's step on failure, so a retry repeats the same page: for
                // example, 60 returns to 40.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                IsBusy = false;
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
            // Every row loaded so far gets the same IsSelected, set through a list copy.
            Collection!.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            // Only a NavigationParameter argument replaces NavParameter here. Otherwise the
            // earlier value stays.
            if (parameter is NavigationParameter)
            {
                NavParameter = parameter as NavigationParameter;
            }
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // Not awaited, so the title and search box focus are set while the first page is still
            // loading.
            LoadCollection(path, true);
            _topBarService!.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }
        public override void GoBack()
        {
            base.GoBack();
            // Navigates back to the caller's view without sending rows.
            _navigationService?.Navigate(NavParameter!.ViewGoBack!);
        }
    }
}
