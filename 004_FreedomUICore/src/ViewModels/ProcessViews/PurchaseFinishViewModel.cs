/*
 * Runs the last step of a purchase. It receives a payoff calculation through the navigation
 * parameter and lets the user enter a down payment and start date. OnNavigateToAsync resets the
 * inputs, stores the parameter and loads the calculator. The DateSince and Delivery setters keep
 * the calculator's start date, delivery amount and balance owed in step with the text fields.
 * Calculate builds an instalment schedule from those values, and Finish hands either the mapped
 * schedule or null to the caller's callback before navigating back.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.Langs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public class PurchaseFinishViewModel : BaseViewModel
    {
        #region VARIABLES
        private string _delivery;
        private string _dateSince;
        private bool _isCredit;

        private PayOffCalculatorBind _payoffCalculatorBind;
        private ObservableCollection<PaymentScheduleBind> _paymentScheduleCollection;
        #endregion

        #region CONSTRUCTOR
        public PurchaseFinishViewModel()
        {
            PageTitle = new PageTitle(Lang.FinishPurchaseProcess, MaterialDesignIcons.TruckDelivery);

            PayoffCalculatorBind = new PayOffCalculatorBind();
            PaymentScheduleCollection = new ObservableCollection<PaymentScheduleBind>();

            FinishCommand = new RelayCommand(Finish);
            CalculateCommand = new RelayCommand(Calculate);
        }
        #endregion

        #region COMMANDS
        public ICommand FinishCommand { get; private set; }
        public ICommand CalculateCommand { get; private set; }
        #endregion

        #region PROPERTIES
        public bool IsCredit
        {
            get { return _isCredit; }
            set { SetProperty(ref _isCredit, value); }
        }
        public ObservableCollection<PaymentScheduleBind> PaymentScheduleCollection
        {
            get { return _paymentScheduleCollection; }
            set { SetProperty(ref _paymentScheduleCollection, value); }
        }

        public PayOffCalculatorBind PayoffCalculatorBind
        {
            get { return _payoffCalculatorBind; }
            set { SetProperty(ref _payoffCalculatorBind, value); }
        }
        public string DateSince
        {
            get { return _dateSince; }
            set
            {
                SetProperty(ref _dateSince, value);
                // The text is converted to a UTC date, which becomes the base from which Calculate
                // steps each due date.
                PayoffCalculatorBind.StartDate = DatetimeHelper.ToDateTimeUtc(_dateSince);
            }
        }
        public string Delivery
        {
            get { return _delivery; }
            set
            {
                SetProperty(ref _delivery, value);
                if (string.IsNullOrEmpty(_delivery))
                {
                    // Empty input re-enters this setter with "0", which zeroes the delivery and
                    // recomputes the balance; the outer call then repeats that work with the value
                    // that is now "0".
                    Delivery = "0";
                }

                // Non-numeric text is kept for display but leaves the calculator untouched. The
                // balance owed is clamped at zero, so a loan of 100 with a delivery of 150 owes 0,
                // not -50.
                if (NumericHelper.IsDecimals(_delivery))
                {
                    PayoffCalculatorBind.AmountDelivery = NumericHelper.ToDecimal(_delivery);

                    decimal _balanceOwed = PayoffCalculatorBind.LoanAmount - PayoffCalculatorBind.AmountDelivery;
                    PayoffCalculatorBind.BalanceOwed = _balanceOwed > 0 ? _balanceOwed : 0;
                }
            }
        }
        #endregion

        #region METHODS
        private void Calculate()
        {
            // The schedule is cleared first, so a zero balance or a non-positive fee count leaves
            // it empty, and Finish rejects an empty schedule for credit purchases.
            PaymentScheduleCollection.Clear();

            if (PayoffCalculatorBind.BalanceOwed <= 0)
                return;

            if (PayoffCalculatorBind.FeesCount <= 0)
                return;

            decimal _balance = PayoffCalculatorBind.LoanAmount;
            // Example: a loan of 1000, a delivery of 200, 4 fees and a TermType of 30 give 200 per
            // fee. The delivery row is fee 0 with a balance of 800. Fees 1 to 4 then fall due 30,
            // 60, 90 and 120 days after the start date, with balances of 600, 400, 200 and 0.
            decimal _balancesPerFee = PayoffCalculatorBind.BalanceOwed / PayoffCalculatorBind.FeesCount;
            DateTime _dateExpire = PayoffCalculatorBind.StartDate;

            if (PayoffCalculatorBind.AmountDelivery > 0)
            {
                _balance = PayoffCalculatorBind.LoanAmount - PayoffCalculatorBind.AmountDelivery;
                PaymentScheduleBind paymentSchedule = CreateFees(0, PayoffCalculatorBind.AmountDelivery, _balance, 0, _variableService.MoneyRTO.Symbol, DateTime.UtcNow);
                PaymentScheduleCollection.Add(paymentSchedule);
            }

            for (int i = 0; i < PayoffCalculatorBind.FeesCount; i++)
            {
                _dateExpire = _dateExpire.AddDays(PayoffCalculatorBind.TermType);
                _balance -= _balancesPerFee;

                PaymentScheduleBind _payment = CreateFees(i + 1, _balancesPerFee, _balance, 0, _variableService.MoneyRTO.Symbol, _dateExpire);
                PaymentScheduleCollection.Add(_payment);
            }
        }
        private PaymentScheduleBind CreateFees(int fee, decimal amount, decimal balance, decimal interest, string money, DateTime expire)
        {
            // DaysLate is the number of whole days from the due date to now, truncated by the
            // cast, so a future date gives zero or a negative count. Calculate passes 0 interest.
            TimeSpan _diasDeRetraso = DateTime.Now - expire;

            return new PaymentScheduleBind()
            {
                Fee = fee,
                Amount = amount,
                Balance = balance,
                DaysLate = (int)_diasDeRetraso.TotalDays,
                Interest = interest,
                Money = money,
                Expire = expire
            };
        }
        private void Finish()
        {
            // Each successful branch invokes the caller's callback, if one is set, and returns to
            // the view the caller named. A credit purchase receives the schedule mapped to
            // PaymentSchedule entities; any other purchase receives null.
            if (IsCredit && PaymentScheduleCollection.Count == 0)
            {
                _statusNotifyService.ShowWarning(Lang.PaymentPlanIsInvalid);
                return;
            }
            else if (IsCredit)
            {
                var _payOffResult = new PayOffCalculatorResult()
                {
                    PaymentSchedules = _mapper.Map<List<PaymentSchedule>>(PaymentScheduleCollection)
                };

                NavParameter.CallBack?.Invoke(_payOffResult);
                _navigationService.Navigate(NavParameter.ViewGoBack);
            }
            else
            {
                NavParameter.CallBack?.Invoke(null);
                _navigationService.Navigate(NavParameter.ViewGoBack);
            }
        }
        #endregion

        #region OVERRIDES
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);

            // Defaults are reset before the parameter is read, so inputs from a previous visit
            // don't carry over. Setting Delivery here also recomputes the balance owed from the
            // loan amount the calculator holds at this moment.
            DateSince = DateTime.Now.ToShortDateString();
            Delivery = "0";
            PayoffCalculatorBind.FeesCount = 1;
            PayoffCalculatorBind.TermType = NumericHelper.ToInteger(_variableService.PosSetting.TermTypeDefault);
            PaymentScheduleCollection.Clear();

            if (parameter is NavigationParameter _navParameter && _navParameter != null)
            {
                NavParameter = _navParameter;

                if (_navParameter.ObjectModel is PayOffCalculator _payoffCalc && _payoffCalc != null)
                {
                    PayoffCalculatorBind.GetEntity(_payoffCalc);
                    // IsCredit is reassigned only when a PayOffCalculator arrives; otherwise it
                    // keeps its previous value.
                    IsCredit = _payoffCalc.OperationTypeId == _variableService.ShopRuleRTO.OperTypeCreditPurchase;
                }
            }

            FocusInitialize("txtDelivery");
        }
        public override void GoBack()
        {
            base.GoBack();
            // Returning this way skips the callback, so the caller receives no result.
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        #endregion
    }
}
