/*
 * Drives a WPF screen that records a tax withholding against one purchase invoice. The constructor
 * starts six unawaited REST loads: voucher types, taxpayer statuses, withholding vouchers and the
 * VAT 5, VAT 10 and rent percentage lists. The user then finds an invoice by number, typed or
 * picked in the purchase viewer, and its totals and per-rate taxes are copied into the shared
 * WithHoldingTaxBind. The setters for the VAT and rent switches, percentages and vouchers write
 * straight into that bind object, computing each retention as base times percent and re-summing
 * the total. Save copies the bind into a DTO, validates it with the injected validator and posts
 * it, and on success Clean resets every field.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    /// <summary>
    /// Screen state lives in two places: the selection properties here, and WithHoldingTax, which
    /// their setters keep in step and which Save turns into the posted DTO.
    /// </summary>
    public class PurchaseWithholdingTaxViewModel : BaseViewModel
    {


        /// <summary>
        /// The validator is injected and used only by Save. The six Initialize calls are async
        /// void, so the constructor returns before any list is filled.
        /// </summary>
        public PurchaseWithholdingTaxViewModel(FluentValidation.IValidator<Utility.Models.InterfaceEntity.IPurchaseWithHoldingTax> validator)
        {
            PageTitle = new PageTitle(Lang.PurchaseTaxWithholding, MaterialDesignIcons.NewspaperPlus);
            // WithHoldingTax must exist before the next two assignments, because the ExchangeType
            // and RetentionDate setters write into it and would throw on a null bind.
            WithHoldingTax = new WithHoldingTaxBind();
            // Zero is not null, so the setter stores 0 in both Exchange and ChangeType rather than
            // the 1.0 fallback. LoadPurchaseDetail and Clean later overwrite it.
            ExchangeType = 0;
            RetentionDate = DateTime.Now;
            RentWithholdingVoucherCollection = [];
            VATWithholdingVoucherCollection = [];
            SearchInvoiceCommand = new RelayCommand(SearchInvoice);
            SaveCommand = new RelayCommand(Save);
            CancelCommand = new RelayCommand(Cancel);
            ViewPurchaseCommand = new RelayCommand(ViewPurchase);
            PurchaseCommand = new RelayCommand(GoToPurchase);
            // Each Initialize method assigns its collection an empty instance before its first
            // await. Bindings and lookups, such as LoadWitholdingVouchers reading
            // WithHoldingVoucherCollection, therefore see an empty list rather than null until the
            // data arrives.
            InitializeTaxPayerStatusCollection();
            InitializeVoucherTypeCollection();
            InitializeWithholdingVoucher();
            InitializeVAT5PercentsCollection();
            InitializeVAT10PercentsCollection();
            InitializeRentPercentCollection();
            _validator = validator;
        }

        #region CommandViewModel

        private void GoToPurchase()
        {
            _navigationService.Navigate<Views.FilesViews.PageInConstructionView>();
        }

        /// <summary>
        /// Commands are created once in the constructor, and the private setters keep them fixed
        /// for the view's lifetime.
        /// </summary>
        public ICommand SearchInvoiceCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand ViewPurchaseCommand { get; private set; }
        public ICommand PurchaseCommand { get; private set; }

        #endregion


        #region Properties

        /// <summary>
        /// Raw text of the invoice number. SearchInvoice extracts a number from it, so the
        /// formatted text written by PurchaseCallBack is accepted too.
        /// </summary>
        private string _invoiceNumImput;
        public string InvoiceNumImput
        {
            get => _invoiceNumImput;
            set => SetProperty(ref _invoiceNumImput, value);
        }


        private DateTime? _retentionDate;
        public DateTime? RetentionDate
        {
            get => _retentionDate;
            // A null date, for example a cleared picker, is stored as null here but written to the
            // bind as the current time, so DateRetention always holds a value.
            set
            {
                SetProperty(ref _retentionDate, value);
                WithHoldingTax.DateRetention = _retentionDate ?? DateTime.Now;
            }
        }

        private int _vourcherTypeSelectedId;
        public int VourcherTypeSelectedId
        {
            get => _vourcherTypeSelectedId;
            set
            {
                // The bind does not get this Id. It gets the selected type's CodeSET, converted
                // with ToInteger, or 0 when no row in VoucherTypeCollection has the Id.
                SetProperty(ref _vourcherTypeSelectedId, value);
                var d = VoucherTypeCollection.FirstOrDefault(x => x.Id == _vourcherTypeSelectedId);
                WithHoldingTax.TipoComprobanteId = d?.CodeSET.ToInteger() ?? 0;
            }
        }


        private int _taxPayerStatusSelectedId;
        public int TaxPayerStatusSelectedId
        {
            get => _taxPayerStatusSelectedId;
            // Changing the status first reloads the VAT and rent voucher lists for it, which also
            // clears both voucher selections. The bind then gets the status's NameSET, or an empty
            // string when no row matches, as with Id 0.
            set
            {
                SetProperty(ref _taxPayerStatusSelectedId, value);
                LoadWitholdingVouchers(_taxPayerStatusSelectedId);
                var data = TaxPayerStatusCollection.FirstOrDefault(x => x.Id == _taxPayerStatusSelectedId);
                WithHoldingTax.TaxPayerStatus = data != null ? data.NameSET : "";
            }
        }




        private bool _isVat;
        public bool IsVat
        {
            get => _isVat;
            // Turning VAT off clears the VAT voucher and both percent selections first, and each
            // percent setter then writes a 0 retention and re-sums. The bases are set only after
            // that, so the reset percentages are computed against the old bases. Either way they
            // end at 0.
            set
            {
                SetProperty(ref _isVat, value);
                WithHoldingTax.IsRetentionIVA = _isVat;

                if (!_isVat)
                {
                    VATWithholdingVoucherSelectedId = 0;
                    PercentVat10SelectId = 0;
                    PercentVat5SelectId = 0;
                }

                // The bases are captured from the loaded invoice when the switch is set. A
                // percentage picked later is applied to these values, and a percentage picked
                // while the switch is off uses a base of 0.
                BaseRetentionIva5 = _isVat ? WithHoldingTax.TaxIva5 : 0;
                BaseRetentionIva10 = _isVat ? WithHoldingTax.TaxIva10 : 0;
            }
        }

        private bool _isRent;
        public bool IsRent
        {
            get => _isRent;
            // Follows the same order as IsVat: clearing the rent voucher and percentage zeroes
            // RetentionRenta before the rent base is recomputed.
            set
            {
                SetProperty(ref _isRent, value);
                WithHoldingTax.IsRetentionRenta = _isRent;

                if (!_isRent)
                {
                    RentWithholdingVoucherSelectedId = 0;
                    PercentRentSelectId = 0;
                }

                // The rent base is the invoice total without tax. For example, Total 1,100,000 and
                // TotalTax 100,000 give a base of 1,000,000.
                BaseRetentionRenta = _isRent ? WithHoldingTax.Total - WithHoldingTax.TotalTax : 0;

            }
        }

        /// <summary>
        /// Only LoadPurchaseDetail and Clean set this, from the purchase's currency code. Nothing
        /// in these calculations reads it.
        /// </summary>
        private bool _isDollar;
        public bool IsDollar
        {
            get => _isDollar;
            set => SetProperty(ref _isDollar, value);
        }


        private int _percentVat5SelectId;
        public int PercentVat5SelectId
        {
            get => _percentVat5SelectId;
            // The retention is computed from BaseRetentionIva5 as it stands at selection time, so
            // IsVat must already be on for a nonzero amount. With a base of 50,000 and a 30
            // percent row, RetentionIva5 becomes 15,000 and RetentionPercentIva5 becomes 30. An Id
            // with no matching row, such as 0, sets both to 0.
            set
            {
                SetProperty(ref _percentVat5SelectId, value);
                var data = PercentVAT5Collection.Where(x => x.Id == _percentVat5SelectId).FirstOrDefault();
                WithHoldingTax.RetentionIva5 = data != null ? GetPercent(BaseRetentionIva5, data.PercentValue) : 0;
                WithHoldingTax.RetentionPercentIva5 = data?.PercentValue ?? 0;
                SumRetention();
            }
        }

        private int _percentVat10SelectId;
        public int PercentVat10SelectId
        {
            get => _percentVat10SelectId;
            // Same as the 5 percent setter but against BaseRetentionIva10: a base of 200,000 at 70
            // percent gives RetentionIva10 = 140,000. SumRetention then refreshes the grand total.
            set
            {
                SetProperty(ref _percentVat10SelectId, value);
                var data = PercentVAT10Collection.Where(x => x.Id == _percentVat10SelectId).FirstOrDefault();
                WithHoldingTax.RetentionIva10 = data != null ? GetPercent(BaseRetentionIva10, data.PercentValue) : 0;
                WithHoldingTax.RetentionPercentIva10 = data?.PercentValue ?? 0;
                SumRetention();
            }
        }

        private int _percentRentSelectId;
        public int PercentRentSelectId
        {
            get => _percentRentSelectId;
            // Applies the chosen rent percentage to BaseRetentionRenta. With a base of 1,000,000
            // and 3 percent, RetentionRenta is 30,000. An unmatched Id zeroes both the amount and
            // the percent.
            set
            {
                SetProperty(ref _percentRentSelectId, value);
                var data = PercentRENTCollection.Where(x => x.Id == _percentRentSelectId).FirstOrDefault();
                WithHoldingTax.RetentionRenta = data != null ? GetPercent(BaseRetentionRenta, data.PercentValue) : 0;
                WithHoldingTax.RetentionPercentRenta = data?.PercentValue ?? 0;
                SumRetention();
            }
        }

        /// <summary>
        /// Called by every percent setter, so RetentionTotalGeneral always reflects the latest
        /// selections. RetentionCabeza and RetentionTonelada are never set in this class, so they
        /// add whatever the bind holds. For example, 15,000 + 140,000 + 30,000 + 0 + 0 gives
        /// 185,000.
        /// </summary>
        private void SumRetention()
        {
            WithHoldingTax.RetentionTotalGeneral = WithHoldingTax.RetentionIva10
                                                    + WithHoldingTax.RetentionIva5
                                                    + WithHoldingTax.RetentionRenta
                                                    + WithHoldingTax.RetentionCabeza
                                                    + WithHoldingTax.RetentionTonelada;
        }

        private int _vATWithholdingVoucherSelectedId;
        public int VATWithholdingVoucherSelectedId
        {
            get => _vATWithholdingVoucherSelectedId;
            // The VAT voucher's Code becomes the bind's VAT concept. Id 0, which
            // LoadWitholdingVouchers, IsVat and Clean all set, stores an empty string.
            set
            {
                SetProperty(ref _vATWithholdingVoucherSelectedId, value);
                var data = VATWithholdingVoucherCollection.FirstOrDefault(x => x.Id == _vATWithholdingVoucherSelectedId);
                WithHoldingTax.ConceptRetentionTaxIva = data?.Code ?? "";
            }
        }

        private int _rentWithholdingVoucherSelectedId;
        public int RentWithholdingVoucherSelectedId
        {
            get => _rentWithholdingVoucherSelectedId;
            // Mirrors the VAT voucher setter for rent: the matched voucher's Code, or an empty
            // string, goes to ConceptRetentionRenta.
            set
            {
                SetProperty(ref _rentWithholdingVoucherSelectedId, value);
                var data = RentWithholdingVoucherCollection.FirstOrDefault(x => x.Id == _rentWithholdingVoucherSelectedId);
                WithHoldingTax.ConceptRetentionRenta = data?.Code ?? "";
            }
        }


        /// <summary>
        /// The base for the 5 percent VAT retention. IsVat fills it from TaxIva5 or sets it to 0,
        /// and Clean zeroes it. Changing it does not recompute an existing RetentionIva5.
        /// </summary>
        private decimal _baseRetentionIva5;
        public decimal BaseRetentionIva5
        {
            get => _baseRetentionIva5;
            set => SetProperty(ref _baseRetentionIva5, value);
        }

        /// <summary>
        /// The base for the 10 percent VAT retention, filled from TaxIva10 by IsVat. As with the 5
        /// percent base, changing it does not recompute RetentionIva10.
        /// </summary>
        private decimal _baseRetentionIva10;
        public decimal BaseRetentionIva10
        {
            get => _baseRetentionIva10;
            set => SetProperty(ref _baseRetentionIva10, value);
        }

        /// <summary>
        /// The base for the rent retention, filled by IsRent as Total minus TotalTax.
        /// </summary>
        private decimal _baseRetentionRenta;
        public decimal BaseRetentionRenta
        {
            get => _baseRetentionRenta;
            set => SetProperty(ref _baseRetentionRenta, value);
        }

        private decimal? _exchangeType;
        public decimal? ExchangeType
        {
            get => _exchangeType;
            // Both Exchange and ChangeType mirror this value, and a null falls back to 1.0.
            // CreateWithholdingTax sends ChangeType, so this is the rate that reaches the server.
            set
            {
                SetProperty(ref _exchangeType, value);
                WithHoldingTax.Exchange = _exchangeType ?? 1.0M;
                WithHoldingTax.ChangeType = _exchangeType ?? 1.0M;
            }
        }


        /// <summary>
        /// The single bind object that every setter writes into. The constructor creates it and
        /// Clean resets it in place, so the setter here is not used in this class.
        /// </summary>
        private WithHoldingTaxBind _withHoldingTax;
        public WithHoldingTaxBind WithHoldingTax
        {
            get => _withHoldingTax;
            set => SetProperty(ref _withHoldingTax, value);
        }


        private ObservableCollection<VoucherTypeBind> _voucherTypeCollection;
        public ObservableCollection<VoucherTypeBind> VoucherTypeCollection
        {
            get => _voucherTypeCollection;
            set => SetProperty(ref _voucherTypeCollection, value);
        }

        private ObservableCollection<TaxPayerStatusBind> _taxPayerStatusCollection;
        public ObservableCollection<TaxPayerStatusBind> TaxPayerStatusCollection
        {
            get => _taxPayerStatusCollection;
            set => SetProperty(ref _taxPayerStatusCollection, value);
        }

        /// <summary>
        /// The unfiltered master list of withholding vouchers. LoadWitholdingVouchers copies
        /// subsets of it into the VAT and rent collections. It is a plain List, so changes to it
        /// raise no collection notifications.
        /// </summary>
        public List<WithholdingVouchersBind> WithHoldingVoucherCollection { get; set; }

        private ObservableCollection<WithholdingVouchersBind> _vATWithholdingVoucherCollection;
        public ObservableCollection<WithholdingVouchersBind> VATWithholdingVoucherCollection
        {
            get => _vATWithholdingVoucherCollection;
            set => SetProperty(ref _vATWithholdingVoucherCollection, value);
        }

        private ObservableCollection<WithholdingVouchersBind> _rentWithholdingVoucherCollection;
        public ObservableCollection<WithholdingVouchersBind> RentWithholdingVoucherCollection
        {
            get => _rentWithholdingVoucherCollection;
            set => SetProperty(ref _rentWithholdingVoucherCollection, value);
        }

        private ObservableCollection<WithholdingPercentVAT5Bind> _percentVAT5Collection;
        public ObservableCollection<WithholdingPercentVAT5Bind> PercentVAT5Collection
        {
            get => _percentVAT5Collection;
            set => SetProperty(ref _percentVAT5Collection, value);
        }

        private ObservableCollection<WithholdingPercentVAT10Bind> _percentVAT10Collection;
        public ObservableCollection<WithholdingPercentVAT10Bind> PercentVAT10Collection
        {
            get => _percentVAT10Collection;
            set => SetProperty(ref _percentVAT10Collection, value);
        }

        private ObservableCollection<WithholdingPercentRentBind> _percentRENTCollection;
        public ObservableCollection<WithholdingPercentRentBind> PercentRENTCollection
        {
            get => _percentRENTCollection;
            set => SetProperty(ref _percentRENTCollection, value);
        }


        #endregion

        /// <summary>
        /// Treats percent as a whole number: GetPercent(200000, 10) is 200000 * 0.10 = 20000.
        /// Decimal arithmetic keeps the result exact for these inputs.
        /// </summary>
        private decimal GetPercent(decimal value, decimal percent)
        {
            return value * (percent / 100);
        }

        /// <summary>
        /// Both voucher selections are reset before the lists are cleared. A status Id of 0 or less
        /// leaves both lists empty. Otherwise each list gets the master-list rows whose TaxType is
        /// "VAT" or "RENT" and whose TaxPayerStatusId matches.
        /// </summary>
        private void LoadWitholdingVouchers(int taxPayerStatusSelectedId)
        {
            VATWithholdingVoucherSelectedId = 0;
            RentWithholdingVoucherSelectedId = 0;
            VATWithholdingVoucherCollection.Clear();
            RentWithholdingVoucherCollection.Clear();
            if (taxPayerStatusSelectedId > 0)
            {
                var iva = WithHoldingVoucherCollection.Where(x => x.TaxType == "VAT" && x.TaxPayerStatusId == taxPayerStatusSelectedId).ToList();
                VATWithholdingVoucherCollection.AddRange(iva);

                var rent = WithHoldingVoucherCollection.Where(x => x.TaxType == "RENT" && x.TaxPayerStatusId == taxPayerStatusSelectedId).ToList();
                RentWithholdingVoucherCollection.AddRange(rent);
            }
        }

        private async void SearchInvoice()
        {
            // Replaces the shared _cancelTokenSource field, which Save also uses. The timeout
            // comes from the resources service, and when it elapses the await throws into the
            // catch below.
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // A result of 0 means no usable number was found, and it is rejected before IsBusy
                // is set. The return still passes through finally, which disposes the token
                // source.
                long invoicenum = NumericHelper.ExtractLongFromString(InvoiceNumImput);
                if (invoicenum == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.InvoiceNumberIsNotValid);
                    return;
                }

                // Builds the invoice report URL from base-class segments and the resource names at
                // the bottom of this class, with the invoice number as the path parameter.
                string path = $"{_prefix}{_version}/{_purchases}/{_invoice}/{invoicenum}/{_report}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<PurchaseRpt>(path, _variableService.Token, _cancelTokenSource.Token);

                var data = response.FirstOrDefault();

                // An empty response means no purchase has that number. A warning is shown and the
                // screen stays disabled.
                if (data == null)
                {
                    IsBusy = false;
                    _statusNotifyService.ShowWarning("numero de facura no se encuentra");
                    return;
                }

                // Reads the same first element as data. A purchase with any recorded withholding
                // is refused, so a withholding is built only for a purchase that has none.
                var withholdings = response.FirstOrDefault().PurchaseWithHoldingTaxes;


                if (withholdings.Count() > 0)
                {
                    IsBusy = false;
                    _statusNotifyService.ShowWarning("Ya existe retencion para esta factura!");
                    return;
                }


                // Editing is enabled only after the purchase has been copied into the bind. Clean
                // turns it off again.
                LoadPurchaseDetail(data);
                EnableControl = true;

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
        /// Copies the purchase header into the bind and derives the taxable splits from its detail
        /// lines. The bind's Id and PurchaseId both receive the purchase Id.
        /// </summary>
        private void LoadPurchaseDetail(PurchaseRpt p)
        {
            WithHoldingTax.Id = p.Id;
            WithHoldingTax.TenantId = p.TenantId;
            WithHoldingTax.PurchaseDate = p.PurchaseDate;
            WithHoldingTax.InvoiceNum = p.InvoiceNum;
            WithHoldingTax.OperationTypeId = p.OperationTypeId;
            WithHoldingTax.ProviderId = p.ProviderId;
            WithHoldingTax.PurchaseId = p.Id;
            WithHoldingTax.OperationTypeId = p.OperationTypeId;
            WithHoldingTax.MoneyId = p.MoneyId;
            WithHoldingTax.UserId = p.UserId;
            WithHoldingTax.ShopId = p.ShopId;
            WithHoldingTax.BoxId = p.BoxId;
            WithHoldingTax.CarrierId = p.CarrierId;
            WithHoldingTax.ImportExpence = p.ImportExpence;
            WithHoldingTax.ItsImport = p.ItsImport;
            WithHoldingTax.Exchange = p.Exchange;
            WithHoldingTax.Status = p.Status;
            WithHoldingTax.Note = p.Note;
            WithHoldingTax.Timbrado = p.Timbrado;
            WithHoldingTax.ProviderRuc = p.ProviderRuc;
            WithHoldingTax.ProviderName = p.ProviderName;
            WithHoldingTax.MoneyName = p.MoneyName;
            WithHoldingTax.ShopName = p.ShopName;
            WithHoldingTax.BoxName = p.BoxName;
            WithHoldingTax.UserName = "N/A";
            WithHoldingTax.OperationTypeName = p.OperationTypeName;
            WithHoldingTax.CarrierName = p.CarrierName;
            WithHoldingTax.MoneyISO4217 = p.MoneyISO4217;
            // The withholding condition is written to both Condition and WithholdingConditionSET,
            // and CreateWithholdingTax sends the latter as Condition.
            WithHoldingTax.Condition = p.WithholdingConditionSET;
            WithHoldingTax.WithholdingConditionSET = p.WithholdingConditionSET;
            WithHoldingTax.Total = p.Total;
            WithHoldingTax.TotalInvoice = p.Total;
            WithHoldingTax.TotalTax = p.TotalTax;
            WithHoldingTax.TaxTotal = p.TotalTax;
            // Lines are grouped by TaxRate: 0 is exempt, 1 to 5 counts as 5 percent VAT, and 10 or
            // more counts as 10 percent VAT. A rate such as 7 or a negative rate falls in no
            // group. For example, a line with Price 100 and Quantity 3 at rate 10 adds 300 to
            // TotalIva10.
            WithHoldingTax.TotalExenta = p.PurchaseDetails.Where(x => x.TaxRate == 0).Sum(x => x.Price * x.Quantity);
            WithHoldingTax.TotalIva5 = p.PurchaseDetails.Where(x => x.TaxRate >= 1 && x.TaxRate <= 5).Sum(x => x.Price * x.Quantity);
            WithHoldingTax.TotalIva10 = p.PurchaseDetails.Where(x => x.TaxRate >= 10).Sum(x => x.Price * x.Quantity);
            // The tax amounts multiply the per-unit TaxValue by Quantity. These sums become the
            // VAT retention bases when IsVat is switched on.
            WithHoldingTax.TaxIva5 = p.PurchaseDetails.Where(x => x.TaxRate >= 1 && x.TaxRate <= 5).Sum(x => x.TaxValue * x.Quantity);
            WithHoldingTax.TaxIva10 = p.PurchaseDetails.Where(x => x.TaxRate >= 10).Sum(x => x.TaxValue * x.Quantity);
            IsDollar = Convert.ToBoolean(p.MoneyISO4217 == "USD");
            // This setter runs after Exchange was copied from the purchase and overwrites it.
            // Exchange and ChangeType end as 0 for USD, which leaves the rate to be entered, and
            // as 1.0 for any other currency.
            ExchangeType = p.MoneyISO4217 == "USD" ? 0.0M : 1.0M;
        }

        /// <summary>
        /// Unlike the other loaders, this one creates its token source before the try block. Its
        /// path appends the literal 0 after _offset and 100 after _limit.
        /// </summary>
        private async void InitializeVoucherTypeCollection()
        {
            VoucherTypeCollection = [];
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                string path = $"{_prefix}{_version}/{_vourcherType}{_offset}/0{_limit}/{100}";
                IsBusy = true;

                var response = await _apiService.GetListAsync<VourcherTypeDto>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<VoucherTypeBind>>(response);
                // The result is mapped to bind objects and added to the existing instance created
                // at the top of the method. Views bound to that instance therefore see the new
                // rows without the property being replaced.
                VoucherTypeCollection.Clear();
                VoucherTypeCollection.AddRange(collection);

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


        private async void InitializeTaxPayerStatusCollection()
        {
            TaxPayerStatusCollection = [];
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // The same request pattern as the voucher types, for taxpayer statuses. The token
                // source is created inside the try, so a failure there still reaches the catch,
                // and finally disposes it only if it exists.
                string path = $"{_prefix}{_version}/{_taxpayerstatus}{_offset}/0{_limit}/{100}";
                IsBusy = true;

                var response = await _apiService.GetListAsync<TaxPayerStatusDto>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<TaxPayerStatusBind>>(response);
                TaxPayerStatusCollection.Clear();
                TaxPayerStatusCollection.AddRange(collection);

                IsBusy = false;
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

        private async void InitializeWithholdingVoucher()
        {
            WithHoldingVoucherCollection = [];
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // Asks for up to 200 rows after the _limit segment, instead of the 100 used for
                // voucher types and statuses. All rows go into the master list that
                // LoadWitholdingVouchers filters.
                string path = $"{_prefix}{_version}/{_withholdingvouchers}{_offset}/0{_limit}/{200}";
                IsBusy = true;

                var response = await _apiService.GetListAsync<WithholdingVoucherDto>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<WithholdingVouchersBind>>(response);
                WithHoldingVoucherCollection.Clear();
                WithHoldingVoucherCollection.AddRange(collection);

                IsBusy = false;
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

        private async void InitializeVAT5PercentsCollection()
        {
            PercentVAT5Collection = [];
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // The percentage lists come from sub-resources of the withholdingtax resource,
                // with no offset or limit segments.
                string path = $"{_prefix}{_version}/{_withholdingtax}/{_percentvat5}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<WithholdingPercentVAT5Dto>(path, _variableService.Token, cancelTokenSource.Token);

                var collection = _mapper.Map<List<WithholdingPercentVAT5Bind>>(response);
                PercentVAT5Collection.Clear();
                PercentVAT5Collection.AddRange(collection);

                IsBusy = false;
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

        private async void InitializeVAT10PercentsCollection()
        {
            PercentVAT10Collection = [];
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // Loads the 10 percent VAT rates that PercentVat10SelectId looks up. This runs
                // concurrently with the other loaders, and each one sets IsBusy independently.
                string path = $"{_prefix}{_version}/{_withholdingtax}/{_percentvat10}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<WithholdingPercentVAT10Dto>(path, _variableService.Token, cancelTokenSource.Token);

                var collection = _mapper.Map<List<WithholdingPercentVAT10Bind>>(response);
                PercentVAT10Collection.Clear();
                PercentVAT10Collection.AddRange(collection);

                IsBusy = false;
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

        private async void InitializeRentPercentCollection()
        {
            PercentRENTCollection = [];
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // Loads the rent rates that PercentRentSelectId looks up. If this fails, the list
                // stays empty and every rent selection resolves to a 0 retention.
                string path = $"{_prefix}{_version}/{_withholdingtax}/{_percentrent}";
                IsBusy = true;

                var response = await _apiService.GetListAsync<WithholdingPercentRentDto>(path, _variableService.Token, cancelTokenSource.Token);

                var collection = _mapper.Map<List<WithholdingPercentRentBind>>(response);
                PercentRENTCollection.Clear();
                PercentRENTCollection.AddRange(collection);

                IsBusy = false;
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
        /// The order matters. Switching IsVat and IsRent off zeroes the retentions through the
        /// percent setters. Setting TaxPayerStatusSelectedId to 0 empties both voucher lists.
        /// Setting ExchangeType to 1.0 restores both rate fields. ResetEntity is called on the bind
        /// only after all these setters have written into it.
        /// </summary>
        private void Clean()
        {
            InvoiceNumImput = "";
            RetentionDate = DateTime.Now;
            IsVat = false;
            IsRent = false;
            IsDollar = false;
            PercentVat5SelectId = 0;
            PercentVat10SelectId = 0;
            PercentRentSelectId = 0;
            VATWithholdingVoucherSelectedId = 0;
            RentWithholdingVoucherSelectedId = 0;
            TaxPayerStatusSelectedId = 0;
            VourcherTypeSelectedId = 0;
            BaseRetentionIva5 = 0;
            BaseRetentionIva10 = 0;
            BaseRetentionRenta = 0;
            ExchangeType = 1.0M;
            WithHoldingTax.ResetEntity();
            EnableControl = false;
        }

        private void Cancel()
        {
            // Clears the screen only when the confirmation returns OK. Any other answer leaves
            // every field untouched.
            MessageBoxResult d = _messageService.ShowConfirmation(Lang.IntendsToCancel, Lang.Cancel);

            if (d ==  MessageBoxResult.OK)
            {
                Clean();
            }
        }

        private async void Save()
        {
            // A zero grand total ends the save silently, before validation and without a message,
            // so the user must pick at least one percentage that yields a nonzero retention.
            if (WithHoldingTax.RetentionTotalGeneral == 0)
                return;

            var entity = CreateWithholdingTax(WithHoldingTax);

            // Validation runs against the DTO, not the bind. Only the first error's message is
            // shown.
            var result = _validator.Validate(entity);

            if (!result.IsValid)
            {
                var msg = result.Errors.FirstOrDefault();
                _statusNotifyService.ShowWarning(msg.ErrorMessage);
                return;
            }


            try
            {
                IsBusy = true;
                string path = _prefix + _version + "/" + _withholdingtax;
                // Reuses the shared _cancelTokenSource field, so a save and an invoice search must
                // not run at the same time.
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                var response = await _apiService.PostAsync(path, entity, _variableService.Token, _cancelTokenSource.Token);

                // A false result just clears the busy flag. No message is shown here, and the form
                // keeps its data so the user can try again.
                if (!response)
                {
                    IsBusy = false;
                    return;
                }
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                // After a successful post the whole form is reset, ready for the next invoice.
                Clean();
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

        private void ViewPurchase()
        {
            // Passes this view as the go-back target so that the purchase viewer returns to this
            // screen, and hands the purchase picked there to PurchaseCallBack.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(PurchaseWithholdingTaxView)).SetPassObject(NavParameter).SetCallBack(PurchaseCallBack))
                            .Navigate<VisualizePurchaseView>();
        }

        /// <summary>
        /// The picked purchase's number fills the invoice field and is searched, as typing it does.
        /// </summary>
        private void PurchaseCallBack(object? obj)
        {
            // Any other object type, including null, is ignored and the screen is unchanged.
            if (obj is PurchaseBind purchase)
            {
                // The custom format zero-pads to 13 digits in 3-3-7 groups, so 45 becomes
                // "000-000-0000045". SearchInvoice then extracts the number from that text again.
                InvoiceNumImput = purchase.InvoiceNum.ToString("000-000-0000000");
                SearchInvoice();
            }
        }

        /// <summary>
        /// Builds the posted DTO from the bind's withholding fields only. Id is fixed at 0, whereas
        /// the bind's Id holds the purchase Id. Condition is taken from WithholdingConditionSET,
        /// and header names such as ProviderName are not sent.
        /// </summary>
        private PurchaseWithHoldingTaxDto CreateWithholdingTax(WithHoldingTaxBind w)
        {
            return new PurchaseWithHoldingTaxDto
            {
                ChangeType = w.ChangeType,
                TenantId = w.TenantId,
                ConceptRetentionRenta = w.ConceptRetentionRenta,
                ConceptRetentionTaxIva = w.ConceptRetentionTaxIva,
                Condition = w.WithholdingConditionSET,
                DateRetention = w.DateRetention,
                Id = 0,
                IsRetentionIVA = w.IsRetentionIVA,
                IsRetentionRenta = w.IsRetentionRenta,
                MoneyISO4217 = w.MoneyISO4217,
                PurchaseId = w.PurchaseId,
                RetentionCabeza = w.RetentionCabeza,
                RetentionIva10 = w.RetentionIva10,
                RetentionIva5 = w.RetentionIva5,
                RetentionPercentIva10 = w.RetentionPercentIva10,
                RetentionPercentIva5 = w.RetentionPercentIva5,
                RetentionPercentRenta = w.RetentionPercentRenta,
                RetentionRenta = w.RetentionRenta,
                RetentionTonelada = w.RetentionTonelada,
                RetentionTotalGeneral = w.RetentionTotalGeneral,
                TaxIva10 = w.TaxIva10,
                TaxIva5 = w.TaxIva5,
                TaxPayerStatus = w.TaxPayerStatus,
                TaxTotal = w.TaxTotal,
                TipoComprobanteId = w.TipoComprobanteId,
                TotalExenta = w.TotalExenta,
                TotalInvoice = w.TotalInvoice,
                TotalIva10 = w.TotalIva10,
                TotalIva5 = w.TotalIva5,
            };
        }

        /// <summary>
        /// Runs the base navigation handling first, then publishes this screen's title to the top
        /// bar on every visit.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }

        #region rest-api
        /// <summary>
        /// Resource segments joined with the base-class prefix, version, offset and limit values to
        /// form the request URLs above.
        /// </summary>
        private readonly string _vourcherType = "vourchertype";
        private readonly string _taxpayerstatus = "taxpayerstatus";
        private readonly string _withholdingvouchers = "withholdingvouchers";
        private readonly string _withholdingtax = "withholdingtax";
        private readonly string _percentvat5 = "percentvat5";
        private readonly string _percentvat10 = "percentvat10";
        private readonly string _percentrent = "percentrent";
        private readonly string _purchases = "purchases";
        private readonly string _invoice = "invoice";
        private readonly string _report = "report";

        /// <summary>
        /// Checks the DTO built by CreateWithholdingTax, through its IPurchaseWithHoldingTax
        /// interface, before Save posts it.
        /// </summary>
        private readonly FluentValidation.IValidator<Utility.Models.InterfaceEntity.IPurchaseWithHoldingTax> _validator;

        #endregion

    }
}
