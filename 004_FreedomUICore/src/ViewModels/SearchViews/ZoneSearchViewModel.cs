/*
 * Backs a zone picker screen: it pages zone records from the web API into a bindable list, filters
 * them by an upper-cased, URL-encoded search text, deletes single records and hands the chosen
 * zones back to the screen that opened it. Every load goes through LoadCollection, which either
 * appends a page or, for search, reload and arrival, replaces the list and resets the paging
 * offset. OffSetStatus is the shared paging cursor: LoadMore advances it before building its
 * request, and the other entry points set it to zero. Picks leave through WeakReferenceMessenger
 * on the token from the navigation parameter, and then navigation returns to the view named there,
 * so OnNavigateToAsync must have set NavParameter first.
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
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class ZoneSearchViewModel : BaseViewModel
    {
        private string _searhText;
        private string? _activeSearchText;
        private ObservableCollection<ZoneBind> _collection;
        /// <summary>
        /// Resource segment placed after the prefix and version in every request path; a record
        /// path appends the record id, as in .../Zones/42.
        /// </summary>
        private readonly string _controller = "/Zones";
        public ZoneSearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfZones, MaterialDesignIcons.Lan);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<ZoneBind>(Delete);
            SelectCommand = new RelayCommand<ZoneBind>(SelectItem);
            Collection = new ObservableCollection<ZoneBind>();
        }
        public ICommand SearchCommand { get; }
        public ICommand ConfirmCommand { get; }
        public ICommand ReloadCommand { get; }
        public ICommand LoadMoreCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand SelectCommand { get; }

        /// <summary>
        /// Deletes on the server and removes the row from the list only when the API reports
        /// success; without connectivity nothing is asked or sent, and errors from the call are
        /// shown as a status message with the busy flag cleared.
        /// </summary>
        private async void Delete(ZoneBind entity)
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
                    // A fresh token source per request is cancelled after the configured timeout,
                    // so a stalled call ends and reaches the catch block.
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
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
        /// Advances the offset by one page before building the path: with an offset of 0 and a page
        /// size of 20, the request starts at 20. The text of the last search, if any, is kept as a
        /// filter, so further pages continue the same result.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;
            if (string.IsNullOrEmpty(_activeSearchText))
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            else
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            // Appends without clearing, so earlier pages stay in the list.
            LoadCollection(path);
        }
        private void Reload()
        {
            // Always fetches the first page without the search filter, even when search text is
            // entered.
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        private void Confirm()
        {
            var items = Collection.Where(x => x.IsSelected).ToList();
            // Accepts between one and NavParameter.MaxItemSelect ticked items; with a limit of 5,
            // either none or six ticked items give a warning and nothing is sent.
            if (items.Count <= 0 || items.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // The receiver listens on the token from the navigation parameter, so the message
            // reaches only the screen that opened this list.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<ZoneBind>(items), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        private void Search()
        {
            // An empty text sends no request and leaves the list as it is.
            if (string.IsNullOrEmpty(SearhText)) return;
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        /// <summary>
        /// A single pick from a row skips the MaxItemSelect check and sends just that zone.
        /// </summary>
        private void SelectItem(ZoneBind entity)
        {
            if (entity == null) return;
            var items = new List<ZoneBind>() { entity };
            WeakReferenceMessenger.Default.Send(new VMSendMessage<ZoneBind>(items), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        public string SearhText
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }
        public ObservableCollection<ZoneBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }
        /// <summary>
        /// Shared loader for every list request; clearBeforeLoading chooses between replacing the
        /// list and appending a page.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading = false)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<ZoneRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The list is cleared only after the response arrives, so old rows stay visible
                // during the request and stay intact if it fails; the offset is set to zero again
                // for replacing loads.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                // Maps the server records to bindable items before adding them in one call.
                Collection.AddRange(_mapper.Map<List<ZoneBind>>(response));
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
            // Sets each item's IsSelected flag, which Confirm later reads to collect the picks.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            // A parameter of another type leaves the earlier NavParameter in place, and Confirm,
            // SelectItem and GoBack rely on it for the return view and the message token.
            if (parameter is NavigationParameter navigationParameter)
            {
                NavParameter = navigationParameter;
            }
            _topBarService.SetPageTitle(PageTitle);
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // Every arrival replaces the list with the first unfiltered page.
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus(nameof(TextBoxType.searchTextbox));
        }

        public override void GoBack()
        {
            base.GoBack();
            // Returns to the opening view without sending any selection.
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }
}
