/*
 * Provides a search screen for return reasons, backed by the "/Reasons" service route: it lists
 * them in pages, filters by description, appends further pages and deletes entries after
 * confirmation. All reads funnel into LoadCollection, and a flag decides whether the current rows
 * are replaced or extended. OffSetStatus holds the paging position, reset to zero by every
 * replacing load and raised by each load-more. Chosen reasons go back to the caller over
 * WeakReferenceMessenger using NavParameter.SendMessageToken, then the screen navigates to
 * NavParameter.ViewGoBack, so NavParameter must be set during navigation first.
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
    public class ReasonReturnSearchViewModel : BaseViewModel
    {
        private string _searhText;
        private string? _activeSearchText;
        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        private ObservableCollection<ReasonBind> _collection;
        public ObservableCollection<ReasonBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }

        /// <summary>
        /// Appended after the inherited prefix and version to form each request path; "/{Id}" is
        /// added for a delete.
        /// </summary>
        readonly string _controller = "/Reasons";
        public ReasonReturnSearchViewModel()
                    : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfReason, MaterialDesignIcons.ClockEnd);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);   
            LoadMoreCommand = new RelayCommand(LoadMore);   
            DeleteCommand = new RelayCommand<ReasonBind>(Delete);
            SelectCommand = new RelayCommand<ReasonBind>(SelectItem);

            Collection = new ObservableCollection<ReasonBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// With no connection it only warns. A declined confirmation changes nothing. The entity
        /// leaves Collection only when DeleteAsync returns true, and a false result just clears the
        /// busy flag.
        /// </summary>
        private async void Delete(ReasonBind entity)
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
                    // Each request gets its own token source that cancels after the configured
                    // timeout; the cancellation is caught below and reported as an error.
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    _cancelTokenSource = cancelTokenSource;
                    IsBusy = true;

                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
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
        /// If OffSetStatus is 40 and _variableService.LimitItem is 20, the next request asks for
        /// offset 60. After a search, the path keeps the description filter so paging continues the
        /// filtered results.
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
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }

            // False means the fetched page is added below the existing rows.
            LoadCollection(path, false);
        }

        /// <summary>
        /// Drops any filter and fetches the first page again, replacing the list.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Only ticked rows count: zero rows, or more than NavParameter.MaxItemSelect rows, show a
        /// warning and keep the screen open.
        /// </summary>
        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<ReasonBind>(list), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            // With empty text the search does nothing and the current rows stay.
            if (string.IsNullOrEmpty(SearhText))
                return;

            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Returns one row as a single-item list, so the receiver handles the same message shape as
        /// for Confirm.
        /// </summary>
        private void SelectItem(ReasonBind entity)
        {
            if (entity is null)
                return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<ReasonBind>(new List<ReasonBind> { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        /// <summary>
        /// The caller doesn't wait for this async void method, and errors appear only through the
        /// error notification.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            _cancelTokenSource = cancelTokenSource;

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<ReasonRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Rows are replaced only once data has arrived; if the call throws, the previous
                // rows stay on screen. The offset goes back to zero with every replacement.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<ReasonBind>>(response));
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
            // Applies the flag to every row currently loaded; rows from later pages are not
            // affected.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// A non-NavigationParameter argument leaves NavParameter as it was; the first page then
        /// loads and focus moves to the search box.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter paramObject)
            {
                NavParameter = paramObject;
            }

            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Returns without a message, so nothing is selected for the caller.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
