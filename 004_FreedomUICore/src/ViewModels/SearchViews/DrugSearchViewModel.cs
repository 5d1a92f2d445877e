/*
 * Lists drug records from a web API one page at a time. The user can filter them by description,
 * delete one, or pick one or several to hand back to the page that opened this one. Arriving on
 * the page, Reload and Search each build a first-page path and replace the list, while LoadMore
 * asks for the next page and appends it; every request goes through LoadCollection. OffSetStatus
 * holds the offset of the page last asked for and _activeSearchText the filter in force, and both
 * are set before a path is built from them. Picked records leave through WeakReferenceMessenger
 * under the token in NavParameter.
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
using Freedom.UICore.SendingMessages;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class DrugSearchViewModel : BaseViewModel
    {
        #region CONSTRUCTORS

        public DrugSearchViewModel()
        {
            PageTitle = new(Lang.SearchOfDrug, MaterialDesignIcons.Pill);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<DrugBind>(Delete);
            SelectCommand = new RelayCommand<DrugBind>(SelectItem);
            // Starts empty so LoadCollection and SelectAllItems can use Collection with the
            // null-forgiving operator before any response arrives.
            Collection = [];
        }

        #endregion

        #region PROPERTIES

        private string? _searhText;
        /// <summary>
        /// Text typed in the search box; it only takes effect when Search copies it into
        /// _activeSearchText.
        /// </summary>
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

        private ObservableCollection<DrugBind>? _collection;
        public ObservableCollection<DrugBind>? Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Resource segment after the prefix and version: Delete adds "/{Id}", and list requests
        /// add the offset, limit and optional description segments.
        /// </summary>
        private readonly string _controller = "/Drugs";
        /// <summary>
        /// Filter the current list was loaded with, null when unfiltered; LoadMore reads it so
        /// later pages keep that filter even if SearhText has since changed.
        /// </summary>
        private string? _activeSearchText;

        /// <summary>
        /// Async void, so callers cannot await it; each call makes and disposes its own token
        /// source, so an overlapping call cannot dispose the one an earlier request still uses.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService!.GetListAsync<DrugRTO>(path, _variableService!.Token, cancelTokenSource.Token);
                // Clearing waits for the response, so a failed first-page request leaves the rows
                // already shown in place.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection!.Clear();
                }
                Collection!.AddRange(_mapper!.Map<List<DrugBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Only an append moved the offset forward beforehand, so only then is it moved
                // back: with a limit of 20, LoadMore raises 40 to 60, the request fails, and this
                // returns it to 40.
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
            // Sets the flag on every row loaded so far.
            Collection!.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService!.SetPageTitle(PageTitle!);
            // A parameter of another type keeps the earlier NavParameter; Confirm, SelectItem and
            // GoBack all need one to have been set.
            if (parameter is NavigationParameter nav)
            {
                NavParameter = nav;
            }
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // The load is not awaited, so focus moves to the search box while the first page is
            // still on its way.
            LoadCollection(path, true);
            _focusService!.SetTextboxFocus("searchTextbox");
        }

        public override void GoBack()
        {
            base.GoBack();
            _navigationService!.Navigate(NavParameter!.ViewGoBack);
        }

        #region PRIVATE
        private async void Delete(DrugBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                // Connectivity is checked before the confirmation, so the user is not asked about
                // a delete that cannot be sent.
                if (!_networkService!.CheckIfInternet())
                {
                    _statusNotifyService?.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                var result = _messageService!.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                // Any answer other than OK leaves both the list and the server untouched.
                if (result == System.Windows.MessageBoxResult.OK)
                {
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService!.GetCancelTokenAfter());
                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService!.DeleteAsync(path, _variableService!.Token, cancelTokenSource.Token);
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection!.Remove(entity);
                    // One record fewer on the server shifts later rows back by one. After a first
                    // page of 20 at offset 0 and one delete, the offset is -1, so the next
                    // LoadMore asks from 19, where the first unseen record now sits.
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
            // The offset moves forward before the request and is moved back if the request
            // fails, so a retry after a failure asks for the same page.
            OffSetStatus += _variableService!.LimitItem;
            // Keeps the applied description filter, so loading more goes on with the same search
            // result rather than the full list.
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else 
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            LoadCollection(path, false);
        }


        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        private void Confirm()
        {
            List<DrugBind> selectedItems = [.. Collection!.Where(x => x.IsSelected)];
            // Between one and MaxItemSelect ticked rows, counted across all loaded pages, are
            // needed; otherwise nothing is sent and the page stays open.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter!.MaxItemSelect)
            {
                _statusNotifyService!.ShowWarning(Lang.ErrorWhenSelectingItem);
            }
            else
            {
                // Sending on the token from NavParameter reaches only receivers registered for it;
                // navigation back comes after the send.
                WeakReferenceMessenger.Default.Send(new VMSendMessage<DrugBind>(selectedItems), NavParameter.SendMessageToken);
                _navigationService!.Navigate(NavParameter.ViewGoBack);
            }
        }
        private void Search()
        {
            // Null or empty text does nothing, leaving the current list and filter as they are.
            if (string.IsNullOrEmpty(SearhText)) return;
            try
            {
                OffSetStatus = 0;
                // Stored before the request so LoadMore carries on with this filter.
                _activeSearchText = SearhText;
                string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
                LoadCollection(path, true);
            }
            catch (Exception ex)
            {
                _statusNotifyService!.ShowError(ex.Message);
            }
        }
        private void SelectItem(DrugBind entity)
        {
            if (entity == null) return;
            // A single click sends one record straight away, without the MaxItemSelect check that
            // Confirm makes.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<DrugBind>([entity]), NavParameter!.SendMessageToken);
            _navigationService!.Navigate(NavParameter.ViewGoBack);
        }
        #endregion

        #endregion
    }
}
