/*
 * Drives a search-and-pick page for packages: it pages a list of packages from the API into
 * Collection, filters it by description, deletes rows and hands the chosen rows back to the page
 * that opened it. OnNavigateToAsync stores the navigation parameter and loads the first unfiltered
 * page. Search, Reload and LoadMore build a path from the prefix, version, controller, offset and
 * limit segments and pass it to LoadCollection, which either replaces or appends rows.
 * OffSetStatus and _activeSearchText hold the paging state they share: LoadMore reuses the filter
 * of the last Search, and both Delete and a failed append move the offset back. Confirm and
 * SelectItem send the picked rows over WeakReferenceMessenger with NavParameter's token and then
 * navigate back, so NavParameter has to be set by navigation first.
 */
using System;
using System.Linq;
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.BaseClass;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Freedom.Utility.Langs;
using Lang = Freedom.Utility.Langs.Lang;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Threading;
using Freedom.Utility.ConstantVariable;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class PackageSearchViewModel : BaseViewModel
    {
        #region [ RELAYCOMMANDS ]

        public ICommand SearchCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand ReloadCommand { get; private set; }

        public ICommand LoadMoreCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand SelectCommand { get; private set; }

        #endregion [ RELAYCOMMANDS ]


        #region [ RELAYCOMMAND MEMORIES ]

        /// <summary>
        /// Deletes one package on the server after an internet check and a user confirmation, and
        /// removes it from the list only when the server reports success. As an async void command
        /// handler it must catch every exception itself; any failure ends the busy state and is
        /// shown as an error status.
        /// </summary>
        private async void Delete(PackageBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet())
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }

                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);

                if (result == MessageBoxResult.OK)
                {
                    /* Start Center Loading */
                    cancelTokenSource = new();
                    // Gives the request a time limit taken from the resource service.
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;

                    /* Prepare api path */
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                    /* Send delete request to api */
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);

                    // A false result leaves the row in place and only ends the busy state; no
                    // message is shown for it here.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    /*Local delete*/
                    Collection.Remove(entity);
                    // The server now holds one row fewer before the next page, so the offset steps
                    // back by one. With a limit of 20 and OffSetStatus at 20 after two pages, it
                    // becomes 19, and the next LoadMore asks for offset 39 instead of 40, so no
                    // row is skipped.
                    OffSetStatus--;

                    /* Stop Center Loading */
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
                // Disposes only a token source created by this call; with no internet or a declined
                // dialog nothing was created here, so nothing is disposed.
                cancelTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Moves the offset forward by one page and appends the next page without clearing, keeping
        /// the description filter of the last search.
        /// </summary>
        private void LoadMore()
        {
            string urlParameters = "";
            // The offset is advanced before the request, and LoadCollection subtracts the same
            // amount again if the append fails: 0 becomes 20, then falls back to 0 on error.
            OffSetStatus += _variableService.LimitItem;

            // Reads the stored filter rather than the text box, so text typed without running
            // Search does not change which pages are appended.
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            }
            else
            {
                urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
            }
            LoadCollection(urlParameters, false);
        }

        /// <summary>
        /// Drops the filter and replaces the list with the first unfiltered page.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            string urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(urlParameters, true);
        }

        private void Confirm()
        {
            List<PackageBind> selectedItems = Collection.Where(x => x.IsSelected).ToList();

            // A valid selection has at least one row and at most NavParameter.MaxItemSelect rows.
            // With a maximum of 3, selecting 4 rows only shows a warning and the page stays open.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            // The token restricts delivery to recipients registered under it, and navigation back
            // happens only after the message is sent.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PackageBind>(selectedItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            // An empty box leaves both the list and the filter unchanged; Reload is the way to
            // clear a filter.
            if (string.IsNullOrEmpty(SearhText)) return;

            // Stored untrimmed; trimming, upper-casing and URL encoding are applied every time a
            // path is built from it.
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(urlParameters, true);
        }

        private void SelectItem(PackageBind entity)
        {
            // A single row skips the MaxItemSelect check and is sent as a one-item list, the same
            // message type that Confirm uses.
            if (entity == null) return;
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PackageBind>(new() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        #endregion [ RELAYCOMMAND MEMORIES ]


        #region [ DECLARATIONS ]

        /// <summary>
        /// Filter from the last Search; null means pages are loaded unfiltered. Set only by Search,
        /// and cleared by Reload and by navigation to the page.
        /// </summary>
        private string? _activeSearchText;
        /// <summary>
        /// Resource segment placed after the version in every API path, followed by either an id or
        /// the offset and limit segments.
        /// </summary>
        private readonly string _controller = "/Packages";

        #endregion [ DECLARATIONS ]


        #region [ PROPERTIES ]

        private string _searhText;
        public string SearhText
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }

        private ObservableCollection<PackageBind> _collection;
        public ObservableCollection<PackageBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }

        #endregion [ PROPERTIES ]


        #region [ CONSTRUCTOR ]

        public PackageSearchViewModel()
        {
            /* Page Title Bar */
            PageTitle = new(Lang.SearchOfPackage, MaterialDesignIcons.BottleSodaClassic);

            /* Relay Commands */
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            // These generic commands receive the bound row as their parameter.
            DeleteCommand = new RelayCommand<PackageBind>(Delete);
            SelectCommand = new RelayCommand<PackageBind>(SelectItem);

            /* Collections */
            Collection = new();
        }

        #endregion [ CONSTRUCTOR ]


        #region [ DATA LOADER ]

        /// <summary>
        /// Requests one page from path and maps the PackageRTO results into PackageBind rows. With
        /// clearBeforeLoading the old rows are cleared only after the response arrives, so a failed
        /// reload leaves the previous list on screen.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                /* Start Center Loading */
                IsBusy = true;

                /* Send request to api */
                IEnumerable<PackageRTO> response = await _apiService.GetListAsync<PackageRTO>(path, _variableService.Token, cancelTokenSource.Token);

                if (clearBeforeLoading)
                {
                    // A clearing load always starts a fresh paging sequence, so the offset is
                    // reset here as well.
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<PackageBind>>(response));

                /* Stop Center Loading */
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Undoes the advance that LoadMore made, so a retry asks for the same page.
                // Clearing loads skip this because they had already set the offset to 0.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        #endregion [ DATA LOADER ]


        #region [ OVERRIDES ]

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Copies the collection first, then sets IsSelected on each row to value.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            // Any other parameter keeps the previous NavParameter, which Confirm, SelectItem and
            // GoBack depend on.
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }

            OffSetStatus = 0;
            _activeSearchText = null;
            string urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // LoadCollection is async void, so the title and focus below are set while the first
            // page is still loading.
            LoadCollection(urlParameters, true);

            /* Send page name to topbar */
            _topBarService.SetPageTitle(PageTitle);

            /* Focus */
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Returns to the view named in NavParameter.ViewGoBack without sending any selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null); //Return sender ViewModel (Go Back To)
        }

        #endregion [ OVERRIDES ]
    }
}
