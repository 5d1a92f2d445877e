/*
 * Edits the single stored point-of-sale setting record. The page opens read-only: Edit switches
 * EnableControl on and copies the first stored record into PosSettingBind. Save writes the bound
 * values back, updating when any record exists and otherwise inserting one under a new Guid. Save
 * and a confirmed Cancel both blank the fields and lock the form again. The four print-format
 * lists are built once from enums, while the sale-document list is fetched from the API each time
 * the page is navigated to.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using Freedom.Core;
using Freedom.Core.CoreInterface;
using Freedom.Core.Enums;
using Freedom.Core.SQLiteGenericRepository;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.MainViews
{
    public class PosSettingViewModel : BaseViewModel
    {
        private readonly IPostSettingRepository _postSettingRepository;
        private readonly ILocalizeResource _localize;
        private readonly IPrintDialogService _printDialogService;

        PosSettingBind _posSettingBind;
        ObservableCollection<PosDocumentBind> _posDocumentCollection;
        ObservableCollection<EnumItemBind>? _printFormatInvoiceCollection;
        ObservableCollection<EnumItemBind>? _printFormatIntControlCollection;
        ObservableCollection<EnumItemBind>? _printFormatReceiptCollection;
        ObservableCollection<EnumItemBind>? _printFormatPreSaleCollection;

        public PosSettingViewModel(IPostSettingRepository postSettingRepository, IPrintDialogService printDialogService)
        {
            PageTitle = new PageTitle(Lang.PointOfSaleSetup, MaterialDesignIcons.MonitorAccount);
            // Starts empty so LoadComboCollection can Clear and AddRange on every navigation
            // without a null check.
            PosDocumentCollection = [];
            _postSettingRepository = postSettingRepository;
            _printDialogService = printDialogService;

            // An empty bind gives the form's bindings a target before Edit loads any stored
            // values.
            PosSettingBind = new PosSettingBind();

            SearchPrinterCommand = new RelayCommand<string>(SearchPrinter);
            EditCommand = new RelayCommand(Edit);
            CancelCommand = new RelayCommand(Cancel);

            SaveCommand = new RelayCommand(Save);

            // The enum lists are filled once per view model instance, unlike the document list,
            // which is reloaded on each navigation.
            LoadCollections();
        }

        private void LoadCollections()
        {
            PrintFormatInvoiceCollection = [];
            PrintFormatIntControlCollection = [];
            PrintFormatReceiptCollection = [];
            PrintFormatPreSaleCollection = [];

            // Each enum member becomes an item whose Id is its integer value, the same number kept
            // in the matching PrintFormat...Id field, so a stored 2 selects the member whose value
            // is 2. Enum.GetValues yields the members ordered by value.
            PrintFormatInvoiceCollection.AddRange(Enum.GetValues(typeof(EnumPrintFormatInvoice)).Cast<EnumPrintFormatInvoice>()
                .Select(e => new EnumItemBind
                {
                    Id = (int)e,
                    Description = EnumHelper.GetEnumDescription(e)
                }));

            PrintFormatIntControlCollection.AddRange(Enum.GetValues(typeof(EnumPrintFormatInternalControl)).Cast<EnumPrintFormatInternalControl>()
                .Select(e => new EnumItemBind
                {
                    Id = (int)e,
                    Description = EnumHelper.GetEnumDescription(e)
                }));

            PrintFormatReceiptCollection.AddRange(Enum.GetValues(typeof(EnumPrintFormatReceipt)).Cast<EnumPrintFormatReceipt>()
                .Select(e => new EnumItemBind
                {
                    Id = (int)e,
                    Description = EnumHelper.GetEnumDescription(e)
                }));

            PrintFormatPreSaleCollection.AddRange(Enum.GetValues(typeof(EnumPrintFormatPreSale)).Cast<EnumPrintFormatPreSale>()
                .Select(e => new EnumItemBind
                {
                    Id = (int)e,
                    Description = EnumHelper.GetEnumDescription(e)
                }));
        }

        public ICommand SearchPrinterCommand { get; set; }
        public ICommand EditCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// The form binds to this one instance, and Edit, ClearItems and SearchPrinter change its
        /// fields in place rather than replacing it.
        /// </summary>
        public PosSettingBind PosSettingBind
        {
            get { return _posSettingBind; }
            set { SetProperty(ref _posSettingBind, value); }
        }

        public ObservableCollection<PosDocumentBind> PosDocumentCollection
        {
            get { return _posDocumentCollection; }
            set { SetProperty(ref _posDocumentCollection, value); }
        }

        public ObservableCollection<EnumItemBind>? PrintFormatInvoiceCollection
        {
            get { return _printFormatInvoiceCollection; }
            set { SetProperty(ref _printFormatInvoiceCollection, value); }
        }

        public ObservableCollection<EnumItemBind>? PrintFormatIntControlCollection
        {
            get { return _printFormatIntControlCollection; }
            set { SetProperty(ref _printFormatIntControlCollection, value); }
        }

        public ObservableCollection<EnumItemBind>? PrintFormatReceiptCollection
        {
            get { return _printFormatReceiptCollection; }
            set { SetProperty(ref _printFormatReceiptCollection, value); }
        }

        public ObservableCollection<EnumItemBind>? PrintFormatPreSaleCollection
        {
            get { return _printFormatPreSaleCollection; }
            set { SetProperty(ref _printFormatPreSaleCollection, value); }
        }

        /// <summary>
        /// The command parameter chooses which printer field receives the chosen name. The dialog
        /// is shown before the switch, so an unrecognised key still opens it but the result is
        /// discarded.
        /// </summary>
        private void SearchPrinter(string obj)
        {
            var printerName = _printDialogService.GetPrinterName();

            switch (obj)
            {
                case "INVOICE":
                    PosSettingBind.InvoicePrinter = printerName;
                    break;
                case "SALENOTE":
                    PosSettingBind.SaleNotePrinter = printerName;
                    break;
                case "PRESALENOTE":
                    PosSettingBind.PreSaleNotePrinter = printerName;
                    break;

                default:
                    break;
            }
        }

        private void Save()
        {
            // Save does nothing unless Edit has switched the form on, so a save fired while the
            // form is read-only writes nothing.
            if (!EnableControl) return;

            // Takes a snapshot of the bound values. The Id is whatever Edit last copied from the
            // stored record.
            var data = new PosSetting
            {
                Id = PosSettingBind.Id,
                InvoicePrinter = PosSettingBind.InvoicePrinter,
                IsSaleImputQuantity = PosSettingBind.IsSaleImputQuantity,
                SaleNotePrinter = PosSettingBind.SaleNotePrinter,
                TermTypeDefault = PosSettingBind.TermTypeDefault,
                PosDocumentId = PosSettingBind.PosDocumentId,
                
                PrintFormatControlInternoId = PosSettingBind.PrintFormatControlInternoId,
                PrintFormatInvoiceId = PosSettingBind.PrintFormatInvoiceId,
                PrintFormatReceiptId = PosSettingBind.PrintFormatReceiptId,
                PreSaleNotePrinter = PosSettingBind.PreSaleNotePrinter,
                PrintFormatPreSaleId = PosSettingBind.PrintFormatPreSaleId,
            };

            // The store is handled as holding at most one record. On the first save the count is
            // 0, so Insert runs; once a row exists the count is 1, so Update runs.
            var count = _postSettingRepository.GetAll().Count();

            if (count > 0)
            {
                _postSettingRepository.Update(data);
            }
            else
            {
                data.Id = Guid.NewGuid();
                _postSettingRepository.Insert(data);
            }

            // This runs only after Update or Insert has returned. The form is then blanked and
            // stays locked until Edit reloads it.
            _variableService.ReloadPosSetting();
            ClearItems();
            EnableControl = false;
        }

        private void Cancel()
        {
            // Only an OK answer discards the edits; any other result leaves the form editable with
            // its current values.
            var value = _messageService.ShowConfirmation(Lang.IntendsToCancel);

            if (value == MessageBoxResult.OK)
            {
                ClearItems();
                EnableControl = false;
            }
        }

        /// <summary>
        /// Blanks every field except Id, so the previous record's Id stays in the bind until Edit
        /// overwrites it.
        /// </summary>
        private void ClearItems()
        {
            PosSettingBind.SaleNotePrinter = "";
            PosSettingBind.InvoicePrinter = "";
            PosSettingBind.IsSaleImputQuantity = false;
            PosSettingBind.PosDocumentId = 0;
            PosSettingBind.TermTypeDefault = "";

            PosSettingBind.PrintFormatInvoiceId = 0;
            PosSettingBind.PrintFormatControlInternoId = 0;
            PosSettingBind.PrintFormatReceiptId = 0;
            PosSettingBind.PreSaleNotePrinter = "";
            PosSettingBind.PrintFormatPreSaleId = 0;
        }

        private void Edit()
        {
            // Controls are enabled even when no record is stored, so a first-time user fills an
            // empty form and Save then inserts it.
            EnableControl = true;

            var data = _postSettingRepository.GetAll().ToList();

            if (data == null) return;

            // Only the first stored record is shown; any further rows are ignored.
            var posSetting = data.FirstOrDefault();

            if (posSetting == null) return;

            PosSettingBind.Id = posSetting.Id;
            PosSettingBind.InvoicePrinter = posSetting.InvoicePrinter;
            PosSettingBind.SaleNotePrinter = posSetting.SaleNotePrinter;
            PosSettingBind.IsSaleImputQuantity = posSetting.IsSaleImputQuantity;
            PosSettingBind.TermTypeDefault = posSetting.TermTypeDefault;
            PosSettingBind.PosDocumentId = posSetting.PosDocumentId;
            PosSettingBind.PrintFormatInvoiceId = posSetting.PrintFormatInvoiceId;
            PosSettingBind.PrintFormatReceiptId = posSetting.PrintFormatReceiptId;
            PosSettingBind.PrintFormatControlInternoId = posSetting.PrintFormatControlInternoId;
            PosSettingBind.PreSaleNotePrinter = posSetting.PreSaleNotePrinter;
            PosSettingBind.PrintFormatPreSaleId = posSetting.PrintFormatPreSaleId;
        }

        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            // Pushes this page's title to the top bar each time the page is shown.
            _topBarService.SetPageTitle(PageTitle);

            // This call is not awaited because LoadComboCollection is async void. Navigation
            // returns before the document list arrives, and load errors are shown through the
            // status notifier instead of propagating.
            LoadComboCollection();
        }

        private async void LoadComboCollection()
        {
            // Each load gets a new token source that cancels itself after the configured interval.
            // If the request honours the token, a timeout ends up in the catch below.
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                // The route is built from base-class segments plus the configured item limit.
                var path = $@"{_prefix}{_version}/PosDocuments{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}";
                IsBusy = true;

                // The result is mapped before the bound collection is touched, so a failed request
                // or mapping leaves the previous list in place.
                IEnumerable<PosDocumentRTO> resultCollection = await _apiService.GetListAsync<PosDocumentRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collP = _mapper.Map<List<PosDocumentBind>>(resultCollection);

                // The selected document is cleared while the list is replaced and restored
                // afterwards, so any document id set earlier by Edit is kept and shown again.
                var posDocumentId = PosSettingBind.PosDocumentId;
                PosSettingBind.PosDocumentId = 0;
                PosDocumentCollection.Clear();

                // Documents are shown sorted by name.
                PosDocumentCollection.AddRange(collP.OrderBy(x => x.Name));
                PosSettingBind.PosDocumentId = posDocumentId;

                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                // Runs on success and failure alike, so each load's token source is released
                // before the next navigation creates another.
                cancelTokenSource.Dispose();
            }
        }
    }
}
