/*
 * Lets the user browse applications from the web API one page at a time, filter them by
 * description, delete one after a confirmation, and return one or more chosen records to the
 * screen that opened it. Every request path is built from the shared prefix, version and paging
 * segments plus "/Applies". LoadCollection then either replaces the list or adds to its end.
 * OffSetStatus is the shared paging cursor: navigation, Reload and Search set it to 0, and
 * LoadMore moves it forward by one page. Chosen records go back through WeakReferenceMessenger
 * under the caller's SendMessageToken, followed by navigation to NavParameter.ViewGoBack, so
 * OnNavigateToAsync must have set NavParameter before any of this runs.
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
    public class ApplySearchViewModel : BaseViewModel
    {
        private string _searhText;
        private string? _activeSearchText;

        public ApplySearchViewModel()
        {
            this.PageTitle = new PageTitle(Lang.SearchOfApply, MaterialDesignIcons.ApplicationImport);
            this.SearchCommand = new RelayCommand(Search);
            this.ConfirmCommand = new RelayCommand(Confirm);
            this.ReloadCommand = new RelayCommand(Reload);
            this.LoadMoreCommand = new RelayCommand(LoadMore);
            this.DeleteCommand = new RelayCommand<ApplyBind>(Delete);
            this.SelectCommand = new RelayCommand<ApplyBind>(SelectItem);
            this.Collection = [];
            this.IsLoadOnInit = true;
        }
        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// A delete happens only when there is a connection, a non-null item and an OK answer. The
        /// row leaves Collection only after the API reports success, so a failed delete leaves the
        /// list unchanged.
        /// </summary>
        private async void Delete(ApplyBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet())
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }

                if (entity is null) { return; }

                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    // Each request gets a new token source, so this call alone is bounded by the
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
        /// The cursor moves forward before the path is built. With a page size of 20, the first
        /// press asks for offset 20 and the next for 40. The last search's text is kept so later
        /// pages match the filter, and rows are added without clearing the list.
        /// </summary>
        private void LoadMore()
        {
            var path = "";

            OffSetStatus += _variableService.LimitItem;

            if (string.IsNullOrEmpty(_activeSearchText))
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }

            LoadCollection(path, false);
        }

        /// <summary>
        /// Always asks for the first unfiltered page, whatever is in the search box, and replaces
        /// the list.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;

            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

            LoadCollection(path, true);
        }

        /// <summary>
        /// Only checked rows are returned, and their count must be between 1 and
        /// NavParameter.MaxItemSelect. For example, with a limit of 1 and two rows checked, the
        /// user gets a warning and stays on this screen.
        /// </summary>
        private void Confirm()
        {
            var selectedItem = Collection.Where(x => x.IsSelected).ToList();
            if (selectedItem.Count <= 0 || selectedItem.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<ApplyBind>(selectedItem), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Empty text does nothing. Otherwise the text is trimmed and upper-cased before URL
        /// encoding, so " abc " is sent as "ABC", and the search starts again at offset 0.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText))
                return;
            _activeSearchText = SearhText;
            OffSetStatus = 0;

            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }

        private void SelectItem(ApplyBind entity)
        {
            if (entity is null)
                return;

            // A single picked row is wrapped in a one-element list, so the caller gets the same
            // message shape as from Confirm.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<ApplyBind>([entity]), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        #region Properties
        private readonly string _controller = $"/Applies";

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        private ObservableCollection<ApplyBind> _collection;
        public ObservableCollection<ApplyBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        #endregion

        /// <summary>
        /// The method is async void so commands can start it without awaiting it, and every
        /// exception is caught here. An exception escaping an async void method would reach the
        /// dispatcher. IsBusy is turned off on both the success and the failure path.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {

            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<ApplyRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The list is cleared only after the response arrives. The old rows stay visible
                // while the request runs and remain if it fails.
                if (clearBeforeLoading)
                {
                    // Sets the cursor back to 0 whenever the list starts again from the first
                    // page.
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                // Turns the API transfer objects into bindable rows that carry IsSelected for the
                // checkboxes.
                var collectionFrmAPI = _mapper.Map<List<ApplyBind>>(response);

                Collection.AddRange(collectionFrmAPI);

                IsBusy = false;
            }
            catch (Exception ex)
            {
                if (!clearBeforeLoading)
                {
                    OffSetStatus -= _variableService.LimitItem;
                }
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
            // Copies the list first, then sets every row's IsSelected to match the select-all
            // toggle.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }
        /// <summary>
        /// Stores the incoming NavigationParameter, which supplies the return view, the message
        /// token and the selection limit. A parameter of any other type leaves the previous one in
        /// place. Then the first page loads, the title is set and the search box gets focus by its
        /// name.
        /// </summary>
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }
            OffSetStatus = 0;
            _activeSearchText = null;

            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        public override void GoBack()
        {
            // Returns to the caller without sending any message, so the caller receives no
            // selection.
            base.GoBack();

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion

    }
}
