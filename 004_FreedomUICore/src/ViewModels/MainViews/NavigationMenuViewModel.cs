/*
 * Builds a fixed catalogue of menu entries, each pairing a localized name, an icon, a view type
 * and a group, and shows one group at a time in the bound list. Group changes arrive as
 * SidebarMessage broadcasts and go through LoadByGroupType, which also handles the cases that do
 * not fill the list: toggling the menu's visibility, going home and opening the web host. A search
 * replaces the list with matches drawn from every group, and clearing the search returns to the
 * process group shown at start. Chosen entries open through the inherited navigation service,
 * while logout and the web host use the injected shell service.
 */
namespace Freedom.UICore.ViewModels.MainViews
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using Freedom.Frontend.FontIcons;
    using Freedom.UICore.BaseClass;
    using Freedom.UICore.Enums;
    using Freedom.UICore.Interface;
    using Freedom.UICore.Models;
    using Freedom.UICore.SendingMessages;
    using Freedom.UICore.Views.FilesViews;
    using Freedom.UICore.Views.MainViews;
    using Freedom.UICore.Views.ProcessViews;
    using Freedom.UICore.Views.ReportViews;
    using Freedom.UICore.Views.ShellViews;
    using Freedom.Utility;
    using Freedom.Utility.Langs;

    /// <summary>
    /// Relies on BaseViewModel for SetProperty and for the _navigationService, _messageService and
    /// _focusService members used below. None of these are declared in this class, so they must be
    /// inherited.
    /// </summary>
    public class NavigationMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for the list the view shows. Every group change and every search clears
        /// and refills this collection in place, so bindings keep the same object unless
        /// MenuItemSelected itself is reassigned.
        /// </summary>
        private ObservableCollection<NavigationMenuItem> _menuItemSelected;
        /// <summary>
        /// Holds the search box text. It is read only when SearchMenuCommand runs, so typing alone
        /// never filters the list.
        /// </summary>
        private string _searchText;
        /// <summary>
        /// Starts true in the constructor. Only the menu case of LoadByGroupType flips it
        /// afterwards.
        /// </summary>
        private bool _menuVisibility;
        /// <summary>
        /// Kept apart from the inherited _navigationService. Menu entries and HomeView go through
        /// that inherited service, while LoginView and BlazorHostView go through this one, and
        /// logout resets both.
        /// </summary>
        private readonly IShellNavigationService _shellNavigationService;

        public NavigationMenuViewModel(IShellNavigationService shellNavigationService)
        {
            // Discarded almost at once, because LoadMenuCollection assigns a new list of its own.
            this.MenuItems = new List<NavigationMenuItem>();
            // Must exist before LoadByGroupType runs two lines below. Every list case calls Clear
            // on this collection and would throw on null.
            this.MenuItemSelected = new ObservableCollection<NavigationMenuItem>();
            this.LoadMenuCollection();
            // Runs before _shellNavigationService is assigned. That is harmless for process, which
            // never touches the field, but starting with webUI here would dereference null.
            this.LoadByGroupType(SidebarTypeEnum.process);
            this._sendMessageToken = Guid.NewGuid().ToString();
            this.NavigationCommand = new RelayCommand<NavigationMenuItem>(this.Navigation);
            this.SearchMenuCommand = new RelayCommand(this.Search);
            this.ClearTextCommand = new RelayCommand(this.ClearText);
            this.LogoutCommand = new RelayCommand(this.Logout);
            // The initial process load never touches visibility, so the menu always starts
            // visible.
            this.MenuVisibility = true;
            // WeakReferenceMessenger holds the recipient weakly. Each SidebarMessage sent on the
            // default channel reloads the list or triggers the matching special case.
            WeakReferenceMessenger.Default.Register<SidebarMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // The value is turned into text and parsed back. A member name such as
                    // "banks", or a number in text form, is accepted. Any other text makes
                    // Enum.Parse throw inside the handler. A number matching no case, for example
                    // 999, parses without error and then falls through the switch with no effect.
                    var groupType = Enum.Parse<SidebarTypeEnum>(m.Value.ToString());
                    this.LoadByGroupType(groupType);
                }
            });
            // Assigned here, after the first LoadByGroupType call. Only webUI and logout read it,
            // and neither can run before the constructor returns.
            this._shellNavigationService = shellNavigationService;
            // The command parameter, a control name taken from the binding, is passed on to
            // MoveFocus.
            this.MoveFocusCommand = new RelayCommand<string>(this.MoveFocus);
        }

        /// <summary>
        /// All commands are created once in the constructor. Their private setters keep them fixed
        /// for the view's bindings.
        /// </summary>
        public ICommand NavigationCommand { get; private set; }

        public ICommand ClearTextCommand { get; private set; }

        public ICommand SearchMenuCommand { get; private set; }

        public ICommand LogoutCommand { get; private set; }

        public ICommand MoveFocusCommand { get; private set; }

        public string SearchText
        {
            get => this._searchText;
            // Storing the text does not trigger a search; Search reads the current value when the
            // command fires.
            set => this.SetProperty(ref this._searchText, value);
        }

        public bool MenuVisibility
        {
            get => this._menuVisibility;
            // Goes through SetProperty so a toggle from the menu case reaches any bound view.
            set => this.SetProperty(ref this._menuVisibility, value);
        }

        /// <summary>
        /// Full catalogue across all groups. Filtering and searching only read from it, so entries
        /// stay in the order they were added here.
        /// </summary>
        public List<NavigationMenuItem> MenuItems { get; set; }

        public ObservableCollection<NavigationMenuItem> MenuItemSelected
        {
            get => this._menuItemSelected;
            set => this.SetProperty(ref this._menuItemSelected, value);
        }

        /// <summary>
        /// Hands the control name from the command parameter to the inherited focus service's
        /// SetListboxFocus. No check is made on the name here.
        /// </summary>
        private void MoveFocus(string controlName)
        {
            this._focusService.SetListboxFocus(controlName);
        }

        /// <summary>
        /// Creates every entry in one place. The group given as the last argument decides where an
        /// entry appears: LoadByGroupType compares each item's GroupType with the group enum's
        /// name.
        /// </summary>
        private void LoadMenuCollection()
        {
            // Starting from a new list means a second call rebuilds the catalogue instead of
            // duplicating entries.
            this.MenuItems = new List<NavigationMenuItem>();

            this.MenuItems.Add(new NavigationMenuItem(Lang.AuthorizedStaff, MaterialDesignIcons.AccountTieHatOutline, typeof(AuthorizedStaffView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.AuthorizingOfficer, MaterialDesignIcons.AccountCowboyHatOutline, typeof(AuthorizingOfficerView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Apply, MaterialDesignIcons.ApplicationImport, typeof(ApplyView), SidebarTypeEnum.files));
            // This entry and several below share PageInConstructionView. Choosing any of them
            // opens that same view type, whatever name was clicked.
            this.MenuItems.Add(new NavigationMenuItem(Lang.BanknotesDenomination, MaterialDesignIcons.Cash100, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Box, MaterialDesignIcons.CashRegister, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Branch, MaterialDesignIcons.AccountTieHat, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Brand, MaterialDesignIcons.RegisteredTrademark, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Carrier, MaterialDesignIcons.TruckFast, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Category, MaterialDesignIcons.AccountGroup, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Cities, MaterialDesignIcons.City, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Company, MaterialDesignIcons.OfficeBuildingCogOutline, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Countries, MaterialDesignIcons.Flag, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Customer, MaterialDesignIcons.AccountMultiple, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.CustomerAccount, MaterialDesignIcons.BadgeAccountHorizontalOutline, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Group, MaterialDesignIcons.Group, typeof(GroupView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Measure, MaterialDesignIcons.WeightKilogram, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Money, MaterialDesignIcons.CashMultiple, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.OperationType, MaterialDesignIcons.Gavel, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Package, MaterialDesignIcons.BottleSodaClassic, typeof(PackageView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PaymentType, MaterialDesignIcons.CreditCardMarkerOutline, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Priority, MaterialDesignIcons.AlertBoxOutline, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Product, MaterialDesignIcons.LightbulbOnOutline, typeof(ProductView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Drug, MaterialDesignIcons.Pill, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.WayAdmin, MaterialDesignIcons.Needle, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Provider, MaterialDesignIcons.AccountTie, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ProviderType, MaterialDesignIcons.BriefcaseAccount, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ReturnReason, MaterialDesignIcons.ClockEnd, typeof(ReasonReturnView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Route, MaterialDesignIcons.Highway, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Sector, MaterialDesignIcons.VectorIntersection, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Shop, MaterialDesignIcons.Store, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.SourceProduct, MaterialDesignIcons.AirplaneLanding, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.State, MaterialDesignIcons.FileImageMarker, typeof(StateView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.SubGroup, MaterialDesignIcons.SelectGroup, typeof(SubGroupView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Town, MaterialDesignIcons.HomeCity, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.TypeOfExpenses, MaterialDesignIcons.CreditCardClockOutline, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Vehicle, MaterialDesignIcons.TruckCargoContainer, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Zone, MaterialDesignIcons.Lan, typeof(PageInConstructionView), SidebarTypeEnum.files));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Person, MaterialDesignIcons.Account, typeof(PageInConstructionView), SidebarTypeEnum.files));

            // Process entries form the default list shown by the constructor, by ClearText and by
            // the home case.
            this.MenuItems.Add(new NavigationMenuItem(Lang.Consumption, MaterialDesignIcons.FoodForkDrink, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Expence, MaterialDesignIcons.Coffee, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Inventory, MaterialDesignIcons.PackageVariantClosed, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PriceTag, MaterialDesignIcons.Tag, typeof(PriceTagView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ModifyProductPrice, MaterialDesignIcons.TagTextOutline, typeof(SalePriceView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Purchase, MaterialDesignIcons.TruckDeliveryOutline, typeof(PurchaseView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PurchaseOrder, MaterialDesignIcons.CartPlus, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.TaxWithholding, MaterialDesignIcons.NewspaperPlus, typeof(PurchaseWithholdingTaxView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ProviderCreditNote, MaterialDesignIcons.TruckRemoveOutline, typeof(PurchaseReturnView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Sales, MaterialDesignIcons.CartVariant, typeof(SalesView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.SalesOrder, MaterialDesignIcons.NoteEditOutline, typeof(SaleOrderView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.SaleExpress, MaterialDesignIcons.CartOutline, typeof(SaleExpressView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PreSale, MaterialDesignIcons.Cart, typeof(SaleOrderView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.CustomerCreditNote, MaterialDesignIcons.CartRemove, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.TransferProduct, MaterialDesignIcons.Transfer, typeof(PageInConstructionView), SidebarTypeEnum.process));
            this.MenuItems.Add(new NavigationMenuItem(Lang.StockModification, MaterialDesignIcons.ViewGridPlus, typeof(AlterStockView), SidebarTypeEnum.process));
            // These four entries belong to administration even though they sit after the process
            // entries. The shown order always comes from sorting by Name, never from the order of
            // these calls.
            this.MenuItems.Add(new NavigationMenuItem(Lang.CustomerPayment, MaterialDesignIcons.AccountCash, typeof(CustomerPaymentView), SidebarTypeEnum.administration));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ProviderPayment, MaterialDesignIcons.CalendarTextOutline, typeof(ProviderPaymentView), SidebarTypeEnum.administration));


            this.MenuItems.Add(new NavigationMenuItem(Lang.GrantLoans, MaterialDesignIcons.CalendarAccount, typeof(CustomerLoansView), SidebarTypeEnum.administration));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ReceiveLoans, MaterialDesignIcons.CalendarStar, typeof(ProviderLoansView), SidebarTypeEnum.administration));


            // Most report entries point to PageInConstructionView. Only CustomerDebtsView and
            // VisualizeCustomerPaymentView are distinct screens in this group.
            this.MenuItems.Add(new NavigationMenuItem(Lang.UnfilledOrders, MaterialDesignIcons.CartMinus, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.CustomerDebtsReport, MaterialDesignIcons.AccountClockOutline, typeof(CustomerDebtsView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.CustomerPaymentReport, MaterialDesignIcons.CashCheck, typeof(VisualizeCustomerPaymentView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.InventoryReport, MaterialDesignIcons.ChartTree, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Kardex, MaterialDesignIcons.ClipboardTextSearchOutline, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PriceList, MaterialDesignIcons.TextBoxMultipleOutline, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ProviderDebtReport, MaterialDesignIcons.CalendarClockOutline, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ProviderPaymentReport, MaterialDesignIcons.ChartBoxOutline, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.PurchaseReport, MaterialDesignIcons.ArchiveClock, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.SalesReport, MaterialDesignIcons.ChartBar, typeof(PageInConstructionView), SidebarTypeEnum.reports));
            this.MenuItems.Add(new NavigationMenuItem(Lang.TransferReport, MaterialDesignIcons.FileSwap, typeof(PageInConstructionView), SidebarTypeEnum.reports));

            this.MenuItems.Add(new NavigationMenuItem(Lang.AccountStatement, MaterialDesignIcons.ChartBoxOutline, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Bank, MaterialDesignIcons.Bank, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankAccount, MaterialDesignIcons.CardAccountDetails, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankAccountType, MaterialDesignIcons.CommentBookmark, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankDeposit, MaterialDesignIcons.BankTransferIn, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankDepositReport, MaterialDesignIcons.LayersTripleOutline, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankExtraction, MaterialDesignIcons.BankTransferOut, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankExtractionReport, MaterialDesignIcons.ScriptTextPlayOutline, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BankExtractionType, MaterialDesignIcons.CommentArrowLeft, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BouncedCheck, MaterialDesignIcons.CardBulletedOffOutline, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Cards, MaterialDesignIcons.CreditCard, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ReleaseCheck, MaterialDesignIcons.UploadMultiple, typeof(PageInConstructionView), SidebarTypeEnum.banks));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Transfers, MaterialDesignIcons.BankTransfer, typeof(PageInConstructionView), SidebarTypeEnum.banks));

            this.MenuItems.Add(new NavigationMenuItem(Lang.Employee, MaterialDesignIcons.AccountHardHat, typeof(PageInConstructionView), SidebarTypeEnum.employees));
            this.MenuItems.Add(new NavigationMenuItem(Lang.Job_Position, MaterialDesignIcons.BadgeAccount, typeof(PageInConstructionView), SidebarTypeEnum.employees));
            this.MenuItems.Add(new NavigationMenuItem(Lang.job_Sectors, MaterialDesignIcons.AccountSwitch, typeof(PageInConstructionView), SidebarTypeEnum.employees));

            this.MenuItems.Add(new NavigationMenuItem(Lang.User, MaterialDesignIcons.Account, typeof(PageInConstructionView), SidebarTypeEnum.users));
            this.MenuItems.Add(new NavigationMenuItem(Lang.UserSetting, MaterialDesignIcons.AccountCog, typeof(PageInConstructionView), SidebarTypeEnum.users));

            // No entry uses the production or services groups. Selecting either group therefore
            // shows an empty list unless MenuItems is changed elsewhere.
            this.MenuItems.Add(new NavigationMenuItem(Lang.PointOfSaleSetup, MaterialDesignIcons.MonitorAccount, typeof(PosSettingView), SidebarTypeEnum.settings));
            this.MenuItems.Add(new NavigationMenuItem(Lang.POSdocument, MaterialDesignIcons.CloudPrintOutline, typeof(PageInConstructionView), SidebarTypeEnum.settings));
            this.MenuItems.Add(new NavigationMenuItem(Lang.BoxSetting, MaterialDesignIcons.StoreClockOutline, typeof(BoxSettingView), SidebarTypeEnum.settings));
            this.MenuItems.Add(new NavigationMenuItem(Lang.ShopRule, MaterialDesignIcons.StoreCog, typeof(PageInConstructionView), SidebarTypeEnum.settings));
        }

        /// <summary>
        /// Asks for confirmation and logs out only when the dialog returns OK.
        /// </summary>
        private void Logout()
        {
            var result = this._messageService.ShowConfirmation(Lang.LogoutQuestions, Lang.Logout);

            // Cancel, or any other result, leaves views and navigation untouched.
            if (result == MessageBoxResult.OK)
            {
                // Both navigation services are reset before LoginView is shown. The shell then
                // switches to the login screen only after the menu's screen history and its own
                // have been reset.
                this._navigationService.ResetViews();
                this._shellNavigationService.ResetViews();
                this._shellNavigationService.Navigate<LoginView>();
            }
        }

        /// <summary>
        /// Empties the search box and reloads the process group. This is the group shown at start,
        /// not whichever group was open before the search.
        /// </summary>
        private void ClearText()
        {
            this.SearchText = string.Empty;
            this.LoadByGroupType(SidebarTypeEnum.process);
        }

        /// <summary>
        /// Searches all groups at once, so results can mix entries from files, reports, banks and
        /// others, sorted by Name.
        /// </summary>
        private void Search()
        {
            // Null or empty text returns at once, leaving the list as it was, whether that was a
            // group or earlier results. Whitespace is not empty, so " " searches for names
            // containing a space.
            if (string.IsNullOrEmpty(this.SearchText)) return;
            this.MenuItemSelected.Clear();
            // Both sides are lowered before Contains, so matching ignores case. For example, "PAY"
            // matches any name containing "pay". Names come from Lang, so results depend on the
            // current language's strings.
            this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.Name.ToLower().Contains(this.SearchText.ToLower())).OrderBy(x => x.Name));
        }

        /// <summary>
        /// Uses one switch for both list filters and special actions. Most cases replace the list
        /// with one group's entries, while menu, home and webUI act on visibility or navigation. A
        /// value with no case does nothing.
        /// </summary>
        private void LoadByGroupType(SidebarTypeEnum ens)
        {
            switch (ens)
            {
                case SidebarTypeEnum.menu:
                    // Flips visibility only. The list is left exactly as it was, so the same group
                    // reappears when the menu is shown again.
                    this.MenuVisibility = !this.MenuVisibility;
                    break;

                case SidebarTypeEnum.home:
                    this.MenuItemSelected.Clear();
                    // Home reuses the process list rather than a group of its own, then sends the
                    // inherited navigation service to HomeView. The list is filled before
                    // navigating.
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.process.ToString()).OrderBy(x => x.Name));
                    this._navigationService.Navigate<HomeView>();
                    break;

                case SidebarTypeEnum.files:
                    this.MenuItemSelected.Clear();
                    // An item appears here only when its GroupType string equals the enum name.
                    // For example, files matches the string "files", so an item stored with any
                    // other text never shows under this group.
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.files.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.process:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.process.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.administration:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.administration.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.reports:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.reports.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.banks:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.banks.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.production:
                    this.MenuItemSelected.Clear();
                    // No catalogue entry uses production, so this case yields an empty list.
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.production.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.employees:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.employees.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.services:
                    this.MenuItemSelected.Clear();
                    // Like production, services has no entries and shows an empty list.
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.services.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.users:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.users.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.settings:
                    this.MenuItemSelected.Clear();
                    this.MenuItemSelected.AddRange(this.MenuItems.Where(x => x.GroupType == SidebarTypeEnum.settings.ToString()).OrderBy(x => x.Name));
                    break;

                case SidebarTypeEnum.webUI:
                    // Changes the shell's content through the shell service and leaves the menu
                    // list unchanged. This is the only group case that uses
                    // _shellNavigationService.
                    this._shellNavigationService.Navigate<BlazorHostView>();
                    break;
            }
        }

        /// <summary>
        /// Every menu entry opens through this one call. The entry's PageType decides which view
        /// the inherited navigation service shows, and the same SetMaxItemSelect(1) callback is
        /// passed for all of them. A null item throws when PageType is read.
        /// </summary>
        private void Navigation(NavigationMenuItem menuItem)
        {
            this._navigationService.HavingParameter(x => x.SetMaxItemSelect(1)).Navigate(menuItem.PageType, null);
        }
    }
}
