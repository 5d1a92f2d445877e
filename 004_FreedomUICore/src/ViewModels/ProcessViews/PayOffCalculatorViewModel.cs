/*
 * Turns a loan amount into an instalment schedule and returns it to the view that opened it.
 * Navigation passes in a PayOffCalculator, and the user enters a down payment (Delivery) and a
 * start date. CalculateFees fills PaymentScheduleCollection with evenly split rows, and
 * FinalizeSale sends them, mapped, with the chosen staff and officer ids on the caller's message
 * token. Staff and officer are picked in search views that reply through WeakReferenceMessenger on
 * this instance's GUID tokens. _offClear marks those round trips so that returning to this view
 * keeps what was entered.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class PayOffCalculatorViewModel : BaseViewModel
{
    private PayOffCalculatorBind _payoffCalculatorBind;
    private ObservableCollection<PaymentScheduleBind> _paymentScheduleCollection;
    private string _dateSince, _delivery;
    /// <summary>
    /// Each search view replies on its own token, so a staff reply and an officer reply cannot
    /// reach each other's handler.
    /// </summary>
    private string _authorizedStaffToken;
    private string _authorizingOfficerToken;
    private AuthorizedStaffBind _authorizedStaffBind;
    private AuthorizingOfficerBind _authorizingOfficerBind;
    /// <summary>
    /// Set just before navigating to a search view; the next OnNavigateToAsync clears it and skips
    /// the reset.
    /// </summary>
    private bool _offClear;
    
    public PayOffCalculatorViewModel()
    {
        PageTitle = new PageTitle(Lang.FinalizeCreditSale, MaterialDesignIcons.CalendarClockOutline);

        FinalizeCommand = new RelayCommand(FinalizeSale);
        CalculateFeesCommand = new RelayCommand(CalculateFees);

        PayoffCalculatorBind = new();
        PaymentScheduleCollection = [];

        SearchAuthorizingOfficerCommand = new RelayCommand(SearchAuthorizingOfficer);
        SearchOfAuthorizeStaffCommand = new RelayCommand(SearchOfAuthorizeStaff);
        
        // The GUIDs are new for each instance, so only this view model's handlers receive the
        // search results.
        _authorizedStaffToken = Guid.NewGuid().ToString();
        _authorizingOfficerToken = Guid.NewGuid().ToString();
        AuthorizedStaffBind = new AuthorizedStaffBind();
        AuthorizingOfficerBind = new AuthorizingOfficerBind();

        _keysService.Subscribe<PayOffCalculatorViewModel>(KeyService_keypress);
    }

    private void KeyService_keypress(Keys keys)
    {
        switch (keys)
        {
            case Keys.F12:
                FinalizeSale();
                break;
            
            case Keys.F3:
                CalculateFees();
                break;
                
            case Keys.Alt_LeftArrow:
                GoBack();
                break;
        }
    }

    public ICommand FinalizeCommand { get; private set; }
    public ICommand CalculateFeesCommand { get; private set; }
    public ICommand SearchAuthorizingOfficerCommand { get; private set; }
    public ICommand SearchOfAuthorizeStaffCommand { get; private set; }

    public string DateSince
    {
        get => _dateSince;
        set
        {
            SetProperty(ref _dateSince, value);
            // StartDate is the base from which CalculateFees counts the first due date.
            PayoffCalculatorBind.StartDate = _dateSince.ToDateTimeUtc();
        }
    }

    public string Delivery
    {
        get => _delivery;
        set
        {
            SetProperty(ref _delivery, value);

            // An empty entry becomes "0"; the nested set re-enters this setter and computes with
            // 0, and this outer call then repeats the same computation, since _delivery now holds
            // "0".
            if (string.IsNullOrEmpty(_delivery))
            {
                Delivery = "0";
            }
            
            // Text that is not a number is kept in the field but leaves AmountDelivery and
            // BalanceOwed as they were.
            if (NumericHelper.IsDecimals(_delivery))
            {
                PayoffCalculatorBind.AmountDelivery = NumericHelper.ToDecimal(_delivery);
                var remaining = PayoffCalculatorBind.LoanAmount - PayoffCalculatorBind.AmountDelivery;
                // The balance is clamped at zero: a loan of 1000 with a delivery of 1200 gives 0
                // rather than -200, and CalculateFees then builds no rows.
                PayoffCalculatorBind.BalanceOwed = remaining > 0 ? remaining : 0;
            }
        }
    }

    public PayOffCalculatorBind PayoffCalculatorBind
    {
        get => _payoffCalculatorBind;
        set => SetProperty(ref _payoffCalculatorBind, value);
    }

    public AuthorizedStaffBind AuthorizedStaffBind
    {
        get => _authorizedStaffBind;
        set => SetProperty(ref _authorizedStaffBind, value);
    }

    public AuthorizingOfficerBind AuthorizingOfficerBind
    {
        get => _authorizingOfficerBind;
        set => SetProperty(ref _authorizingOfficerBind, value);
    }

    public ObservableCollection<PaymentScheduleBind> PaymentScheduleCollection
    {
        get => _paymentScheduleCollection;
        set => SetProperty(ref _paymentScheduleCollection, value);
    }

    private void SearchOfAuthorizeStaff()
    {
        // The handler copies the first item of the reply into the existing AuthorizedStaffBind
        // field by field, so bindings to that instance keep updating; an empty reply keeps the
        // previous selection.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<AuthorizedStaffBind>, string>(WeakReferenceMessenger.Default, this, _authorizedStaffToken, 
            (r, m) =>
            {
                var findItem = m.Value.FirstOrDefault();
                if (findItem != null)
                {
                    AuthorizedStaffBind.Id = findItem.Id;
                    AuthorizedStaffBind.FullName = findItem.FullName;
                    AuthorizedStaffBind.Address = findItem.Address;
                    AuthorizedStaffBind.PhoneNumber = findItem.PhoneNumber;
                    AuthorizedStaffBind.Email = findItem.Email;
                    AuthorizedStaffBind.BirthDate = findItem.BirthDate;
                    AuthorizedStaffBind.CardId = findItem.CardId;
                    AuthorizedStaffBind.EnrollmentDate = findItem.EnrollmentDate;
                    AuthorizedStaffBind.TenantId = findItem.TenantId;
                }
            });

        // Set before navigating, so the return trip keeps the delivery, schedule and the selection
        // this handler fills in.
        _offClear = true;
        // The search view gets this view as its return target and the staff token to reply on.
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(PayOffCalculatorView))
                                   .SetMessageToken(_authorizedStaffToken)
                                   .SetCondition(true))
            .Navigate<AuthorizedStaffSearchView>();
    }

    private void SearchAuthorizingOfficer()
    {
        // Same round trip as the staff search, but on the officer token and filling
        // AuthorizingOfficerBind.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<AuthorizingOfficerBind>, string>(WeakReferenceMessenger.Default, this, _authorizingOfficerToken, 
            (r, m) =>
            {
                var findItem = m.Value.FirstOrDefault();
                if (findItem != null)
                {
                    AuthorizingOfficerBind.Id = findItem.Id;
                    AuthorizingOfficerBind.FullName = findItem.FullName;
                    AuthorizingOfficerBind.Address = findItem.Address;
                    AuthorizingOfficerBind.PhoneNumber = findItem.PhoneNumber;
                    AuthorizingOfficerBind.Email = findItem.Email;
                    AuthorizingOfficerBind.BirthDate = findItem.BirthDate;
                    AuthorizingOfficerBind.CardId = findItem.CardId;
                    AuthorizingOfficerBind.EnrollmentDate = findItem.EnrollmentDate;
                    AuthorizingOfficerBind.TenantId = findItem.TenantId;
                }
            });
        
        _offClear = true;
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(PayOffCalculatorView))
                                   .SetMessageToken(_authorizingOfficerToken)
                                   .SetCondition(true))
            .Navigate<AuthorizingOfficerSearchView>();
    }

    private void CalculateFees()
    {
        // Clearing first means invalid input leaves an empty schedule, and FinalizeSale then sends
        // nothing.
        PaymentScheduleCollection.Clear();
        
        if (PayoffCalculatorBind.BalanceOwed <= 0) return;
        if (PayoffCalculatorBind.FeesCount <= 0) return;

        // The running balance starts at the full loan and drops to loan minus delivery when there
        // is a down payment.
        decimal balanceOwed = PayoffCalculatorBind.LoanAmount;
        // Instalments split only the owed balance. With a loan of 1000, delivery 200, FeesCount 4,
        // TermType 30 and start date D, each fee is 200. That gives a row 0 of 200 with balance
        // 800, then rows 1–4 due at D+30, D+60, D+90 and D+120 with balances 600, 400, 200 and 0.
        decimal fees = PayoffCalculatorBind.BalanceOwed / PayoffCalculatorBind.FeesCount;
        DateTime expire = PayoffCalculatorBind.StartDate;
        
        //=========== Delivery =========//
        if (PayoffCalculatorBind.AmountDelivery > 0)
        {
            balanceOwed = PayoffCalculatorBind.LoanAmount - PayoffCalculatorBind.AmountDelivery;
            // The down-payment row is numbered 0, has zero interest and uses the current UTC time
            // as its date.
            PaymentScheduleBind deliveryRow = CreateFees(0, PayoffCalculatorBind.AmountDelivery, balanceOwed, 0, _variableService.MoneyRTO.Symbol, DateTime.UtcNow);
            PaymentScheduleCollection.Add(deliveryRow);
        }
        
        //======== Fees ========//
        for (int i = 0; i < PayoffCalculatorBind.FeesCount; i++)
        {
            // TermType counts days between instalments, so the first due date is one term after
            // the start, not the start itself.
            expire = expire.AddDays(PayoffCalculatorBind.TermType);
            balanceOwed -= fees;
            PaymentScheduleBind row = CreateFees(i+1, fees, balanceOwed, interest: 0, _variableService.MoneyRTO.Symbol, expire);
            PaymentScheduleCollection.Add(row);
        }
    }

    private PaymentScheduleBind CreateFees(int fee, decimal amount, decimal balance, decimal interest, string money, DateTime expire)
    {
        // DaysLate is the current time minus the due date in whole days, cut toward zero; a due
        // date about 29.6 days ahead gives -29.
        var dayleft = DateTime.Now - expire;

        return new PaymentScheduleBind
        {
            Fee = fee,
            Amount = amount,
            Balance = balance,
            DaysLate = (int)dayleft.TotalDays,
            Interest = interest,
            Money = money,
            Expire = expire,
        };
    }

    private void FinalizeSale()
    {
        // Nothing is sent or navigated until a schedule has been calculated.
        if (PaymentScheduleCollection.Count == 0) return;

        var result = new List<PayOffCalculatorResult>
        {
            new PayOffCalculatorResult()
            {
                PaymentSchedules = _mapper.Map<List<PaymentSchedule>>(PaymentScheduleCollection),
                AuthorizedStafId = AuthorizedStaffBind.Id,
                AuthorizingOfficerId = AuthorizingOfficerBind.Id
            }
        };
        
        // The result goes as a one-element list on the token that the caller supplied in
        // NavParameter, then control returns to the caller's view.
        WeakReferenceMessenger.Default.Send(new VMSendMessage<PayOffCalculatorResult>(result), NavParameter.SendMessageToken);
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    public override void GoBack()
    {
        base.GoBack();
        // Returns to the view the caller named, not a fixed page.
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);

        // Coming back from a staff or officer search, only the flag is cleared, so inputs and the
        // new selection survive.
        if (_offClear)
        {
            _offClear = false;
        }
        else
        {
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;

                if (navParameter.ObjectModel is PayOffCalculator model)
                {
                    // GetEntity must run before Delivery is set below, so that BalanceOwed is
                    // computed from the newly loaded LoanAmount.
                    PayoffCalculatorBind.GetEntity(model);
                }
            }

            // Both values go through their setters, so StartDate, AmountDelivery and BalanceOwed
            // are recomputed; with delivery 0, BalanceOwed equals LoanAmount.
            DateSince = DateTime.Now.ToShortDateString();
            Delivery = "0";
            PayoffCalculatorBind.FeesCount = 1;
            // The default gap in days between instalments comes from the POS settings.
            PayoffCalculatorBind.TermType = NumericHelper.ToInteger(_variableService.PosSetting.TermTypeDefault);
            PaymentScheduleCollection.Clear();
            AuthorizingOfficerBind.ResetEntity();
            AuthorizedStaffBind.ResetEntity();
            // Key presses are routed to this view model only on a fresh arrival; return trips
            // leave the routing as it was.
            _keysService.SetViewType<PayOffCalculatorViewModel>();
            FocusInitialize("txtDelivery");
        }
    }
}
