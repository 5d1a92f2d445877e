/*
 * Backs the measure lookup screen. On arrival it takes the navigation parameter and loads the
 * first page of measures from the server into Collection, which the view binds to. Search, Reload
 * and LoadMore each build a paged request path and pass it to LoadCollection, which replaces or
 * extends the list; OffSetStatus holds how far paging has gone. Delete removes a record on the
 * server first and then from the list. Confirm and SelectItem send the chosen records through the
 * messenger under the caller's token, then navigate back.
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
    public class MeasureSearchViewModel : BaseViewModel
    {
        string _searhText;
        ObservableCollection<MeasureBind> _collection;
        /// <summary>
        /// Resource segment placed after the prefix and version in every request path, e.g. prefix,
        /// version, "/Measures", "/" and the id for a delete.
        /// </summary>
        readonly string _controller = "/Measures";

        public MeasureSearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfMeasure, MaterialDesignIcons.WeightKilogram);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<MeasureBind>(Delete);
            SelectCommand = new RelayCommand<MeasureBind>(SelectItem);
            Collection = [];
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// Connectivity is checked before the confirmation prompt, so an offline user never sees
        /// it. Only an OK answer sends the request, which is bounded by the timeout from
        /// GetCancelTokenAfter.
        /// </summary>
        private async void Delete(MeasureBind entity)
        {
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
                    _cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                    // On a reported failure the row stays in the list and only the busy flag is
                    // cleared.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    // The row leaves the list only after the server accepted the delete.
                    Collection.Remove(entity);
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
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// The offset advances one page before the path is built, so with a page size of 20 the
        /// first call asks from offset 20 and the next from 40. The results are appended, and any
        /// text in the search box keeps filtering the later pages.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;
            if (string.IsNullOrEmpty(SearhText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                // Trimming and upper-casing before URL encoding make "  kg " and "KG" send the
                // same filter.
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            LoadCollection(path, false);
        }

        /// <summary>
        /// The path has no description part, so any filter is dropped even if text remains in the
        /// box.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        private void Confirm()
        {
            // Between one and MaxItemSelect ticked rows are accepted. With MaxItemSelect 1, two
            // ticked rows give the warning and nothing is sent.
            List<MeasureBind> selectedItems = Collection.Where(x => x.IsSelected).ToList();
            if (!(selectedItems.Count > 0 && selectedItems.Count <= NavParameter.MaxItemSelect))
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }
            // Sent before navigating, under the caller's string token, so only a recipient
            // registered with that token gets the list.
            WeakReferenceMessenger.Default.Send<VMSendMessage<MeasureBind>, string>(new VMSendMessage<MeasureBind>(selectedItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// An empty box does nothing here; Reload is what clears the filter.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText))
            {
                return;
            }
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }

        private void SelectItem(MeasureBind entity)
        {
            // A row picked directly skips the MaxItemSelect check and is wrapped in a one-item
            // list, so the receiver gets the same message type as from Confirm.
            if (entity is null) return;
            WeakReferenceMessenger.Default.Send<VMSendMessage<MeasureBind>, string>(new VMSendMessage<MeasureBind>(new List<MeasureBind>() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        public ObservableCollection<MeasureBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }

        /// <summary>
        /// Callers don't await this, so it returns at the first await. Every exception is caught
        /// here and shown as a status error.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                IEnumerable<MeasureRTO> response = await _apiService.GetListAsync<MeasureRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                // Clearing waits for the response, so old rows stay visible during the request and
                // survive a failed one.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<MeasureBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// A parameter that isn't a NavigationParameter keeps the earlier NavParameter. Every
        /// arrival reloads the first, unfiltered page.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter args)
            {
                NavParameter = args;
            }
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// No message is sent, so the calling screen receives no selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }
}
