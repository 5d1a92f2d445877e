/*
 * Runs the customer payment screen. The user picks a customer account in a search view, loads that
 * account's open debts into a grid, spreads an amount over the rows, posts the payment to the API
 * and prints a receipt. Every server call goes through _apiService with a path built from _prefix,
 * _version and the string segment fields, is limited by a token that expires after
 * _findResourcesService's timeout, and is wrapped in IsBusy. CustomerDebtBind is the shared header
 * that the search result, the currency, the grid totals and the save all read or write. Other
 * screens are opened through the navigation services with CustomerPaymentView as the screen to
 * return to.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.AdvancedMethod;
using Freedom.Core.CoreImplement;
using Freedom.Core.Selector;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Builder;
using Freedom.SWForms.Inteface;
using Freedom.SWForms.ReportHelper;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Freedom.Utility.Models.InterfaceEntity;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    /// <summary>
    /// View model behind CustomerPaymentView. Its commands are bound by the view, and its
    /// collections feed the grid and the pickers.
    /// </summary>
    public class CustomerPaymentViewModel : BaseViewModel
    {
        /// <summary>
        /// Header of the payment being built. It must exist before CurrentMoneyBind is assigned,
        /// because that setter writes MoneyId and Exchange into it.
        /// </summary>
        private CustomerDebtBind _customerDebtBind;
        /// <summary>
        /// New GUID for each instance. It is given both to the messenger registration in
        /// CustomerSearch and to the views this model opens, so that replies sent with this token
        /// reach this instance's handler.
        /// </summary>
        private readonly string _customerToken;
        private readonly IValidator<ICustomerPayment> _customerpaymentValidator;
        private readonly ISWFCustomerPaymentPrintService _sWFCustomerPaymentPrintService;
        private readonly ISWFCustomerDebtPrintService _sWFCustomerDebtPrintService;
        private readonly ISWFSalePrintService _sWFSalePrintService;
        private readonly IPrintDialogService _printDialogService;
        /// <summary>
        /// Grid rows. Their Remove events and their ImputValue, InterestOnArrears and Balance
        /// changes trigger SumAll, which recomputes the header totals.
        /// </summary>
        private ObservableCollectionPlus<CustomerDebtDetailBind> _customerDebtDetailCollection;
        private ObservableCollection<OperationTypeBind> _operationTypeCollection;
        private ObservableCollection<EmployeeBind> _employeesCollection;
        /// <summary>
        /// Fixed URL segments placed after _prefix and _version. For example, CalculateBalance
        /// joins _customerdebt, _accountId and the account Id into customerdebt/accountid/{id}.
        /// </summary>
        private readonly string _customerPayments = "customerPayments";
        private readonly string _customerdebt = "customerdebt";
        private readonly string _accountId = "accountid";
        private readonly string _money = "money";

        private readonly string _presales = "presales";
        private readonly string _pending = "pending";
        private readonly string _sales = "sales";
        private readonly string _latepaymentInterest = "latepayment-interest";
        private readonly string _inactiveAccount = "include-inactive";
        private readonly string _mixpresale = "mixpresale";
        /// <summary>
        /// Currency in effect for this screen. It sets the money used for debt reports, for the
        /// customer search filter and for the sale setting dialog.
        /// </summary>
        private MoneyBind _currentMoneyBind;
        private readonly string _salesetting = "salesetting";
        private readonly string _rto = "rto";
        /// <summary>
        /// Raw text typed as the amount to spread. It is parsed only when SuggestedAmountCommand
        /// runs.
        /// </summary>
        private string _suggetAmount;
        /// <summary>
        /// Filter applied by CalculateBalance. Only "All", "Invoice" and "InternalControl" add
        /// rows; any other value leaves the grid empty after a recalculation.
        /// </summary>
        private string _selectType = "All";

        /// <summary>
        /// Builds an empty header that already has today's date and the default concept, then wires
        /// the commands and starts the background loads. The header is created before
        /// CurrentMoneyBind is set, because the money setter writes into it and would throw on a
        /// null header.
        /// </summary>
        public CustomerPaymentViewModel(IValidator<ICustomerPayment> customerpaymentValidator, ICustomerPaymentReport customerPaymentReport, ISWFCustomerPaymentPrintService sWFCustomerPaymentPrintService, ISWFCustomerDebtPrintService sWFCustomerDebtPrintService,
            ISWFSalePrintService sWFSalePrintService, IPrintDialogService printDialogService)
        {
            PageTitle = new PageTitle(Lang.CustomerPayment, MaterialDesignIcons.AccountCash);
            CustomerDebtBind = new CustomerDebtBind
            {
                PaymentDate = DateTime.Now.ToShortDateString(),
                Concept = Lang.CustomerPayment.ToUpper()
            };
            CustomerDebtDetailCollection = new ObservableCollectionPlus<CustomerDebtDetailBind>();
            // One token per screen instance, used by both the customer search and the receipt
            // view.
            _customerToken = Guid.NewGuid().ToString();
            this.CustomerSearchCommand = new RelayCommand(new Action(CustomerSearch));
            this.CalculateCommand = new RelayCommand(new Action(CalculateBalance));
            this.SuggestedAmountCommand = new RelayCommand(new Action(SuggestedAmounts));
            this.CancelCommand = new RelayCommand(new Action(Cancel));
            this.SaveCommand = new RelayCommand(new Action(Save));
            PreSaleViewCommand = new RelayCommand(new Action(ViewPreSale));
            VisualizeReceiptCommand = new RelayCommand(new Action(VisualizeReceipt));
            CustomerDebtsCommand = new RelayCommand(new Action(CustomerDebts));
            PrintInternalControlDualCommand = new RelayCommand<CustomerDebtDetailBind>(new Action<CustomerDebtDetailBind>(PrintInternalControlDual));
            _customerpaymentValidator = customerpaymentValidator;
            _sWFCustomerPaymentPrintService = sWFCustomerPaymentPrintService;
            _sWFCustomerDebtPrintService = sWFCustomerDebtPrintService;
            _sWFSalePrintService = sWFSalePrintService;
            _printDialogService = printDialogService;
            EmployeesCollection = new ObservableCollection<EmployeeBind>();
            OperationTypeCollection = new ObservableCollection<OperationTypeBind>();
            // These loads are async void and return at their first await. They run side by side,
            // so the constructor finishes before the operation types, employees, receipt number
            // and sale setting arrive, and each load sets IsBusy on its own.
            LoadOperationTypeCollection();
            LoadEmployessCollection();
            // Defaults the employee to the logged-in employee. SetDefaultEmployee applies the
            // value only after its one-second delay.
            SetDefaultEmployee(_variableService.EmployeeRTO.Id);
            GetLastReceiptNumber();
            (CustomerDebtDetailCollection as ObservableCollection<CustomerDebtDetailBind>).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(CustomerDebtDetailCollection_CollectionChanged);
            CustomerDebtDetailCollection.ItemChanged += CustomerDebtDetailCollection_ItemChanged;
            // Starts in the session's currency. The setter also copies this money's Id and
            // Exchange onto the header.
            CurrentMoneyBind = _mapper.Map<MoneyBind>(_variableService.MoneyRTO);
            SettingCommand = new RelayCommand(Setting);
            PrintDebtCommand = new RelayCommand<string>(new Action<string>(PrintDebt));
            LoadSaleSetting();
        }

        /// <summary>
        /// Fetches the sale setting for the session currency and stores it in _variableService,
        /// where PrintReceipt and PrintInternalControlDual read it. Any failure shows the same
        /// fixed error text.
        /// </summary>
        private async void LoadSaleSetting()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Throwing here sends a missing connection into the same catch, which shows the
                // generic load error.
                if (!_networkService.CheckIfInternet())
                {
                    throw new Exception(Lang.CheckInternetConnection);
                }
                IsBusy = true;
                // For example, with money Id 2 this becomes
                // {prefix}{version}/salesetting/money/2/rto.
                string path = $"{_prefix}{_version}/{_salesetting}/{_money}/{_variableService.MoneyRTO.Id}/{_rto}";
                SaleSettingRTO salesetting = await _apiService.GetEntityAsync<SaleSettingRTO>(path, _variableService.Token, cancelTokenSource.Token);
                IsBusy = false;

                // A null response is treated as a failure and ends in the catch below.
                SaleSettingRTO SaleSettingRTO = salesetting ?? throw new Exception(Lang.SaleSettingIsInvalid);
                _variableService.SetSaleSettingRto(salesetting);
            }
            catch (Exception)
            {
                IsBusy = false;
                _statusNotifyService.ShowError("Sale-Setting Error on Load");
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Opens the customer debts view, which returns to this screen.
        /// </summary>
        private void CustomerDebts()
        {
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(CustomerPaymentView))).Navigate<CustomerDebtsView>();
        }

        public CustomerDebtBind CustomerDebtBind
        {
            get { return _customerDebtBind; }
            set { SetProperty(ref _customerDebtBind, value, nameof(CustomerDebtBind)); }
        }

        public ObservableCollectionPlus<CustomerDebtDetailBind> CustomerDebtDetailCollection
        {
            get { return _customerDebtDetailCollection; }
            set { SetProperty(ref _customerDebtDetailCollection, value); }
        }

        public ObservableCollection<OperationTypeBind> OperationTypeCollection
        {
            get { return _operationTypeCollection; }
            set { SetProperty(ref _operationTypeCollection, value, nameof(OperationTypeCollection)); }
        }

        public ObservableCollection<EmployeeBind> EmployeesCollection
        {
            get { return _employeesCollection; }
            set { SetProperty(ref _employeesCollection, value); }
        }

        public string SelectType
        {
            get { return _selectType; }
            set { SetProperty(ref _selectType, value); }
        }

        /// <summary>
        /// Changing the currency also changes the header's MoneyId and Exchange. A null value would
        /// fail when its Id is read.
        /// </summary>
        public MoneyBind CurrentMoneyBind
        {
            get => _currentMoneyBind;
            set
            {
                SetProperty(ref _currentMoneyBind, value);
                CustomerDebtBind.MoneyId = _currentMoneyBind.Id;
                CustomerDebtBind.Exchange = _currentMoneyBind.Exchange;
            }
        }

        /// <summary>
        /// Text bound to the suggested-amount field. It is cleared after each customer selection.
        /// </summary>
        public string SuggestAmount
        {
            get { return _suggetAmount; }
            set { SetProperty(ref _suggetAmount, value); }
        }

        public ICommand CustomerSearchCommand { get; private set; }
        public ICommand CalculateCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SuggestedAmountCommand { get; private set; }
        public ICommand VisualizeReceiptCommand { get; private set; }
        public ICommand SettingCommand { get; private set; }
        public ICommand PrintDebtCommand { get; private set; }
        public ICommand PreSaleViewCommand { get; private set; }
        public ICommand CustomerDebtsCommand { get; private set; }

        /// <summary>
        /// Takes the clicked grid row as its parameter.
        /// </summary>
        public ICommand PrintInternalControlDualCommand { get; set; }

        /// <summary>
        /// Validates, confirms and posts the payment. On success it prints the receipt, clears the
        /// form and refreshes the receipt number.
        /// </summary>
        private async void Save()
        {
            // An empty grid leaves without any message.
            if (CustomerDebtDetailCollection.Count() == 0) return;

            if (CustomerDebtBind.TotalAmountImput == 0)
            {
                _statusNotifyService.ShowWarning(Lang.AmountIsInvalid);
                return;
            }
            // The header is converted into the DTO that gets validated and posted. The detail rows
            // are attached only after confirmation.
            CustomerPaymentDto customerPayment = ExpressionCustomerPayment.ToCustomerPaymentDto.Invoke(CustomerDebtBind);
            var valid = _customerpaymentValidator.Validate(customerPayment);
            if (!valid.IsValid)
            {
                var msg = valid.Errors.FirstOrDefault();
                _messageService.ShowError(msg!.ErrorMessage);
                return;
            }

            // Only rows with a positive input become payment details. For example, inputs of 50, 0
            // and 20 give two details.
            List<CustomerDebtDetailBind> bindDetails = CustomerDebtDetailCollection.Where(x => x.ImputValue > 0).ToList();
            var customerPaymentDetails = bindDetails.AsQueryable().Select(ExpressionCustomerPayment.ToCustomerPaymentDetailDto).ToList();
            foreach (var item in customerPaymentDetails)
            {
                var isValid = _customerpaymentValidator.Validate(customerPayment);
                if (!isValid.IsValid)
                {
                    var msg = valid.Errors.FirstOrDefault();
                    _messageService.ShowError("Customer payment details: " + msg!.ErrorMessage);
                    return;
                }
            }

            // Offline is checked only after validation, so validation messages appear even without
            // a connection.
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            var resp = _messageService.ShowConfirmation(Lang.ConfirmToFinish);

            if (resp == MessageBoxResult.OK)
            {
                try
                {
                    customerPayment.CustomerPaymentDetails = customerPaymentDetails;
                    IsBusy = true;
                    // Reuses the _cancelTokenSource field, which CalculateBalance, GetMoneyAsync
                    // and the print methods also replace.
                    _cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    string path = $"{_prefix}{_version}/{_customerPayments}";
                    bool response = await _apiService.PostAsync(path, customerPayment, _variableService.Token, _cancelTokenSource.Token);
                    IsBusy = false;

                    // A false response returns with no message and leaves the form as it was.
                    if (!response) return;
                    _statusNotifyService.ShowSuccess(Lang.Success);
                    // The printer comes from the print dialog service. An empty name makes
                    // PrintReceipt skip printing.
                    string printerName = _printDialogService.GetPrinterName();
                    // PrintReceipt is async void and is not awaited, so ClearAll runs while the
                    // receipt is still being fetched. The serial is passed in as a value, so
                    // resetting the header does not change which receipt is requested.
                    PrintReceipt(printerName, customerPayment.SerialId, _variableService.PosSetting.PosDocumentId);
                    ClearAll();
                    // Refreshes the displayed receipt number after the post.
                    GetLastReceiptNumber();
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
        }

        /// <summary>
        /// Clears every row's input, then fills balances in grid order until the typed amount runs
        /// out. For example, 150 over balances 100, 80 and 50 gives 100, 50 and 0.
        /// </summary>
        private void SuggestedAmounts()
        {
            decimal suggestAmount = SuggestAmount.ToDecimal();
            // Inputs are zeroed before the amount check, so a zero or negative amount leaves every
            // row at 0.
            CustomerDebtDetailCollection.ToList().ForEach(x => x.ImputValue = 0);
            if (suggestAmount <= 0) return;
            decimal amount = suggestAmount;
            foreach (var item in CustomerDebtDetailCollection)
            {
                if (amount <= 0) break;
                decimal value = item.Balance;
                item.ImputValue = amount > value ? value : amount;
                // The full balance is subtracted even when only part of it was applied. The amount
                // then goes to zero or below, and the next loop breaks (150 − 100 = 50, then 50 −
                // 80 = −30).
                amount -= value;
            }
        }

        /// <summary>
        /// Recomputes the header totals from the grid rows. An empty grid gives three zeros.
        /// </summary>
        private void SumAll()
        {
            if (CustomerDebtBind is not null)
            {
                CustomerDebtBind.TotalBalance = CustomerDebtDetailCollection.Select(x => x.Balance).Sum();
                CustomerDebtBind.TotalInterest = CustomerDebtDetailCollection.Select(x => x.InterestOnArrears).Sum();
                CustomerDebtBind.TotalAmountImput = CustomerDebtDetailCollection.Select(x => x.ImputValue).Sum();
            }
        }

        /// <summary>
        /// Reads this point of sale's document and shows its last receipt number as a formatted
        /// string.
        /// </summary>
        private async void GetLastReceiptNumber()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                string path = $"{_prefix}{_version}/PosDocuments/{_variableService.PosSetting.PosDocumentId}";
                IsBusy = true;

                PosDocumentRTO Entity = await _apiService.GetEntityAsync<PosDocumentRTO>(path, _variableService.Token, cancelTokenSource.Token);

                // The custom format pads with zeros and adds dashes. For example, 1234 becomes
                // 000-000-0001234. A null entity ends in the catch, which shows the exception
                // message.
                CustomerDebtBind.LastReceiptGenerate = Entity.ReceiptLastCreated.ToString("000-000-0000000");
                IsBusy = false;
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
        /// Registers a reply handler under _customerToken and then opens the account search
        /// filtered to the current currency. The selected account arrives later through the
        /// messenger.
        /// </summary>
        private void CustomerSearch()
        {
            WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, async (r, m) =>
            {
                // Only the first account of the reply is used. An empty reply changes nothing.
                CustomerAccountBind? model = m.Value.FirstOrDefault();
                if (model != null)
                {
                    // The header first gets the current money's Id and Exchange. GetMoneyAsync
                    // then replaces them through the CurrentMoneyBind setter with the account's
                    // own currency.
                    SetCustomerDebtBind(model);
                    await GetMoneyAsync(model.MoneyId);
                    // Clearing does not run SumAll through the CollectionChanged handler, so the
                    // totals are recomputed explicitly a few steps below.
                    CustomerDebtDetailCollection.Clear();
                    CustomerDebtBind.PaymentDate = DateTime.Now.ToShortDateString();
                    CustomerDebtBind.Concept = Lang.CustomerPayment.ToUpper();
                    SumAll();
                    IsCheckedAll = false;
                    SuggestAmount = "";
                }
            });

            // Passed to the search view so that it lists only accounts in the current currency.
            var condition = new CustomerRequestCondition
            {
                GoBackOnSelect = true,
                IsRequest = false,
                MoneyId = CurrentMoneyBind.Id,
            };

            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(CustomerPaymentView)).SetMessageToken(_customerToken).SetCondition(condition)).Navigate<CustomerAccountSearchView>();
        }

        /// <summary>
        /// Copies the chosen account onto the header and adds session values: box, user and a new
        /// SerialId. Save later uses that SerialId to fetch the printed receipt.
        /// </summary>
        private void SetCustomerDebtBind(CustomerAccountBind model)
        {
            CustomerDebtBind.Id = model.Id;
            CustomerDebtBind.TenantId = model.TenantId;
            CustomerDebtBind.AccountNum = model.AccountNum;
            CustomerDebtBind.Name = model.Name;

            CustomerDebtBind.CustomerId = model.CustomerId;
            CustomerDebtBind.CustomerFullName = model.CustomerFullName;
            CustomerDebtBind.Ruc = model.Ruc;

            CustomerDebtBind.BoxId = _variableService.BoxRTO.Id;
            // A fresh serial for each selected customer. It links the posted payment to the
            // receipt request made after saving.
            CustomerDebtBind.SerialId = Guid.NewGuid();
            CustomerDebtBind.MoneyName = model.MoneyName;

            CustomerDebtBind.ShopId = model.ShopId;
            CustomerDebtBind.ShopName = model.ShopName;

            CustomerDebtBind.EmployeeId = model.EmployeeId;
            CustomerDebtBind.EmployeeName = model.EmployeeName;

            CustomerDebtBind.CreditLimit = model.CreditLimit;
            CustomerDebtBind.CustomerPhone = model.CustomerPhone;
            CustomerDebtBind.CustomerCity = model.CustomerCity;

            CustomerDebtBind.UserId = _variableService.UserRTO.Id;
            // Temporary values. They are overwritten when GetMoneyAsync sets CurrentMoneyBind.
            CustomerDebtBind.Exchange = CurrentMoneyBind.Exchange;
            CustomerDebtBind.MoneyId = CurrentMoneyBind.Id;
        }

        private void ViewPreSale()
        {
            _navigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(CustomerPaymentView)))
                .Navigate<VisualizePreSaleView>();
        }

        /// <summary>
        /// The receipt viewer gets the same message token as the customer search.
        /// </summary>
        private void VisualizeReceipt()
        {
            _navigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(CustomerPaymentView))
                .SetMessageToken(_customerToken))
                .Navigate<VisualizeCustomerPaymentView>();
        }

        /// <summary>
        /// Loads the open debt rows of the account in CustomerDebtBind.Id, filters them by
        /// SelectType, replaces the grid and recalculates the totals.
        /// </summary>
        private async void CalculateBalance()
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                string path = $"{_prefix}{_version}/{_customerdebt}/{_accountId}/{CustomerDebtBind.Id}";
                IEnumerable<CustomerDebtDetailRTO> customerDebtDetailRTOs = await _apiService.GetListAsync<CustomerDebtDetailRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                List<CustomerDebtDetailBind> collection = _mapper.Map<List<CustomerDebtDetailBind>>(customerDebtDetailRTOs);
                // A debt-free account only shows a notice. The grid is still cleared and the
                // totals become zero.
                if (collection.Count < 1)
                {
                    _statusNotifyService.ShowSuccess(Lang.CustomerAccountDebtFree);
                }
                CustomerDebtDetailCollection.Clear();
                switch (SelectType)
                {
                    case "Invoice":
                        // HasValue also accepts an invoice of 0, so such a row also passes the
                        // InternalControl filter below.
                        CustomerDebtDetailCollection.AddRange(collection.Where(x => x.Invoice.HasValue).ToList());
                        break;

                    case "InternalControl":
                        CustomerDebtDetailCollection.AddRange(collection.Where(x => x.Invoice == null || x.Invoice == 0).ToList());
                        break;

                    case "All":
                        CustomerDebtDetailCollection.AddRange(collection);
                        break;
                }
                // The rows were added with AddRange, which the CollectionChanged handler does not
                // act on, so the totals are summed here.
                SumAll();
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

        /// <summary>
        /// Fills the employee picker with the first 500 employees, starting at offset 0.
        /// </summary>
        private async void LoadEmployessCollection()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                string path = $"{_prefix}{_version}/Employees/offset/0/limit/500";

                IsBusy = true;
                var response = await _apiService.GetListAsync<EmployeeRTO>(path, _variableService.Token, cancelTokenSource.Token);
                List<EmployeeBind> collection = _mapper.Map<List<EmployeeBind>>(response);
                EmployeesCollection.Clear();
                EmployeesCollection.AddRange(collection);
                IsBusy = false;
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
        /// Fills the operation type picker with types of the credit-note subclass, up to the
        /// session's item limit.
        /// </summary>
        private async void LoadOperationTypeCollection()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                string path = $"{_prefix}{_version}/OperationTypes/offset/0/limit/{_variableService.LimitItem}/subclass/{(int)OperationType.CreditNote}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
                List<OperationTypeBind> collection = _mapper.Map<List<OperationTypeBind>>(response);
                OperationTypeCollection.Clear();
                OperationTypeCollection.AddRange(collection);
                IsBusy = false;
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
        /// Returns at the delay, so the constructor is not blocked. The employee is set one second
        /// later and overwrites any EmployeeId written in between.
        /// </summary>
        private async void SetDefaultEmployee(int employeId)
        {
            await Task.Delay(1000);
            CustomerDebtBind.EmployeeId = employeId;
        }

        /// <summary>
        /// Awaited by the customer search handler. It sets the account's currency, which updates
        /// the header's MoneyId and Exchange, and sets the global decimal places.
        /// </summary>
        private async Task GetMoneyAsync(int moneyId)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                string path = $"{_prefix}{_version}/{_money}/{moneyId}";
                IsBusy = true;
                MoneyDto response = await _apiService.GetEntityAsync<MoneyDto>(path, _variableService.Token, _cancelTokenSource.Token);
                CurrentMoneyBind = _mapper.Map<MoneyBind>(response);
                // A static setting, so it changes the decimal places shared through
                // VariableService, not just this screen.
                VariableService.DecimalPlace = CurrentMoneyBind.DecimalPlaces;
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

        /// <summary>
        /// Fetches the sale behind a grid row, builds the dual internal-control print document and
        /// opens it in ReportDocumentView for preview.
        /// </summary>
        private async void PrintInternalControlDual(CustomerDebtDetailBind customerDebt)
        {
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                int id = _variableService.PosSetting.PosDocumentId;
                // The row's Id is used as the sale Id in the request path.
                string path = $"{_prefix}{_version}/{_sales}/{customerDebt.Id}";

                SaleRPT saleRPT = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (saleRPT != null)
                {
                    // Uses the default installed printer, not the one picked in the print dialog
                    // as Save does.
                    string printerName = _printDialogService.GetDefaultInstalledPrinterName();
                    PrintDocument printDocument = _sWFSalePrintService.InternalControlDual(printerName, new List<SaleRPT> { saleRPT }, _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);

                    _navigationService.HavingParameter(x => x.SetMaxItemSelect(1)
                     .SetPassObject(printDocument, NavParameter)
                     .SetViewGoBack(typeof(CustomerPaymentView))).Navigate<ReportDocumentView>();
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
        /// After confirmation, clears the form and reloads the receipt number. Declining changes
        /// nothing.
        /// </summary>
        private void Cancel()
        {
            var resp = _messageService.ShowConfirmation(Lang.IntendsToCancel);
            if (resp == MessageBoxResult.OK)
            {
                ClearAll();
                GetLastReceiptNumber();
            }
        }

        /// <summary>
        /// Resets the header and the grid, then puts back today's date and the default concept,
        /// because ResetEntity clears them too.
        /// </summary>
        private void ClearAll()
        {
            CustomerDebtBind.ResetEntity();
            CustomerDebtDetailCollection.Clear();
            CustomerDebtBind.PaymentDate = DateTime.Now.ToShortDateString();
            CustomerDebtBind.Concept = Lang.CustomerPayment.ToUpper();
        }

        /// <summary>
        /// Fetches the receipt rows for this point-of-sale document and serial, then sends the dual
        /// receipt straight to the named printer. Errors are shown in a message box, not as a
        /// status notice.
        /// </summary>
        private async void PrintReceipt(string printerName, Guid serial, int posDocumentId)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                // An empty printer name skips printing without a message. The token source is then
                // still null, which the null-conditional dispose in the finally allows for.
                if (string.IsNullOrEmpty(printerName)) return;
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                string path = $"{_prefix}{_version}/CustomerPayments/receipt/posDocumentId/{posDocumentId}/serial/{serial}";
                IsBusy = true;
                IEnumerable<CustomerPaymentRpt> customerPayments = await _apiService.GetListAsync<CustomerPaymentRpt>(path, _variableService.Token, cancelTokenSource.Token);
                IsBusy = false;

                PrintDocument printDocument = _sWFCustomerPaymentPrintService.PrintReceiptDual(customerPayments.ToList(), _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                // The generated document is pointed at the chosen printer before printing.
                printDocument.PrinterSettings.PrinterName = printerName;
                printDocument.Print();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _messageService.ShowError("PrintReceipt: " + ex.Message);
            }
            finally
            {
                cancelTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Prints the pending debts of the selected customer for the option sent by the command.
        /// The options are "Sales", "PreSales" or "SalesAndPresales"; any other option does
        /// nothing.
        /// </summary>
        private async void PrintDebt(string option)
        {
            try
            {
                // No customer has been chosen yet, so no report is requested.
                if (CustomerDebtBind.CustomerId < 1)
                {
                    _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                    return;
                }
                // The API takes a list of customer Ids, so a single-item list is sent.
                var customerIds = new List<int>(1) { CustomerDebtBind.CustomerId };
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                string urlpath = "";
                switch (option)
                {
                    case "Sales":
                        // For example, with money Id 3:
                        // {prefix}{version}/customerdebt/pending/sales/money/3/include-inactive/true/latepayment-interest/true.
                        urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_sales}/{_money}/{CurrentMoneyBind.Id}/{_inactiveAccount}/true/{_latepaymentInterest}/true";
                        await PrintSaleDebt(urlpath, customerIds, _cancelTokenSource);
                        break;

                    case "PreSales":
                        urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_presales}/{_money}/{CurrentMoneyBind.Id}/{_inactiveAccount}/true/{_latepaymentInterest}/true";
                        await PrintPreSaleDebt(urlpath, customerIds, _cancelTokenSource);
                        break;

                    case "SalesAndPresales":
                        urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_sales}/{_mixpresale}/{_money}/{CurrentMoneyBind.Id}/{_inactiveAccount}/true/{_latepaymentInterest}/true";
                        await PrintSaleAndPreSaleDebt(urlpath, customerIds, _cancelTokenSource);
                        break;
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
        /// Posts the customer Ids to get the combined sale and pre-sale debts, builds the report
        /// and opens ReportDocumentView. Errors are re-thrown with only their message, so
        /// PrintDebt's catch can show them.
        /// </summary>
        private async Task PrintSaleAndPreSaleDebt(string urlpath, List<int> customerIds, CancellationTokenSource tokenSource)
        {
            try
            {
                IsBusy = true;
                List<CustomerDebt> collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, tokenSource.Token);
                IsBusy = false;
                // With no rows, a notice is shown and no report screen opens.
                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowSuccess(Lang.NoRecordsToPrint);
                    return;
                }
                ReportParam<CustomerDebt> parameters = new ReportParamBuilder<CustomerDebt>()
                        .AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddCollection(collection).SetIsDateRange(false).Build();

                // The generator stores its output in the service's PrintDocument property, which
                // is read next. That is why generating must come before navigating.
                _sWFCustomerDebtPrintService.GenerateCustomerSaleWithPreSale(parameters);
                _navigationService.HavingParameter(x => x.SetMaxItemSelect(1)
                    .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                    .SetViewGoBack(typeof(CustomerPaymentView))).Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as PrintSaleAndPreSaleDebt, but it generates the pre-sale debt report.
        /// </summary>
        private async Task PrintPreSaleDebt(string urlpath, List<int> customerIds, CancellationTokenSource tokenSource)
        {
            try
            {
                IsBusy = true;
                List<CustomerDebt> collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, tokenSource.Token);
                IsBusy = false;
                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowSuccess(Lang.NoRecordsToPrint);
                    return;
                }
                ReportParam<CustomerDebt> parameters = new ReportParamBuilder<CustomerDebt>()
                        .AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddCollection(collection).SetIsDateRange(false).Build();

                _sWFCustomerDebtPrintService.GenerateCustomerPreSaleDebts(parameters);
                _navigationService.HavingParameter(x => x.SetMaxItemSelect(1)
                    .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                    .SetViewGoBack(typeof(CustomerPaymentView))).Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as PrintSaleAndPreSaleDebt, but it generates the sales debt report.
        /// </summary>
        private async Task PrintSaleDebt(string urlpath, List<int> customerIds, CancellationTokenSource tokenSource)
        {
            try
            {
                IsBusy = true;
                List<CustomerDebt> collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowSuccess(Lang.NoRecordsToPrint);
                    return;
                }

                ReportParam<CustomerDebt> customerdebts = new ReportParamBuilder<CustomerDebt>()
                        .AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddCollection(collection).SetIsDateRange(false).Build();

                _sWFCustomerDebtPrintService.GenerateCustomerDebts(customerdebts);
                _navigationService.HavingParameter(x => x.SetMaxItemSelect(1)
                    .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                    .SetViewGoBack(typeof(CustomerPaymentView))).Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Opens the sale setting dialog for the current currency. The dialog is refused while the
        /// grid has rows, so the currency cannot change under rows already loaded.
        /// </summary>
        private void Setting()
        {
            if (CustomerDebtDetailCollection.Count() > 0)
            {
                _statusNotifyService.ShowWarning(Lang.GridContainsRecords);
                return;
            }
            // The dialog returns its result through callback.
            _modalNavigationService.HavingParameter(x => x.SetCondition(CurrentMoneyBind.Id).SetCallBack(callback))
                .NavigateModal<SaleSettingView>();
        }

        /// <summary>
        /// Accepts only a MoneyBind result. It applies that result as the current currency, which
        /// updates the header's money values, and sets the shared decimal places.
        /// </summary>
        private void callback(object obj)
        {
            if (obj != null)
            {
                if (obj is MoneyBind money)
                {
                    CurrentMoneyBind = money;
                    VariableService.DecimalPlace = CurrentMoneyBind.DecimalPlaces;
                }
            }
        }

        /// <summary>
        /// Besides the base handling, marks or unmarks every grid row for payment.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            CustomerDebtDetailCollection.ToList().ForEach(x => x.IsChosePayment = value);
        }

        /// <summary>
        /// Recomputes the totals whenever a row's input, interest or balance changes, including
        /// each input set by SuggestedAmounts.
        /// </summary>
        private void CustomerDebtDetailCollection_ItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CustomerDebtDetailBind.ImputValue) || e.PropertyName == nameof(CustomerDebtDetailBind.InterestOnArrears) || e.PropertyName == nameof(CustomerDebtDetailBind.Balance))
            {
                SumAll();
            }
        }

        /// <summary>
        /// Only removals trigger SumAll. Adds and clears are followed by explicit SumAll calls in
        /// CalculateBalance and CustomerSearch.
        /// </summary>
        private void CustomerDebtDetailCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    SumAll();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Puts this screen's title back in the top bar on every navigation to it, including
        /// returns from other views.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }
    }
}
