using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FluentValidation;
using Freedom.Core.AdvancedMethod;
using Freedom.Core.CoreImplement;
using Freedom.Frontend;
using Freedom.Frontend.BindableModelValidation;
using Freedom.Frontend.Models.Bindable;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Enums;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Freedom.Utility.Models.InterfaceEntity;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class CustomerLoansViewModel : BaseViewModel
{
    private CustomerAccountBind? _customerAccountBind;
    private MoneyBind? _currentMoneyBind;
    private readonly IPrintDialogService? _printDialogService;
    private readonly ISWFSalePrintService? _sWFSalePrintService;
    private readonly IValidator<ISale>? _saleValidator;
    private readonly IValidator<ISaleLoan>? _saleLoanValidator;
    private readonly IValidator<ISaleFees>? _installmentvalidator;
    private CustomerLoanBind? _customerLoanBind;
    private ObservableCollection<EmployeeBind>? _employeesCollection;
    private ObservableCollection<EnumItemBind>? _interestTypeCollection;
    private ObservableCollection<EnumItemBind>? _typesOfTermCollection;
    private ObservableCollection<OperationTypeBind>? _operationTypeCollection;
    private ObservableCollectionPlus<PaymentScheduleBind>? _paymentScheduleCollection;
    /// <summary>
    /// Route segments combined with _prefix and _version to build API paths, for example the money
    /// segment gives {prefix}{version}/money/{moneyId} in GetMoneyAsync.
    /// </summary>
    private readonly string _money = "money";
    private readonly string _operationtypes = "operationtypes";
    private readonly string _subclass = "subclass";
    private readonly string _employees = "employees";
    /// <summary>
    /// A fresh GUID for each view model instance, used as the messenger token for the customer
    /// search, so the reply handler is keyed to this instance; _personToken plays the same role for
    /// the person search.
    /// </summary>
    private readonly string _customerToken = Guid.NewGuid().ToString();
    private readonly string _personToken = Guid.NewGuid().ToString();
    private readonly string _salesetting = "salesetting";
    private readonly string _rto = "rto";
    private readonly string _saleloan = "saleloan";
    private readonly string _serial = "serial";

    /// <summary>
    /// The collections are created before the Load methods run because those methods add to them
    /// through null-forgiving access. LoadEmployessCollection, LoadOperationTypeCollection and
    /// InitilizeElements are async void, so the constructor returns before their requests finish.
    /// </summary>
    public CustomerLoansViewModel(IPrintDialogService printDialogService, ISWFSalePrintService sWFSalePrintService, IValidator<ISale> saleValidator, IValidator<ISaleLoan> saleLoanValidator, IValidator<ISaleFees> installmentvalidator)
    {
        PageTitle = new PageTitle(Lang.GrantLoansToCustomers, Frontend.FontIcons.MaterialDesignIcons.CalendarAccount);
        _printDialogService = printDialogService;
        _sWFSalePrintService = sWFSalePrintService;
        _saleValidator = saleValidator;
        _saleLoanValidator = saleLoanValidator;
        _installmentvalidator = installmentvalidator;
        CustomerAccountBind = new CustomerAccountBind();
        CustomerSearchCommand = new RelayCommand(CustomerSearch);
        SearchPersonCommand = new RelayCommand(SearchPerson);
        CalculateCommand = new RelayCommand(Calculate);
        VisualizeLoansCommand = new RelayCommand(VisualizeLoans);
        // Must come after CustomerAccountBind is created, because the CurrentMoneyBind setter
        // writes CustomerAccountBind.MoneyId.
        CurrentMoneyBind = _mapper.Map<MoneyBind>(_variableService.MoneyRTO);
        CustomerLoanBind = new CustomerLoanBind();
        SaveCommand = new RelayCommand(Save);
        CancelCommand = new RelayCommand(CancelCurrent);
        InterestTypeCollection = new ObservableCollection<EnumItemBind>();
        TypesOfTermCollection = new ObservableCollection<EnumItemBind>();
        OperationTypeCollection = new ObservableCollection<OperationTypeBind>();
        EmployeesCollection = new ObservableCollection<EmployeeBind>();
        PaymentScheduleCollection = new ObservableCollectionPlus<PaymentScheduleBind>();
        LoadInterestType();
        LoadTypesOfTerm();
        LoadOperationTypeCollection();
        LoadEmployessCollection();
        InitilizeElements();
        // From here on, adding or removing schedule rows recomputes the totals in CustomerLoanBind
        // through SumInstallments.
        PaymentScheduleCollection.CollectionChanged += PaymentScheduleCollection_CollectionChanged;
        PaymentScheduleCollection.ItemChanged += PaymentScheduleCollection_ItemChanged;
    }

    /// <summary>
    /// Fetches the sale setting only if none is cached, then writes the form defaults. InterestType
    /// 2 is the compound entry of LoadInterestType and TermType 5 is the monthly entry of
    /// LoadTypesOfTerm. GetSaleSettingAsync catches its own errors, so these defaults are applied
    /// even when that load fails. Save and CancelCurrent call this again after ResetEntity to
    /// restore the defaults.
    /// </summary>
    private async void InitilizeElements()
    {
        await GetSaleSettingAsync();
        CustomerLoanBind.InterestRate = _variableService.MoneyRTO.InterestRate;
        CustomerLoanBind.EmployeeId = _variableService.EmployeeRTO.Id;
        CustomerLoanBind.InterestType = 2;
        CustomerLoanBind.TermType = 5;
        // With no sale setting, PersonId keeps whatever value it had, which is the reset value
        // after ClearElements.
        if (_variableService.SaleSettingRTO != null)
            CustomerLoanBind.PersonId = _variableService.SaleSettingRTO.PersonId;
        CustomerLoanBind.StartDate = DateTime.Now;
        CustomerLoanBind.TransactionDate = DateTime.Now;
    }

    #region Commands.....

    public ICommand CustomerSearchCommand { get; private set; }
    public ICommand CalculateCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public ICommand SearchPersonCommand { get; private set; }
    public ICommand VisualizeLoansCommand { get; private set; }

    #endregion Commands.....

    #region Binding Properties........

    public CustomerAccountBind? CustomerAccountBind { get => _customerAccountBind; set => SetProperty(ref _customerAccountBind, value); }

    /// <summary>
    /// The setter keeps CustomerAccountBind.MoneyId equal to the selected currency's Id. It needs a
    /// non-null value and an existing CustomerAccountBind.
    /// </summary>
    public MoneyBind? CurrentMoneyBind
    {
        get => _currentMoneyBind;
        set
        {
            SetProperty(ref _currentMoneyBind, value);
            CustomerAccountBind!.MoneyId = _currentMoneyBind!.Id;
        }
    }

    public CustomerLoanBind? CustomerLoanBind { get => _customerLoanBind; set => SetProperty(ref _customerLoanBind, value); }

    public ObservableCollection<EnumItemBind>? InterestTypeCollection { get => _interestTypeCollection; set => SetProperty(ref _interestTypeCollection, value); }

    public ObservableCollection<EnumItemBind>? TypesOfTermCollection { get => _typesOfTermCollection; set => SetProperty(ref _typesOfTermCollection, value); }

    public ObservableCollection<EmployeeBind>? EmployeesCollection { get => _employeesCollection; set => SetProperty(ref _employeesCollection, value); }

    public ObservableCollection<OperationTypeBind>? OperationTypeCollection { get => _operationTypeCollection; set => SetProperty(ref _operationTypeCollection, value); }

    public ObservableCollectionPlus<PaymentScheduleBind>? PaymentScheduleCollection { get => _paymentScheduleCollection; set => SetProperty(ref _paymentScheduleCollection, value); }

    /// <summary>
    /// Opens the loan listing view with this view registered as the go-back target.
    /// </summary>
    private void VisualizeLoans()
    {
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(CustomerLoansView)))
            .Navigate<VisualizeSaleLoanView>();
    }

    #endregion Binding Properties........

    #region Search Person..

    /// <summary>
    /// The handler is registered before navigating, so the selection sent back under _customerToken
    /// reaches it. Only the first selected account is used, and an empty selection changes nothing.
    /// Order matters: SetCustomerBind copies the account, GetMoneyAsync loads the account's
    /// currency (its setter then updates CustomerAccountBind.MoneyId), and SetCustomerLoan copies
    /// money Id, name and exchange from that freshly loaded currency.
    /// </summary>
    private void CustomerSearch()
    {
        WeakMessengerPlus
            .RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, async (r, m) =>
            {
                var model = m.Value.FirstOrDefault();
                if (model != null)
                {
                    SetCustomerBind(model);
                    await GetMoneyAsync(model!.MoneyId);
                    SetCustomerLoan();
                }
            });

        // Limits the search to accounts in the current currency, and has the search view return as
        // soon as a row is chosen.
        var condition = new CustomerRequestCondition
        {
            GoBackOnSelect = true,
            IsRequest = false,
            MoneyId = CurrentMoneyBind!.Id
        };

        _navigationService
            .HavingParameter(x => x
                .SetViewGoBack(typeof(CustomerLoansView))
                .SetMessageToken(_customerToken)
                .SetCondition(condition))
            .Navigate<CustomerAccountSearchView>();
    }

    /// <summary>
    /// Same register-then-navigate pattern as CustomerSearch, keyed by _personToken. Only the first
    /// selected person sets PersonId and PersonName, and an empty selection leaves them unchanged.
    /// </summary>
    private void SearchPerson()
    {
        WeakMessengerPlus
            .RegisterPlus<VMSendMessage<PersonBind>, string>(WeakReferenceMessenger.Default, this, _personToken, (r, m) =>
            {
                var person = m.Value.FirstOrDefault();
                if (person != null)
                {
                    CustomerLoanBind!.PersonId = person.Id;
                    CustomerLoanBind.PersonName = person.FullName;
                }
            });

        _navigationService
            .HavingParameter(x => x
                .SetViewGoBack(typeof(CustomerLoansView))
                .SetMessageToken(_personToken)
                .SetCondition(true))
            .Navigate<PersonSearchView>();
    }

    /// <summary>
    /// Updates the existing CustomerAccountBind field by field instead of replacing it. MoneyId is
    /// taken from CurrentMoneyBind, not from the selected model, until GetMoneyAsync replaces the
    /// currency.
    /// </summary>
    private void SetCustomerBind(CustomerAccountBind model)
    {
        CustomerAccountBind!.Id = model.Id;
        CustomerAccountBind.TenantId = model.TenantId;
        CustomerAccountBind.AccountNum = model.AccountNum;
        CustomerAccountBind.Name = model.Name;
        CustomerAccountBind.CustomerId = model.CustomerId;
        CustomerAccountBind.CustomerFullName = model.CustomerFullName;
        CustomerAccountBind.Ruc = model.Ruc;
        CustomerAccountBind.MoneyName = model.MoneyName;
        CustomerAccountBind.ShopId = model.ShopId;
        CustomerAccountBind.ShopName = model.ShopName;
        CustomerAccountBind.EmployeeId = model.EmployeeId;
        CustomerAccountBind.EmployeeName = model.EmployeeName;
        CustomerAccountBind.CreditLimit = model.CreditLimit;
        CustomerAccountBind.CustomerPhone = model.CustomerPhone;
        CustomerAccountBind.CustomerCity = model.CustomerCity;
        CustomerAccountBind.MoneyId = CurrentMoneyBind!.Id;
    }

    /// <summary>
    /// Links the loan to the selected account and to the session's user, box, shop and tenant.
    /// Currency data comes from CurrentMoneyBind, so this must run after GetMoneyAsync has loaded
    /// the account's currency.
    /// </summary>
    private void SetCustomerLoan()
    {
        CustomerLoanBind!.CustomerId = CustomerAccountBind!.CustomerId;
        CustomerLoanBind.CustomerAccountId = CustomerAccountBind!.Id;
        CustomerLoanBind.UserId = _variableService.UserRTO.Id;
        CustomerLoanBind.BoxId = _variableService.BoxRTO.Id;
        CustomerLoanBind.ShopId = _variableService.ShopRTO.Id;
        CustomerLoanBind.TenantId = _variableService.UserRTO.TenantId;
        CustomerLoanBind.MoneyId = CurrentMoneyBind!.Id;
        CustomerLoanBind.MoneyName = CurrentMoneyBind!.Name;
        CustomerLoanBind.Exchange = CurrentMoneyBind!.Exchange;
    }

    #endregion Search Person..

    #region RequestService Calls.........

    /// <summary>
    /// On success it replaces CurrentMoneyBind, which also updates CustomerAccountBind.MoneyId, and
    /// takes the decimal places from that currency. On failure the previous currency stays and the
    /// error text is shown.
    /// </summary>
    private async Task GetMoneyAsync(int moneyId)
    {
        // The request replaces the shared _cancelTokenSource and disposes it in finally. The call
        // is limited by the configured timeout.
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            string path = $"{_prefix}{_version}/{_money}/{moneyId}";
            IsBusy = true;
            var response = await _apiService.GetEntityAsync<MoneyDto>(path, _variableService.Token, _cancelTokenSource.Token);
            CurrentMoneyBind = _mapper.Map<MoneyBind>(response);
            VariableService.DecimalPlace = CurrentMoneyBind.DecimalPlaces;
            IsBusy = false;
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// These ids are the values held in CustomerLoanBind.TermType. CalculateTotalInterest passes
    /// that value to LoanHelper, and CreatePaymentScheduleCollection casts it to TimeIntervalEnum,
    /// so changing an id changes the interval used for the schedule.
    /// </summary>
    private void LoadTypesOfTerm()
    {
        TypesOfTermCollection!.Add(new(1, Lang.EveryDay.ToUpper()));
        TypesOfTermCollection.Add(new(2, Lang.EveryWeek.ToUpper()));
        TypesOfTermCollection.Add(new(3, Lang.EveryTwoWeeks.ToUpper()));
        TypesOfTermCollection.Add(new(4, Lang.EveryHalfMonth.ToUpper()));
        TypesOfTermCollection.Add(new(5, Lang.EveryMonth.ToUpper()));
        TypesOfTermCollection.Add(new(6, Lang.EveryEndOfTheMonth.ToUpper()));
        TypesOfTermCollection.Add(new(7, Lang.EveryMonthAndHalf.ToUpper()));
        TypesOfTermCollection.Add(new(8, Lang.EveryTwoMonths.ToUpper()));
        TypesOfTermCollection.Add(new(9, Lang.EveryQuarter.ToUpper()));
        TypesOfTermCollection.Add(new(10, Lang.EverySemester.ToUpper()));
        TypesOfTermCollection.Add(new(11, Lang.EveryYear.ToUpper()));
    }

    /// <summary>
    /// These ids are cast to TypeOfInterestEnum in CalculateTotalInterest. A value matching neither
    /// InteresSimple nor InteresCompuesto throws ArgumentOutOfRangeException there.
    /// </summary>
    private void LoadInterestType()
    {
        InterestTypeCollection!.Add(new(1, Lang.SimpleInterest.ToUpper()));
        InterestTypeCollection.Add(new(2, Lang.CompoundInterest.ToUpper()));
    }

    /// <summary>
    /// Requests up to 1000 employees from offset 0 and replaces the list contents only after the
    /// request succeeds. It uses a local token source, so it does not touch the shared
    /// _cancelTokenSource.
    /// </summary>
    private async void LoadEmployessCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            string path = $"{_prefix}{_version}/{_employees}{_offset}/0{_limit}/{1000}";
            IsBusy = true;
            var response = await _apiService.GetListAsync<EmployeeRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<EmployeeBind>>(response);
            EmployeesCollection!.Clear();
            EmployeesCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    private async void LoadOperationTypeCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            // Asks for up to 100 operation types, filtered by the subclass segment with the value
            // 23.
            string path = $"{_prefix}{_version}/{_operationtypes}{_offset}/0{_limit}/{100}/{_subclass}/{23}";
            IsBusy = true;
            var response = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<OperationTypeBind>>(response);
            OperationTypeCollection!.Clear();
            OperationTypeCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    #endregion RequestService Calls.........

    #region Calculate Loans......

    /// <summary>
    /// The old schedule is cleared first, so it is gone even when validation then fails; only the
    /// first validation error is shown. The total interest is computed once for the whole loan and
    /// spread evenly over the installments.
    /// </summary>
    private void Calculate()
    {
        PaymentScheduleCollection!.Clear();

        var validator = new CustomerLoanValidator();
        var validationResult = validator.Validate(CustomerLoanBind!);
        if (!validationResult.IsValid)
        {
            _statusNotifyService.ShowError(validationResult.Errors[0].ErrorMessage);
            return;
        }

        decimal totalInterest = CalculateTotalInterest(CustomerLoanBind!);
        var paymentSchedules = CreatePaymentScheduleCollection(CustomerLoanBind!, totalInterest);
        PaymentScheduleCollection.AddRange(paymentSchedules);
    }

    /// <summary>
    /// Checks the sale, then the loan, then each installment in order, and returns the first error
    /// message found. An empty string means every check passed, and an empty SaleFeesDtos sequence
    /// skips the installment checks.
    /// </summary>
    private string ValidateSaleLoan(SaleDto saleDto)
    {
        var saleValidationResult = _saleValidator!.Validate(saleDto);

        if (!saleValidationResult.IsValid)
        {
            var firstError = saleValidationResult.Errors.FirstOrDefault();
            return firstError!.ErrorMessage;
        }

        var saleLoanValidation = _saleLoanValidator!.Validate(saleDto.SaleLoanDto);

        if (!saleLoanValidation.IsValid)
        {
            var firsteError = saleLoanValidation.Errors.FirstOrDefault();
            return firsteError!.ErrorMessage;
        }

        foreach (var x in saleDto.SaleFeesDtos)
        {
            var installmentValidationResult = _installmentvalidator!.Validate(x);
            if (!installmentValidationResult.IsValid)
            {
                var firsteError = installmentValidationResult.Errors.FirstOrDefault();
                return firsteError!.ErrorMessage;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Converts the term type and the installment count into a duration in months, starting from
    /// TransactionDate, and passes it to the simple or compound interest formula in LoanHelper. The
    /// double result is cast to decimal.
    /// </summary>
    private decimal CalculateTotalInterest(CustomerLoanBind customerLoanBind)
    {
        double timeInterval = LoanHelper.CalculateTimeInMonth(customerLoanBind.TermType, customerLoanBind.NumberInstallment, customerLoanBind.TransactionDate);

        return (TypeOfInterestEnum)customerLoanBind.InterestType switch
        {
            TypeOfInterestEnum.InteresSimple => (decimal)LoanHelper.GetInteresSimple(customerLoanBind.Capital, customerLoanBind.InterestRate, timeInterval),
            TypeOfInterestEnum.InteresCompuesto => (decimal)LoanHelper.GetInteresCompound(customerLoanBind.Capital, customerLoanBind.InterestRate, timeInterval),
            _ => throw new ArgumentOutOfRangeException(nameof(customerLoanBind)),
        };
    }

    /// <summary>
    /// Splits capital and interest evenly over the installments. Example: capital 1200, interest
    /// 120, 12 installments gives 100 capital plus 10 interest, so each installment is 110; the
    /// balance starts at 1320, is 1210 after the first row and 0 after the twelfth.
    /// NumberInstallment must be non-zero, since decimal division by zero throws. Amounts are not
    /// rounded: 1000 over 3 gives 333.3333333333333333333333333 each, so the final balance is
    /// 0.0000000000000000000000001 rather than 0.
    /// </summary>
    private List<PaymentScheduleBind> CreatePaymentScheduleCollection(CustomerLoanBind customerLoanBind, decimal totalInteres)
    {
        var list = new List<PaymentScheduleBind>();
        decimal totalInstallmentsInterest = totalInteres / customerLoanBind.NumberInstallment;
        decimal totalInstallmentCapital = customerLoanBind.Capital / customerLoanBind.NumberInstallment;
        decimal balance = customerLoanBind.Capital + totalInteres;

        var nextDate = customerLoanBind.StartDate;

        for (int i = 0; i < customerLoanBind.NumberInstallment; i++)
        {
            // Each due date is computed from the previous one, not from StartDate, so the
            // intervals accumulate.
            nextDate = LoanHelper.CalculateInstallmentDate((TimeIntervalEnum)customerLoanBind.TermType, nextDate);
            // Counts days from StartDate to this due date, not from the previous installment.
            int expire = nextDate.Subtract(customerLoanBind.StartDate).Days;
            decimal iquota = totalInstallmentCapital + totalInstallmentsInterest;
            balance -= iquota;
            // i + 1 numbers the installments from 1.
            list.Add(new(i + 1, nextDate, expire, totalInstallmentCapital, totalInstallmentsInterest, iquota, balance, customerLoanBind.MoneyName));
        }

        return list;
    }

    /// <summary>
    /// Amount is the capital part of an installment, Interest the interest part, and
    /// InstallmentValue their sum. CreateSaleLoanDto sums the same three fields.
    /// </summary>
    private void SumInstallments()
    {
        CustomerLoanBind!.TotalCapital = PaymentScheduleCollection!.Sum(x => x.Amount);
        CustomerLoanBind.TotalInterest = PaymentScheduleCollection!.Sum(x => x.Interest);
        CustomerLoanBind.TotalAmount = PaymentScheduleCollection!.Sum(x => x.InstallmentValue);
    }

    #endregion Calculate Loans......

    #region Choose Customer.........

    /// <summary>
    /// Returns without a message when no account has been chosen. The DTOs are built from whatever
    /// schedule is shown, so Calculate must have been run for meaningful totals. After a successful
    /// post the form is reset, defaults are reloaded without awaiting, and the report is fetched by
    /// the SerialId created in CreateSaleDto.
    /// </summary>
    private async void Save()
    {
        if (CustomerAccountBind!.Id == 0) return;
        SaleDto saleDto = CreateSaleDto(CustomerLoanBind!, PaymentScheduleCollection!);
        saleDto.SaleLoanDto = CreateSaleLoanDto(CustomerLoanBind!, PaymentScheduleCollection!);
        // SaleFeesDtos is a deferred Select over PaymentScheduleCollection that builds new objects
        // on each enumeration, so the schedule must stay unchanged between validation and the post
        // in SaveSale.
        saleDto.SaleFeesDtos = CreateSaleFeesDtos(CustomerLoanBind!, PaymentScheduleCollection!);
        string validationMessage = ValidateSaleLoan(saleDto);
        if (!string.IsNullOrEmpty(validationMessage))
        {
            _statusNotifyService.ShowError(validationMessage);
            return;
        }

        if (_messageService.ShowConfirmation(Lang.ConfirmToFinish, Lang.Save) != MessageBoxResult.OK) return;

        bool saveResp = await SaveSale(saleDto);

        if (saveResp)
        {
            ClearElements();
            InitilizeElements();
            _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
            await VisualizeSaleLoans(saleDto.SerialId);
        }
    }

    /// <summary>
    /// Fetches the saved loan rows by serial, renders them into a print document for the default
    /// installed printer, and opens ReportDocumentView with that document. A null result shows
    /// nothing, and errors are reported through the status notifier.
    /// </summary>
    private async Task VisualizeSaleLoans(Guid serialId)
    {
        try
        {
            IsBusy = true;
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            int posDocumentId = _variableService.PosSetting.PosDocumentId;
            string path = $"{_prefix}{_version}/{_saleloan}/{_serial}/{serialId}";

            var saleRPTs = await _apiService.GetListAsync<SaleLoanRPT>(path, _variableService.Token, _cancelTokenSource.Token);

            IsBusy = false;

            if (saleRPTs != null)
            {
                string printerName = _printDialogService!.GetDefaultInstalledPrinterName();
                PrintDocument printDocument = _sWFSalePrintService!.SaleLoanInfoDual(printerName, saleRPTs, _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);

                _navigationService
                    .HavingParameter(x => x
                    .SetMaxItemSelect(1)
                    .SetPassObject(printDocument, NavParameter)
                    .SetViewGoBack(typeof(CustomerLoansView)))
                    .Navigate<ReportDocumentView>();
            }
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Does nothing when no customer has been chosen; otherwise it resets the form and restores the
    /// defaults only after the user confirms.
    /// </summary>
    private void CancelCurrent()
    {
        if (CustomerAccountBind!.CustomerId == 0) return;
        if (_messageService.ShowConfirmation(Lang.IntendsToCancel, Lang.Cancel) == MessageBoxResult.OK)
        {
            ClearElements();
            InitilizeElements();
        }
    }

    /// <summary>
    /// CurrentMoneyBind is not reset here, so the last loaded currency stays selected for the next
    /// loan.
    /// </summary>
    private void ClearElements()
    {
        PaymentScheduleCollection!.Clear();
        CustomerAccountBind!.ResetEntity();
        CustomerLoanBind!.ResetEntity();
    }

    #endregion Choose Customer.........

    #region Backup_Saving_Invoice_&_Calls.......

    /// <summary>
    /// Without internet it warns and returns false without sending a request. Otherwise it posts
    /// the object to {prefix}{version}/saleloan and returns the API's boolean; any exception is
    /// shown and turned into false.
    /// </summary>
    public async Task<bool> SaveSale<T>(T saleDto) where T : class
    {
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return false;
        }

        try
        {
            string path = _prefix + _version + "/" + _saleloan;
            IsBusy = true;
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            bool response = await _apiService.PostAsync(path, saleDto, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            return response;
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
            return false;
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// TotalCost is the capital sum, while TotalGross and TotalNet are the installment sum. With
    /// the 1200 capital and 120 interest example they are 1200 and 1320, with no discount or tax.
    /// SerialId is a new GUID on every call, and SalesDate is UTC while the loan dates use local
    /// time.
    /// </summary>
    private SaleDto CreateSaleDto(CustomerLoanBind customerLoan, ObservableCollectionPlus<PaymentScheduleBind> paymentSchedules) => new()
    {
        Id = 0,
        BoxId = customerLoan.BoxId,
        Exchange = customerLoan.Exchange,
        MoneyId = customerLoan.MoneyId,
        IsExpress = false,
        ShopId = customerLoan.ShopId,
        SalesDate = DateTime.UtcNow,
        TenantId = customerLoan.TenantId,
        EmployeeId = customerLoan.EmployeeId,
        OperationTypeId = customerLoan.OperationTypeId,
        CustomerAccountId = customerLoan.CustomerAccountId,
        CustomerId = customerLoan.CustomerId,
        PersonId = customerLoan.PersonId,
        Invoice = null,
        SerialId = Guid.NewGuid(),
        UserId = _variableService.UserRTO.Id,
        Status = true,
        TotalCost = paymentSchedules.Sum(x => x.Amount),
        TotalDiscount = decimal.Zero,
        TotalGross = paymentSchedules.Sum(x => x.InstallmentValue),
        TotalNet = paymentSchedules.Sum(x => x.InstallmentValue),
        TotalTax = decimal.Zero,
    };

    /// <summary>
    /// Builds one installment DTO per schedule row. The (byte) cast on NumberFees means installment
    /// numbers must stay within 0–255 to be stored unchanged.
    /// </summary>
    private IEnumerable<SaleFeesDto> CreateSaleFeesDtos(CustomerLoanBind customerLoanBind, ObservableCollectionPlus<PaymentScheduleBind> paymentScheduleCollection)
        => paymentScheduleCollection.Select(x => new SaleFeesDto
        {
            Id = 0,
            CustomerAccountId = customerLoanBind.CustomerAccountId,
            CustomerId = customerLoanBind.CustomerId,
            Status = true,
            Exchange = customerLoanBind.Exchange,
            Expirate = x.Expire,
            MoneyId = customerLoanBind.MoneyId,
            NumberFees = (byte)x.Fee,
            PromissoryNote = 0,
            SaleId = 0,
            Amortization = x.Amount,
            LoanInterest = x.Interest,
            Feesvalue = x.InstallmentValue
        });

    /// <summary>
    /// NumberInstallment comes from the schedule's row count rather than from CustomerLoanBind, so
    /// it matches the installments actually sent.
    /// </summary>
    private SaleLoanDto CreateSaleLoanDto(CustomerLoanBind customerLoan, ObservableCollectionPlus<PaymentScheduleBind> paymentScheduleCollection) => new()
    {
        Id = 0,
        CustomerAccountId = customerLoan.CustomerAccountId,
        CustomerId = customerLoan.CustomerId,
        Exchange = customerLoan.Exchange,
        InterestRate = customerLoan.InterestRate,
        InterestType = customerLoan.InterestType,
        MoneyId = customerLoan.MoneyId,
        NumberInstallment = paymentScheduleCollection.Count,
        SaleId = 0,
        StartDate = customerLoan.StartDate,
        Status = true,
        TenantId = customerLoan.TenantId,
        TotalAmount = paymentScheduleCollection.Sum(x => x.InstallmentValue),
        TotalCapital = paymentScheduleCollection.Sum(x => x.Amount),
        TotalInterest = paymentScheduleCollection.Sum(x => x.Interest),
        TotalTax = decimal.Zero,
        TypesOfTerm = customerLoan.TermType
    };

    #endregion Backup_Saving_Invoice_&_Calls.......

    #region Mapping & CollectionEvent....

    /// <summary>
    /// The sale setting is cached in _variableService and fetched only when missing, using the
    /// current currency's Id. A null response is turned into an exception so it takes the same
    /// error path, which shows a fixed message instead of the exception text.
    /// </summary>
    private async Task GetSaleSettingAsync()
    {
        if (_variableService.SaleSettingRTO != null)
        {
            return;
        }

        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            string path = $"{_prefix}{_version}/{_salesetting}/{_money}/{_variableService.MoneyRTO.Id}/{_rto}";
            var salesetting = await _apiService.GetEntityAsync<SaleSettingRTO>(path, _variableService.Token, cancelTokenSource.Token);
            IsBusy = false;
            if (salesetting == null) throw new Exception(Lang.SaleSettingIsInvalid);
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

    private void PaymentScheduleCollection_ItemChanged(object? sender, PropertyChangedEventArgs e) { }

    /// <summary>
    /// Only Add and Remove actions recompute the totals; Reset, Replace and Move are ignored.
    /// </summary>
    private void PaymentScheduleCollection_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add &&
            e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Remove) return;

        SumInstallments();
    }

    /// <summary>
    /// Sets the top bar title each time this view is navigated to, after the base handling runs.
    /// </summary>
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle!);
    }

    #endregion Mapping & CollectionEvent....
}
