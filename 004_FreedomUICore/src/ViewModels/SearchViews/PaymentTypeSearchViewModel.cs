/*
 * Runs the search-and-pick page for payment types: it fills Collection page by page from the API,
 * narrows it by a description filter, deletes entries and sends the chosen entries back to the
 * calling page. Entering the page through OnNavigateToAsync saves the navigation parameter and
 * loads the first unfiltered page. Search, Reload and LoadMore build a path from the shared
 * prefix, version, controller, offset and limit segments, and LoadCollection either replaces or
 * appends the resulting rows. OffSetStatus and _activeSearchText carry paging state between these
 * calls, and Confirm and SelectItem depend on NavParameter for the message token, the selection
 * limit and the view to return to.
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
    public class PaymentTypeSearchViewModel : BaseViewModel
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
        /// Deletes one payment type on the server once the network is available and the user
        /// confirms, and removes the local row only when the server returns success. Exceptions are
        /// caught here because an async void handler has no caller to receive them.
        /// </summary>
        private async void Delete(PaymentTypeBind entity)
        {
            CancellationTokenSource? tokenSource = null;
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
                    _cancelTokenSource = tokenSource = new();
                    // The token source is kept both in the shared _cancelTokenSource field and in
                    // the local variable. The request reads its token through the field, while the
                    // finally block disposes the source through the local, which still points to
                    // the one this call created.
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    IsBusy = true;

                    /* Prepare api path */
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                    /* Send delete request to api */
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                    // On a false result the entry stays in the list and only the busy indicator is
                    // turned off.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    /*Local delete*/
                    Collection.Remove(entity);
                    // Keeps the next page aligned after a server-side removal. For example, with a
                    // limit of 10 and OffSetStatus at 10, the offset drops to 9, so LoadMore next
                    // requests 19 rather than 20.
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
                // Also runs on the early returns; only the token source created by this delete
                // is disposed.
                tokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Advances the offset by one page and appends the results; the description filter is added
        /// only after a search.
        /// </summary>
        private void LoadMore()
        {
            string urlParameters = "";
            // Advanced before the call; if the append fails, LoadCollection rolls it back by the
            // same amount.
            OffSetStatus += _variableService.LimitItem;

            // Depends on the filter saved by the last Search, not on whatever is currently in the
            // box.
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
        /// Clears the filter and reloads from offset 0, so later LoadMore calls page through the
        /// unfiltered list.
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
            List<PaymentTypeBind> selectedItems = Collection.Where(x => x.IsSelected).ToList();

            // Accepts between one and NavParameter.MaxItemSelect checked entries. With a limit of
            // 1, checking two entries shows the warning and sends nothing.
            if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
                return;
            }

            // Only recipients registered with NavParameter.SendMessageToken receive the list; the
            // page then returns to the view that opened it.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PaymentTypeBind>(selectedItems), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            // Does nothing on empty text, keeping the current rows and filter.
            if (string.IsNullOrEmpty(SearhText)) return;

            // Saved so that LoadMore can append further pages with the same filter.
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            string urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(urlParameters, true);
        }

        private void SelectItem(PaymentTypeBind entity)
        {
            // Sends the tapped entry alone, wrapped in a list, without applying the MaxItemSelect
            // limit.
            if (entity == null) return;
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PaymentTypeBind>(new() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        #endregion [ RELAYCOMMAND MEMORIES ]


        #region [ DECLARATIONS ]

        /// <summary>
        /// Null while no filter is active; Search sets it, and Reload and OnNavigateToAsync clear
        /// it.
        /// </summary>
        private string? _activeSearchText;
        /// <summary>
        /// API resource segment shared by the list, search and delete paths.
        /// </summary>
        private readonly string _controller = "/PaymentTypes";

        #endregion [ DECLARATIONS ]


        #region [ PROPERTIES ]

        private string _searhText;
        public string SearhText
        {
            get { return _searhText; }
            set { SetProperty(ref _searhText, value); }
        }

        private ObservableCollection<PaymentTypeBind> _collection;
        public ObservableCollection<PaymentTypeBind> Collection
        {
            get { return _collection; }
            set { SetProperty(ref _collection, value); }
        }

        #endregion [ PROPERTIES ]


        #region [ CONSTRUCTOR ]

        public PaymentTypeSearchViewModel()
        {
            /* Page Title Bar */
            PageTitle = new(Lang.SearchOfPaymentTypes, MaterialDesignIcons.CreditCardMarkerOutline);

            /* Relay Commands */
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            // The row-level commands take the bound PaymentTypeBind as the command parameter.
            DeleteCommand = new RelayCommand<PaymentTypeBind>(Delete);
            SelectCommand = new RelayCommand<PaymentTypeBind>(SelectItem);

            /* Collections */
            Collection = new();
        }

        #endregion [ CONSTRUCTOR ]


        #region [ DATA LOADER ]

        /// <summary>
        /// Fetches one page of PaymentTypeRTO items and appends them as PaymentTypeBind rows, or
        /// replaces the list when clearBeforeLoading is set. Rows are cleared only after a
        /// successful response, so an error leaves the existing rows untouched.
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
                IEnumerable<PaymentTypeRTO> response = await _apiService.GetListAsync<PaymentTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);

                if (clearBeforeLoading)
                {
                    // A replacing load restarts paging from offset 0.
                    OffSetStatus = 0;
                    Collection.Clear();
                }
                Collection.AddRange(_mapper.Map<List<PaymentTypeBind>>(response));

                /* Stop Center Loading */
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Only appends advanced the offset beforehand, so only they are rolled back; after
                // an error, LoadMore at offset 10 with a limit of 10 returns to 0.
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

        #endregion [ DATA LOADER ]


        #region [ OVERRIDES ]

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            // Sets IsSelected on every row of a snapshot list taken from the collection.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }

        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            // The previous NavParameter is kept when the parameter is not a NavigationParameter.
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }

            OffSetStatus = 0;
            _activeSearchText = null;
            string urlParameters = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            // The load runs without being awaited, so the top bar title and textbox focus are
            // applied before the rows arrive.
            LoadCollection(urlParameters, true);

            /* Send page name to topbar */
            _topBarService.SetPageTitle(PageTitle);

            /* Focus */
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Navigates to NavParameter.ViewGoBack without sending a selection message.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null); //Return sender ViewModel (Go Back To)
        }

        #endregion [ OVERRIDES ]
    }
}
