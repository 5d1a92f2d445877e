/*
 * Supports a country search page that lists countries from the API in pages, filters them by text,
 * deletes entries on request, and passes chosen entries back to whichever page opened it. On
 * navigation the caller's NavigationParameter is stored and the unfiltered first page is
 * requested. Search, Reload and LoadMore all derive paths from OffSetStatus and the remembered
 * search text, then call LoadCollection to fill Collection. Chosen rows go out through
 * WeakReferenceMessenger on the caller's token before navigating back, which relies on
 * NavParameter having been set.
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
using Freedom.Utility.Models;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class CountrySearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Search box text, taken only when the search command runs.
        /// </summary>
        private string _searhText;
        /// <summary>
        /// Filter kept from the last search so that later pages match it; null means the full list.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<CountryBind> _collection;
        /// <summary>
        /// Endpoint segment for countries, shared by list requests and Id-based deletes.
        /// </summary>
        private readonly string _controller = "/Countries";

        /// <summary>
        /// Wires each user action to its handler. DeleteCommand and SelectCommand get the row's
        /// CountryBind.
        /// </summary>
        public CountrySearchViewModel()
        {
            PageTitle = new PageTitle(Lang.SearchOfCountries, MaterialDesignIcons.Flag);
            SearchCommand = new RelayCommand( Search);
            ConfirmCommand = new RelayCommand( Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<CountryBind>(Delete);
            SelectCommand = new RelayCommand<CountryBind>(SelectItem);

            Collection = new ObservableCollection<CountryBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }


        /// <summary>
        /// Deletes a country on the server, after checking the connection and asking for
        /// confirmation, then drops it from the list.
        /// </summary>
        private async void Delete(CountryBind country)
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
                    // The source is kept in the shared _cancelTokenSource field too, and it aborts
                    // the request after the configured timeout.
                    cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource = cancelTokenSource;
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    string path = _prefix + _version + _controller + "/" + country.Id;
                    bool isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                    // If the delete is not reported as successful, rows and offset stay as they
                    // were.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    Collection.Remove(country);
                    // Keeps paging aligned after the server list shrinks by one. With offset 20,
                    // the delete makes it 19, so the next LoadMore starts at 39, where the first
                    // record not yet shown now is.
                    OffSetStatus--;
                    IsBusy = false;
                    _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
                }
               
            }
            catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
            finally {
                // Also runs when the user declined or was offline; only this request's own source
                // is disposed.
                cancelTokenSource?.Dispose();
            }

        }


        /// <summary>
        /// Fetches the next page and appends it. The offset moves forward before the call and is
        /// moved back by LoadCollection if the call fails.
        /// </summary>
        private void LoadMore()
        {
            string path = "";
            OffSetStatus += _variableService.LimitItem;

            // Without an active search the full list is paged; otherwise the remembered filter is
            // sent again so the new page matches the rows already shown.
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

        /// <summary>
        /// Forgets the filter and replaces the rows with the first page of the full list.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
        }
        /// <summary>
        /// Returns the ticked rows when their count is from 1 to NavParameter.MaxItemSelect; any
        /// other count only produces a warning.
        /// </summary>
        private void Confirm()
        {
           
            var selectedCategories = Collection.Where(x => x.IsSelected)
                                                .ToList();

            if (selectedCategories.Count <= 0 || selectedCategories.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new VMSendMessage<CountryBind>(selectedCategories),
                                                    NavParameter.SendMessageToken);
                _navigationService.Navigate(NavParameter.ViewGoBack);
            }
        }
        /// <summary>
        /// Begins a filtered search at offset 0; empty text keeps the current list and filter. The
        /// request carries the text trimmed, upper-cased and URL-encoded.
        /// </summary>
        private void Search()
        {


            if (string.IsNullOrEmpty(SearhText)) { return; }
            _activeSearchText = SearhText;

            // Only failures in building the path or starting the load reach this catch; request
            // errors are handled inside LoadCollection.
            try
            {
                OffSetStatus = 0;
                string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
                LoadCollection(path, true);

            }
            catch (Exception ex) { _statusNotifyService.ShowError(ex.Message); }
        }
        /// <summary>
        /// Sends one tapped row as a one-item list, matching Confirm's message type, then navigates
        /// back. A null row is ignored.
        /// </summary>
        private void SelectItem(CountryBind entity)
        {

            if (entity is null)
                return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<CountryBind>(new List<CountryBind>() { entity }),
                                                    NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        public string SearhText 
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }
        public ObservableCollection<CountryBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }


        /// <summary>
        /// Loader used by every list request. As async void it does not block callers and handles
        /// its own errors.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<CountryRTO>(path, _variableService.Token, cancelTokenSource.Token);

                // Rows are cleared only after a response arrives, so a failed search or reload
                // leaves the earlier rows visible.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                // Mapped rows are added to the end, which lets LoadMore extend the list.
                Collection.AddRange(_mapper.Map<List<CountryBind>>(response));

                IsBusy = false;
                
            }
            catch (Exception ex) { IsBusy = false; if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem; _statusNotifyService.ShowError(ex.Message); }
            finally {
                
                cancelTokenSource.Dispose();
            }

        }

        /// <summary>
        /// Sets the tick on every row already loaded; pages fetched later keep their own state.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Entry point on navigation. It stores the caller's NavigationParameter when one is given,
        /// resets offset and filter, and loads the first page; the title and search box focus are
        /// applied both before and after the load starts.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);

            if (parameter is NavigationParameter navigationParameter)
                NavParameter = navigationParameter;

            _focusService.SetTextboxFocus("searchTextbox");

            OffSetStatus = 0;
            _activeSearchText = null;
            string path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);
            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Navigates to the return view the caller put in NavParameter.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

    }
}
