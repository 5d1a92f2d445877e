/*
 * View model for a product search screen that pages product summaries from a REST endpoint into
 * ProductCollection, either unfiltered or filtered by an uppercased description. An offset held in
 * OffSetStatus is shared by Reload, Search, LoadMore and DeleteProduct, so the next page request
 * starts where the rows on screen end. Choosing a product checks it against RequestCondition and
 * then sends it through WeakReferenceMessenger on the token that came in NavParameter, so the
 * caller that opened the screen receives it. Other row actions navigate to the stock, image,
 * information and fractional sale views, and keyboard shortcuts reach the same methods through the
 * keys service and the list view's key events.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.ImagesViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.Utility;
using Freedom.Utility.CloneObject;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class ProductSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Route segments that are joined with _prefix, _version and the base class's offset, limit
        /// and description segments to build every request path in this class.
        /// </summary>
        readonly string _controller = "/products";
        readonly string _items = "/items";
        readonly string _min = "/min";
        /// <summary>
        /// These two have no leading slash; PurchaseHistory adds the slashes itself, giving
        /// ".../products/{id}/purchase/history".
        /// </summary>
        readonly string _purchase = "purchase";
        readonly string _history = "history";

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand SelectProductCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand ViewImageCommand { get; private set; }
        public ICommand CopyCodeCommand { get; private set; }
        public ICommand ProductImageCommand { get; private set; }
        public ICommand PurchaseHistoryCommand { get; private set; }
        public ICommand StockModifyCommand { get; private set; }
        public ICommand MovefocusToGridCommand { get; private set; }
        public ICommand MovefocusToTextboxCommand { get; private set; }
        public ICommand ListviewKeyEventArgsCommand { get; private set; }
        public ICommand ProductInformationCommand { get; private set; }
        public ICommand FractionalSaleCommand { get; private set; }

        /// <summary>
        /// Bound to the list's selected row; after the fractional sale modal closes, focus returns
        /// to this index.
        /// </summary>
        private int _selectedIndex = 0;
        public int SelectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }

        private string _searchText;
        /// <summary>
        /// Text of the search that actually ran, kept apart from SearchText so that typing in the
        /// box without searching does not change what LoadMore pages through. Reload sets it back
        /// to null.
        /// </summary>
        private string? _activeSearchText;
        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }

        private ProductMinBind _selectedItem;
        public ProductMinBind SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        private ObservableCollection<ProductMinBind> _productCollection;
        public ObservableCollection<ProductMinBind> ProductCollection
        {
            get { return _productCollection; }
            set { SetProperty(ref _productCollection, value); }
        }

        /// <summary>
        /// Set to true at construction; the path built in Search adds the description segment
        /// without reading this flag.
        /// </summary>
        private bool _searchByName;
        public bool SearchByName
        {
            get { return _searchByName; }
            set { SetProperty(ref _searchByName, value); }
        }

        /// <summary>
        /// Replaced by the caller's object in OnNavigateToAsync, and changed by SelectProduct,
        /// which fixes the currency after the first pick.
        /// </summary>
        public ProductRequestCondition RequestCondition { get; set; }
        private ObservableCollection<ProductHistoryBind> _productHistoryCollection;
        public ObservableCollection<ProductHistoryBind> ProductHistoryCollection
        {
            get { return _productHistoryCollection; }
            set { SetProperty(ref _productHistoryCollection, value); }
        }

        private string _productName;
        public string ProductName { get => _productName; set => SetProperty(ref _productName, value); }
        /// <summary>
        /// Created once per instance, so replies from the fractional sale modal reach only this
        /// view model's registration.
        /// </summary>
        private readonly string _fractionalSaleToken = Guid.NewGuid().ToString();

        public ProductSearchViewModel()
        {
            PageTitle = new(Lang.SearchOfProduct, MaterialDesignIcons.LightbulbOnOutline);

            ConfirmCommand = new RelayCommand(Confirm);
            CopyCodeCommand = new RelayCommand<ProductMinBind>(CopyCodeToclipboard);
            DeleteCommand = new RelayCommand<ProductMinBind>(DeleteProduct);
            ListviewKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(ListviewkeyDown);
            LoadMoreCommand = new RelayCommand(LoadMore);
            MovefocusToGridCommand = new RelayCommand(MovefocusToGrid);
            MovefocusToTextboxCommand = new RelayCommand(MovefocusToTextbox);
            ProductCollection = [];
            ProductHistoryCollection = [];
            ProductImageCommand = new RelayCommand<ProductMinBind>(ProductImageAdmin);
            ProductInformationCommand = new RelayCommand<ProductMinBind>(GoProductInformation);
            PurchaseHistoryCommand = new RelayCommand<ProductMinBind>(PurchaseHistory);
            ReloadCommand = new RelayCommand(Reload);
            SearchCommand = new RelayCommand(Search);
            SelectProductCommand = new RelayCommand<ProductMinBind>(SendProduct);
            // The second delegate disables the stock command when this screen was opened from
            // AlterStockView.
            StockModifyCommand = new RelayCommand<ProductMinBind>(StockModify, CanExecuteAlterStock);
            ViewImageCommand = new RelayCommand<ProductMinBind>(ViewImage);
            FractionalSaleCommand = new RelayCommand<ProductMinBind>(FractionalSale);

            // Starts the first unfiltered page right away; LoadCollection awaits its request, so
            // the constructor carries on while the request is still running.
            Reload();
            SearchByName = true;
            RequestCondition = new ();
            // The handler receives global shortcuts only after SetViewType marks this view model
            // as active, which OnNavigateToAsync does.
            _keysService.Subscribe<ProductSearchViewModel>(KeysService_PressKey);
        }

        /// <summary>
        /// Clipboard calls can throw when another process holds the clipboard open; the error goes
        /// to the status bar instead.
        /// </summary>
        private void CopyCodeToclipboard(ProductMinBind obj)
        {
            try
            {
                Clipboard.Clear();
                Clipboard.SetText(obj.Code);
            }
            catch (Exception ex)
            {
                _statusNotifyService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Passes only the product code, plus this screen as the back target and the shared message
        /// token, to AlterStockView.
        /// </summary>
        private void StockModify(ProductMinBind product)
        {
            try
            {
                if (product == null)
                    return;

                _navigationService
                    .HavingParameter(x=> x.SetViewGoBack(typeof(Views.SearchViews.ProductSearchView)).SetMessageToken(_sendMessageToken).SetCondition(true)
                    .SetPassObject(NavParameter,product.Code))
                    .Navigate<AlterStockView>();
            }
            catch (Exception ex)
            {
                _statusNotifyService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the product on the server after an internet check and a user confirmation. On
        /// success it removes the row locally instead of reloading the list.
        /// </summary>
        private async void DeleteProduct(ProductMinBind entity)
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
                if (result == System.Windows.MessageBoxResult.OK)
                {
                    // A new source is made for this request and disposed in finally.
                    cancelTokenSource = new();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    string path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    // A false result leaves the row in place and clears the busy flag without
                    // showing any message here.
                    if (!isSuccess)
                    {
                        IsBusy = false;
                        return;
                    }

                    ProductCollection.Remove(entity);
                    // One row fewer on the server shifts later rows back by one. For example, with
                    // OffSetStatus at 20 after one F5, a delete makes it 19, and the next F5 asks
                    // for offset 39, which is where the former 41st row now sits.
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
                // Also runs on the early returns, where this call created no source.
                cancelTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Moves on by one page and appends. With LimitItem 20, the offsets go 0, 20, 40 as F5 is
        /// pressed. The text of the last search filters the page, so results follow the same query
        /// as the list on screen.
        /// </summary>
        private void LoadMore()
        {
            // Raised before the request. A failed request moves it back in LoadCollection, so the
            // next LoadMore asks for that page again.
            OffSetStatus += _variableService.LimitItem;

            // Segments are appended in the order offset, limit and then the optional description,
            // the same order Reload and Search use.
            string path = $"{_prefix}{_version}{_controller}{_min}" +
                          $"{_offset}/{OffSetStatus}" +
                          $"{_limit}/{LimitItem}";

            if (!string.IsNullOrEmpty(_activeSearchText))
            {
                path += $"{_description}" +
                        $"/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
            }

            LoadCollection(path, false);
        }

        /// <summary>
        /// Drops the active search and starts again from offset 0 with a cleared list; the F3 key
        /// and ReloadCommand both reach it.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;

            string path = $"{_prefix}{_version}{_controller}{_min}" +
                          $"{_offset}/{OffSetStatus}" +
                          $"{_limit}/{LimitItem}";

            LoadCollection(path, true);
        }

        private void Confirm()
        {
            SendProduct(SelectedItem);
        }

        private void Search()
        {
            // Empty text is ignored, so clearing the box and searching keeps the current list;
            // Reload is the way back to the unfiltered list.
            if (string.IsNullOrEmpty(SearchText))
                return;

            _activeSearchText = SearchText;
            OffSetStatus = 0;
            string path = $"{_prefix}{_version}{_controller}{_min}" +
                          $"{_offset}/{OffSetStatus}" +
                          $"{_limit}/{LimitItem}"+
                          $"{_description}"+
                          $"/{StringHelper.ToUrlEncodeClient(SearchText.Trim().ToUpper())}";

            LoadCollection(path, true);
        }

        /// <summary>
        /// Fetches one page of ProductMin, maps it to bindable rows and either replaces the list or
        /// appends to it. The timeout comes from the resources service, and this method owns the
        /// token source and disposes it.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<ProductMin>(path, _variableService.Token, cancelTokenSource.Token);

                // The list is cleared only after the response arrives, so a failed request leaves
                // the previous rows on screen.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    ProductCollection.Clear();
                }

                ProductCollection.AddRange(_mapper.Map<List<ProductMinBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Only appends move the offset back; a fresh load already set it to 0, so there is
                // nothing to undo.
                if (!clearBeforeLoading)
                    OffSetStatus -= _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally 
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Passes the whole row object, with this screen as the back target.
        /// </summary>
        private void GoProductInformation(ProductMinBind product)
        {
            if (product == null)
                return;

            _navigationService
                    .HavingParameter(x => x
                    .SetPassObject(NavParameter, product)
                    .SetViewGoBack(typeof(Views.SearchViews.ProductSearchView)))
                    .Navigate<ProductInformationView>();
        }

        private void ViewImage(ProductMinBind product)
        {
            if (product == null)
                return;

            _navigationService
                    .HavingParameter(x=> x
                    .SetPassObject(NavParameter, product)
                    .SetViewGoBack(typeof(Views.SearchViews.ProductSearchView)))
                    .Navigate<ImageZoomView>();
        }

        /// <summary>
        /// The image view receives a new ProductBind that carries only the Id, not the row itself.
        /// </summary>
        private void ProductImageAdmin(ProductMinBind product)
        {
            if (product == null)
                return;

            _navigationService
                    .HavingParameter(x=> x
                    .SetPassObject(NavParameter, new ProductBind { Id = product.Id })
                    .SetViewGoBack(typeof(Views.SearchViews.ProductSearchView)))
                    .Navigate<ProductImageView>();
        }

        /// <summary>
        /// Sets the quantity on the bound row itself to 1 and then runs the shared selection
        /// checks.
        /// </summary>
        private void SendProduct(ProductMinBind product)
        {
            if (product == null) 
                return;

            product.Quantity = 1;
            SelectProduct(product);
        }

        /// <summary>
        /// Selection path shared by the command, Enter and the fractional sale reply.
        /// </summary>
        private void SelectProduct(ProductMinBind product)
        {
            if (product == null) 
                return;

            // After the first accepted product, the currency is fixed for the rest of the session
            // on this condition object. For example, if the first pick has MoneyId A, a later pick
            // with MoneyId B is rejected with an error and is not sent.
            if(RequestCondition.CheckMoneyBeforeEnter && RequestCondition.MoneyId != product.MoneyId)
            {
                _statusNotifyService.ShowError(Lang.ProductCurrencyIsInvalid);
                return;
            }
            RequestCondition.CheckMoneyBeforeEnter = true;
            RequestCondition.MoneyId = product.MoneyId;

            MessageBoxResult messageBoxResult;
            // A stock of zero or below asks for confirmation only when the caller enabled the
            // stock check; declining cancels the whole selection.
            if (RequestCondition.CheckStockBeforeEnter && product.StockQuantity <= 0)
            {
                messageBoxResult = _messageService.ShowConfirmation(Lang.StockSoldOut, Lang.Sales);
                if (messageBoxResult != MessageBoxResult.OK)
                    return;
            }

            // The receiver registered on NavParameter.SendMessageToken gets a one-item list.
            // NavParameter must therefore have been set by OnNavigateToAsync before any selection
            // is made.
            WeakReferenceMessenger.Default.Send(
                new VMSendMessage<ProductMinBind>(new List<ProductMinBind> { product }),
                NavParameter.SendMessageToken);

            // When the condition asks to return on select, no success message is shown.
            if (RequestCondition.GoBackOnSelect)
            {
                _navigationService.Navigate(NavParameter.ViewGoBack, null);
                return;
            }

            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
        }

        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
        }


        private void MovefocusToTextbox()
        {
            _focusService.SetFocusControl<TextBox>("searchTextbox", 0);
        }

        private void MovefocusToGrid()
        {
            _focusService.SetListViewFocus("_lstProducts", 0, 0);
        }

        /// <summary>
        /// Prevents going round in a loop, because AlterStockView itself can open this screen.
        /// </summary>
        bool CanExecuteAlterStock(ProductMinBind obj)
        {
            return NavParameter.ViewGoBack != typeof(Views.ProcessViews.AlterStockView);
        }

        /// <summary>
        /// Loads the last seven purchase history entries (offset 0, limit 7) for the product and
        /// shows them in a popup. The header text is set before the request, with the name cut to
        /// 25 characters.
        /// </summary>
        private async void PurchaseHistory(ProductMinBind productMin)
        {
            ProductName = $"{Lang.PurchaseHistory} | {Lang.Product}: ({productMin.Code} - {StringHelper.Truncate(productMin.Name, 25)})";

            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                string path = $"{_prefix}{_version}{_controller}/{productMin.Id}/{_purchase}/{_history}" +
                              $"{_offset}/0" +
                              $"{_limit}/7";

                IsBusy = true;
                var response = await _apiService.GetListAsync<ProductHistoryRTO>(path, _variableService.Token, cancelTokenSource.Token);
                ProductHistoryCollection.Clear();
                ProductHistoryCollection.AddRange(_mapper.Map<List<ProductHistoryBind>>(response));
                IsBusy = false;
                // The popup opens only after the list has been refilled; on failure it stays
                // closed.
                IsOpenPopup = true;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally 
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Opens the fractional sale modal for one product and handles its reply on this instance's
        /// token. The handler is registered before the modal opens, so the reply is not missed.
        /// </summary>
        private void FractionalSale(ProductMinBind productSelect)
        {
            WeakMessengerPlus.RegisterPlus<VMSendMessage<SaleItemBind>, string>(
                WeakReferenceMessenger.Default,
                this, _fractionalSaleToken, async (r, m) =>
                {
                    // The reply carries a list; only its first item is used.
                    var saleItem = m.Value?.FirstOrDefault();
                    if (saleItem != null)
                    {
                        // The clone comes from productSelect. It is cloned so
                        // the quantity and price typed in the modal don't change the grid row.
                        var newselectitem = ObjectCopier.CloneJson(productSelect);
                        newselectitem.Quantity = saleItem.Quantity;
                        newselectitem.SalePrice = saleItem.SalePrice;

                        SelectProduct(newselectitem);
                    }
                    // Runs whether or not an item came back. The short delay and SetViewType give
                    // the keyboard shortcuts and list focus back to this screen once the modal is
                    // gone.
                    await Task.Delay(200);
                    _keysService.SetViewType<ProductSearchViewModel>();
                    _focusService.SetListViewFocus("_lstProducts", 200, SelectedIndex);
                });

            // Prefilled from the product with quantity and discount at 0 and a fresh Id, so the
            // modal starts with nothing entered.
            var saleitemBind = new SaleItemBind()
            {
                ProductId = productSelect.Id,
                Quantity = 0,
                DiscountPercent = 0,
                IsPopulate = false,
                MaximumDiscount = productSelect.MaxDiscount,
                UserId = Guid.Empty,
                Id = Guid.NewGuid(),
                Code = productSelect.Code,
                Name = productSelect.Name,
                CostPrice = productSelect.CostPrice,
                SalePrice = productSelect.SalePrice,
                MoneyId = productSelect.MoneyId,
                TaxRate = productSelect.TaxRate
            };

            _modalNavigationService
                .HavingParameter(x=> x.SetPassObject(saleitemBind).SetMessageToken(_fractionalSaleToken))
                .NavigateModal<FractionalSalesView>();
        }

        /// <summary>
        /// Global shortcuts: Alt+Left goes back, F3 reloads, F5 loads the next page, F9 opens a
        /// fractional sale for the selected row, and Alt+Add focuses the search box.
        /// </summary>
        private void KeysService_PressKey(Keys keys)
        {
            switch (keys)
            {
                case Keys.Alt_LeftArrow:
                    GoBack();
                    break;

                case Keys.F3:
                    Reload();
                    break;

                case Keys.F5:
                    LoadMore();
                    break;

                case Keys.F9:
                    // Returning inside the switch simply ignores F9 when no row is selected.
                    if (SelectedItem is null)
                        return;

                    FractionalSale(SelectedItem);
                    break;

                case Keys.Alt_Add:
                    _focusService.SetTextboxFocus("searchTextbox");
                    break;
            }
        }

        /// <summary>
        /// Keys pressed while the product list has focus. Enter selects the row with quantity 1, F4
        /// opens the stock view and F8 opens the purchase history.
        /// </summary>
        private void ListviewkeyDown(KeyEventArgs e)
        {

            switch (e.Key)
            {
                case Key.Enter:
                    if (SelectedItem is null)
                        return;
                    SelectedItem.Quantity = 1;
                    SelectProduct(SelectedItem);
                    break;

                case Key.F4:
                    if (SelectedItem is null)
                        return;
                    StockModify(SelectedItem);
                    // Marking F4 and F8 as handled stops the list's own key processing for them;
                    // Enter is left unhandled.
                    e.Handled = true;
                    break;

                case Key.F8:
                    if (SelectedItem is null)
                        return;

                    PurchaseHistory(SelectedItem);
                    e.Handled = true;
                    break;
            }

            // With Alt held, WPF reports the key as Key.System and puts the real key in SystemKey,
            // so Alt combinations are read from there.
            bool isAltDown = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
            if (isAltDown)
            {
                switch (e.SystemKey)
                {
                    case Key.Left:
                        GoBack();
                        e.Handled = true;
                        break;

                    case Key.Enter:
                        // Alt+Enter is only swallowed and runs no action.
                        e.Handled = true;
                        break;

                    case Key.Add:
                        _focusService.SetTextboxFocus("searchTextbox");
                        e.Handled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the caller's parameters, applies the page title and makes this view model the
        /// active target for shortcuts before focusing the search box.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);

            if (parameter is NavigationParameter navigationParameter)
            {
                NavParameter = navigationParameter;

                // ObjectModel can be either a ProductRequestCondition, which replaces the
                // conditions, or a nested NavigationParameter, which becomes NavParameter. If it
                // is neither, the previous conditions stay in place.
                if (navigationParameter.ObjectModel is ProductRequestCondition productSearchValues)
                {
                    RequestCondition = productSearchValues;
                }
                if(navigationParameter.ObjectModel is NavigationParameter navigation)
                {
                    NavParameter = navigation;
                }

            }
            _keysService.SetViewType<ProductSearchViewModel>();
            FocusInitialize("searchTextbox");
        }

        /// <summary>
        /// Goes back to the view the caller named in NavParameter, with no parameter passed.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
