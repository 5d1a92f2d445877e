/*
 * Builds the home page's three sets of navigation tiles (carousel, master-data files and
 * processes) and sends the user to a tile's view when it is chosen. Each NavigationHomeItem pairs
 * a localized title, an icon, a target view type and a description. The constructor creates the
 * empty collections and wires NavigationCommand, then fills them, so the lists are complete before
 * any view binds to them. Choosing a tile runs the command, which hands the tile's view type to
 * the navigation service. On each arrival at the page, its title is broadcast through the
 * weak-reference messenger.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.UICore.Models.NavigatorModel;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.ViewModels.FilesViews;
using Freedom.UICore.ViewModels.ProcessViews;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.MainViews;

/// <summary>
/// View model behind the home page; it holds no data beyond the tile lists and the page title.
/// </summary>
public class HomeViewModel : BaseViewModel
{
    #region Attributes
    /// <summary>
    /// Backing field for CarouselItems; it is written only through the property so SetProperty can
    /// report the change.
    /// </summary>
    private ObservableCollection<NavigationHomeItem> _carouselItems;
    /// <summary>
    /// Backing field for FilesItemCollection, holding the master-data tiles in title order.
    /// </summary>
    private ObservableCollection<NavigationHomeItem> _filesItemCollection;
    /// <summary>
    /// Backing field for ProcessItemCollection, holding the process tiles in title order.
    /// </summary>
    private ObservableCollection<NavigationHomeItem> _processItemCollection;
    #endregion

    /// <summary>
    /// The order of steps matters: the collections must exist before the Add methods run, because
    /// those methods call Add and AddRange on them and would otherwise hit null.
    /// </summary>
    public HomeViewModel() : base()
    {
        PageTitle = new PageTitle("HOME PAGE", "", false);

        // The empty collection expressions create new ObservableCollection instances, assigned
        // through the property setters.
        CarouselItems = [];
        FilesItemCollection = [];
        ProcessItemCollection = [];

        // One command serves every tile; the bound item arrives as the command parameter and is
        // passed straight to SelectCarouselItem.
        NavigationCommand = new RelayCommand<NavigationHomeItem>(SelectCarouselItem);

        AddCarouselItems();
        AddFilesItems();
        AddProcessItems();
    }

    #region Methods

    /// <summary>
    /// Despite the name, it works for a tile from any of the three lists, since it reads only the
    /// item's ViewType.
    /// </summary>
    private void SelectCarouselItem(NavigationHomeItem item)
    {
        // Before navigating, the delegate configures the navigation parameter with
        // SetMaxItemSelect(1). The item's ViewType then decides the destination, so tiles that
        // share PageInConstructionView all open that same view.
        _navigationService.HavingParameter(HavingParameter => HavingParameter.SetMaxItemSelect(1))
                            .Navigate(item.ViewType);
    }


    /// <summary>
    /// Assigned once in the constructor; the private setter keeps callers from replacing it.
    /// </summary>
    public ICommand NavigationCommand { get; private set; }

    /// <summary>
    /// Unlike the other two lists, carousel tiles are not sorted, so they show in the order they
    /// are added here.
    /// </summary>
    private void AddCarouselItems()
    {
        // One description string is shared by every carousel tile.
        string description = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Ut quis diam ac sapien aliquam luctus.";
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.PreSale, MaterialDesignIcons.Cart, typeof(SaleOrderView), description));
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Sales, MaterialDesignIcons.CartVariant, typeof(SalesView), description));
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Purchase, MaterialDesignIcons.TruckDeliveryOutline, typeof(PurchaseView), description));

        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Product, MaterialDesignIcons.LightbulbOnOutline, typeof(ProductView), description));
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Price, MaterialDesignIcons.TagTextOutline, typeof(SalePriceView), description));

        // Customer, Provider, Employee and Expence all target PageInConstructionView, so they open
        // the same view when chosen.
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Customer, MaterialDesignIcons.AccountMultiple, typeof(PageInConstructionView), description));
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Provider, MaterialDesignIcons.AccountTie, typeof(PageInConstructionView), description));
        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Employee, MaterialDesignIcons.AccountHardHat, typeof(PageInConstructionView), description));

        CarouselItems.Add(new NavigationHomeItem(Utility.Langs.Lang.Expence, MaterialDesignIcons.Coffee, typeof(PageInConstructionView), description));
    }

    /// <summary>
    /// Builds the master-data tiles into a temporary list so they can be sorted before they reach
    /// the bound collection.
    /// </summary>
    private void AddFilesItems()
    {
        //Con texto en latin
        string description = "Proin consectetur eros vel eros blandit, sit amet aliquam magna congue.";
        // Only Apply, Group, Package, Product, ReturnReason, State and SubGroup point at their own
        // views; every other entry targets PageInConstructionView.
        List<NavigationHomeItem> items = new()
        {
            new NavigationHomeItem(Lang.Apply, MaterialDesignIcons.ApplicationImport, typeof(ApplyView), description),
            new NavigationHomeItem(Lang.BanknotesDenomination, MaterialDesignIcons.Cash100, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Box, MaterialDesignIcons.CashRegister , typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Branch, MaterialDesignIcons.AccountTieHat, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Brand, MaterialDesignIcons.RegisteredTrademark, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Carrier, MaterialDesignIcons.TruckFast, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Category, MaterialDesignIcons.AccountGroup, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Cities, MaterialDesignIcons.City, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Company, MaterialDesignIcons.OfficeBuildingCogOutline , typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Countries, MaterialDesignIcons.Flag , typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Customer, MaterialDesignIcons.AccountMultiple , typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.CustomerAccount, MaterialDesignIcons.BadgeAccountHorizontalOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Group, MaterialDesignIcons.Group, typeof(GroupView), description),
            new NavigationHomeItem(Lang.Measure, MaterialDesignIcons.WeightKilogram, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Money, MaterialDesignIcons.CashMultiple, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.OperationType, MaterialDesignIcons.Gavel, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Package, MaterialDesignIcons.BottleSodaClassic , typeof(PackageView), description),
            new NavigationHomeItem(Lang.PaymentType, MaterialDesignIcons.CreditCardMarkerOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Priority, MaterialDesignIcons.AlertBoxOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Product, MaterialDesignIcons.LightbulbOnOutline, typeof(ProductView), description),
            new NavigationHomeItem(Lang.Drug, MaterialDesignIcons.Pill, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.WayAdmin, MaterialDesignIcons.Needle, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Provider, MaterialDesignIcons.AccountTie, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.ProviderType, MaterialDesignIcons.BriefcaseAccount, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.ReturnReason, MaterialDesignIcons.ClockEnd, typeof(ReasonReturnView), description),
            new NavigationHomeItem(Lang.Route, MaterialDesignIcons.Highway, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Sector, MaterialDesignIcons.VectorIntersection, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Shop, MaterialDesignIcons.Store, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.SourceProduct, MaterialDesignIcons.AirplaneLanding, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.State, MaterialDesignIcons.FileImageMarker, typeof(StateView), description),
            new NavigationHomeItem(Lang.SubGroup, MaterialDesignIcons.SelectGroup, typeof(SubGroupView), description),
            new NavigationHomeItem(Lang.Town, MaterialDesignIcons.HomeCity, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.TypeOfExpenses, MaterialDesignIcons.CreditCardClockOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Vehicle, MaterialDesignIcons.TruckCargoContainer, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Zone, MaterialDesignIcons.Lan, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Person, MaterialDesignIcons.Account, typeof(PageInConstructionView), description),

        };

        // OrderBy sorts by Title, so the on-screen order follows the localized title text rather
        // than the order written above. OrderBy is stable, so tiles with equal titles keep their
        // list order. ToList materializes the sorted sequence before it is added.
        FilesItemCollection.AddRange(items.OrderBy(x => x.Title).ToList());
    }

    /// <summary>
    /// Builds the process tiles the same way as AddFilesItems: a temporary list, then sorted into
    /// the bound collection.
    /// </summary>
    private void AddProcessItems()
    {
        //Con texto en latin
        string description = "Proin consectetur eros vel eros blandit, sit amet aliquam magna congue.";
        // Only Purchase, Sales, SaleExpress, CustomerPayment and StockModification have their own
        // views; the rest share PageInConstructionView.
        List<NavigationHomeItem> items = new()
        {
            new NavigationHomeItem(Lang.Consumption, MaterialDesignIcons.FoodForkDrink, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Expence, MaterialDesignIcons.Coffee, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Inventory, MaterialDesignIcons.PackageVariantClosed, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.PriceTag, MaterialDesignIcons.Tag, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.ProductPrice, MaterialDesignIcons.CurrencyUsd, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Purchase, MaterialDesignIcons.TruckDeliveryOutline, typeof(PurchaseView), description),
            new NavigationHomeItem(Lang.PurchaseOrder, MaterialDesignIcons.CartPlus, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.PurchaseWithHoldindTax, MaterialDesignIcons.ArchiveArrowDownOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.ReturnPurchases, MaterialDesignIcons.BasketRemove, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.Sales, MaterialDesignIcons.CartVariant, typeof(SalesView), description),
            new NavigationHomeItem(Lang.SalesOrder, MaterialDesignIcons.NoteEditOutline, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.SaleExpress, MaterialDesignIcons.CartOutline, typeof(SaleExpressView), description),
            new NavigationHomeItem(Lang.SalesReturn, MaterialDesignIcons.CartRemove, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.TransferProduct, MaterialDesignIcons.Transfer, typeof(PageInConstructionView), description),
            new NavigationHomeItem(Lang.CustomerPayment, MaterialDesignIcons.AccountCash, typeof(CustomerPaymentView), description),
            new NavigationHomeItem(Lang.StockModification, MaterialDesignIcons.ViewGridPlus, typeof(AlterStockView), description),
        };

        // Same title sort as the files list; for example, with English titles Consumption would
        // come before Expence, whatever the list order.
        ProcessItemCollection.AddRange(items.OrderBy(x => x.Title).ToList());
    }

    #endregion

    #region Getter & Setter

    /// <summary>
    /// Replacing the whole collection notifies bindings through SetProperty; adding or removing
    /// items is reported by the ObservableCollection itself.
    /// </summary>
    public ObservableCollection<NavigationHomeItem> CarouselItems
    {
        get => _carouselItems;
        set => SetProperty(ref _carouselItems, value);
    }

    /// <summary>
    /// The setter goes through SetProperty, so bindings hear when the collection is swapped for
    /// another instance.
    /// </summary>
    public ObservableCollection<NavigationHomeItem> FilesItemCollection
    {
        get => _filesItemCollection;
        set => SetProperty(ref _filesItemCollection, value);
    }

    /// <summary>
    /// Same pattern as the other collections: SetProperty on set, a plain read on get.
    /// </summary>
    public ObservableCollection<NavigationHomeItem> ProcessItemCollection
    {
        get => _processItemCollection;
        set => SetProperty(ref _processItemCollection, value);
    }

    #endregion

    /// <summary>
    /// Runs each time the page is navigated to, so the home title is sent again after the user
    /// returns from another page.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        // The base handling runs first, before the title message is sent.
        base.OnNavigateToAsync(parameter);
        // Only recipients registered for PageTitelSendMessage get the title; with none registered,
        // Send just returns.
        WeakReferenceMessenger.Default.Send(new PageTitelSendMessage(PageTitle));
    }
}
