/*
 * Backs the currency lookup screen. Arriving on the screen stores the navigation parameter and
 * fills Collection with the first page of money records from the server. Search, Reload and
 * LoadMore compose a paged path for LoadCollection, which either swaps the list contents or
 * appends to them, with OffSetStatus tracking the current offset. Delete removes a record on the
 * server before removing it locally. Confirm and SelectItem publish the chosen records on the
 * messenger under the caller's token and return to the calling view.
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class MoneySearchViewModel : BaseViewModel
    {
        string _searhText;
        ObservableCollection<MoneyBind> _collection;
        private string? _activeSearchText;
        /// <summary>
        /// Segment added after the prefix and version to every request path, e.g. prefix, version,
        /// "/Money", "/" and the id when deleting.
        /// </summary>
        readonly string _controller = "/Money";

        public MoneySearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfMoney, MaterialDesignIcons.CashMultiple);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<MoneyBind>(Delete);
            SelectCommand = new RelayCommand<MoneyBind>(SelectItem);
            Collection = [];
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// The internet check comes before the prompt, so no confirmation is asked while offline.
        /// Only OK proceeds, and the call is limited by the timeout from GetCancelTokenAfter.
        /// </summary>
        private async void Delete(MoneyBind entity)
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
                    cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource = cancelTokenSource;
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    // If the server reports failure the row is kept and only IsBusy is reset.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    // Local removal follows a successful server delete, never precedes it.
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
        /// The offset is raised by one page before the path is built: with a page size of 25, the
        /// first call requests from offset 25 and the next from 50. New rows are appended, and the
        /// filter of the loaded list is kept for later pages.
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
                // Trimming and upper-casing before encoding make " usd" and "USD" the same filter.
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            LoadCollection(path, false);
        }

        /// <summary>
        /// No description part is added, so the list comes back unfiltered even if search text is
        /// still in the box.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        private void Confirm()
        {
            // Between one and MaxItemSelect ticked rows are accepted. With MaxItemSelect 3, four
            // ticked rows give the warning and no message is sent.
            List<MoneyBind> selectedItems = Collection.Where(x => x.IsSelected).ToList();
            if (!(selectedItems.Count > 0 && selectedItems.Count <= NavParameter.MaxItemSelect))
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // The send happens before navigation, and the string token limits delivery to the
            // recipient registered with it.
            WeakReferenceMessenger.Default.Send<VMSendMessage<MoneyBind>, string>(new VMSendMessage<MoneyBind>(selectedItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// With an empty box this returns at once; Reload is used to clear a filter.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText))
            {
                return;
            }
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            _activeSearchText = SearhText;
            LoadCollection(path, true);
        }

        private void SelectItem(MoneyBind entity)
        {
            if (entity is null) return;
            // A row picked directly skips the count check and is sent as a one-item list, the same
            // message type that Confirm sends.
            WeakReferenceMessenger.Default.Send<VMSendMessage<MoneyBind>, string>(new VMSendMessage<MoneyBind>(new List<MoneyBind>() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        public ObservableCollection<MoneyBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }

        /// <summary>
        /// Callers don't await this, so it returns at the first await. All exceptions end here as
        /// status errors.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource = cancelTokenSource;
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                IEnumerable<MoneyRTO> response = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The clear waits for the response, so the old rows remain while loading and after
                // a failed request.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<MoneyBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                if (!clearBeforeLoading)
                {
                    OffSetStatus -= _variableService.LimitItem;
                }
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
        /// A parameter that isn't a NavigationParameter leaves the earlier NavParameter in place.
        /// Every arrival shows the first page without a filter.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter args)
            {
                NavParameter = args;
            }
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Nothing is sent, so the caller receives no selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }
}
