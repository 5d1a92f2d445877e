/*
 * Shows a read-only summary of a pre-sale received through navigation and lets the user confirm
 * it. OnNavigateToAsync stores the PreSaleBind, builds the label/value list and sets the condition
 * text to the operation type name. It also picks a brush: the accent colour when the operation
 * type equals the configured credit-sale id, and the success colour otherwise. Confirming, by
 * command or F12, sends SingleSendMessage(true) on the caller's token and goes back; Esc goes back
 * without sending anything.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class PreSaleFinishViewModel : BaseViewModel
{
    private string _companyName;
    private string _companyPhone;
    private string _presaleCondition;
    private PreSaleBind? _preSaleBind;
    private ObservableCollection<AttributeInfo> _preSaleAttibutes;
    private SolidColorBrush _solidColorBrush;
    
    public PreSaleFinishViewModel()
    {
        PageTitle = new PageTitle(Lang.FinalizePreSaleProcess, MaterialDesignIcons.CartCheck);
        PreSaleAttibutes = new ObservableCollection<AttributeInfo>();
        
        FinalizeCommand = new RelayCommand(FinalizePreSale);
        
        // Company details are read once here; the properties are not refreshed on later
        // navigations.
        CompanyName = _variableService.CompanyRTO.Name;
        CompanyPhone = _variableService.CompanyRTO.PhoneNumber;
        PreSaleBind = new PreSaleBind();

        _keysService.Subscribe<PreSaleFinishViewModel>(KeysService_PressKey);
    }

    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {
            case Keys.F12:
                FinalizePreSale();
                break;
            
            case Keys.Esc:
                // Leaving with Esc sends no message, so the caller receives no confirmation.
                _navigationService.Navigate(NavParameter.ViewGoBack);
                break;
        }
    }

    private void FinalizePreSale()
    {
        // The caller gets only a true flag; it must match it to this screen through the token it
        // passed in NavParameter.
        WeakReferenceMessenger.Default.Send(new SingleSendMessage(true), NavParameter.SendMessageToken);
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    public SolidColorBrush SolidColorBrush
    {
        get => _solidColorBrush;
        set => SetProperty(ref _solidColorBrush, value);
    }

    public ObservableCollection<AttributeInfo> PreSaleAttibutes
    {
        get => _preSaleAttibutes;
        set => SetProperty(ref _preSaleAttibutes, value);
    }

    public string CompanyName
    {
        get => _companyName;
        set => SetProperty(ref _companyName, value);
    }

    public string CompanyPhone
    {
        get => _companyPhone;
        set => SetProperty(ref _companyPhone, value);
    }

    public string PresaleCondition
    {
        get => _presaleCondition;
        set => SetProperty(ref _presaleCondition, value);
    }

    public PreSaleBind? PreSaleBind
    {
        get => _preSaleBind;
        set => SetProperty(ref _preSaleBind, value);
    }

    public ICommand FinalizeCommand { get; private set; }

    private void DefineConditionColor(int OperTypeIdCreditSale)
    {
        // Both brushes are looked up by resource key on each call.
        var cashColor = _findResourcesService.Get<SolidColorBrush>("ColorSuccess");
        var creditColor = _findResourcesService.Get<SolidColorBrush>("ColorAccent");
        
        // Reads PreSaleBind, so this must run after PreSaleBind has been assigned.
        SolidColorBrush = OperTypeIdCreditSale == PreSaleBind.OperationTypeId 
            ? creditColor
            : cashColor;
    }

    private void LoadPreSaleAttributes(PreSaleBind? preSale)
    {
        // A null pre-sale leaves the previous list on screen.
        if (preSale == null) return;

        // A new collection replaces the old one, so the view rebinds through the property change
        // instead of tracking item changes.
        PreSaleAttibutes =
        [
            new AttributeInfo(Lang.Date, preSale.PresaleDate.ToShortDateString()),
            new AttributeInfo(Lang.Time, preSale.PresaleDate.ToShortTimeString()),
            new AttributeInfo(Lang.Customer, preSale.CustomerName),
            new AttributeInfo(Lang.RUC, preSale.CustomerRuc),
            new AttributeInfo(Lang.Address, preSale.CustomerAddress),
            new AttributeInfo(Lang.PhoneNumber, preSale.CustomerPhone),
            new AttributeInfo(Lang.AccountNumber, preSale.CustomerAccount),
            new AttributeInfo(Lang.OperationType, preSale.OperationTypeName),
            new AttributeInfo(Lang.Money, preSale.MoneyName),
            new AttributeInfo(Lang.Subtotal, preSale.TotalGross.ToString("N2")),
            new AttributeInfo(Lang.Discount, preSale.TotalDiscount.ToString("N2")),
            new AttributeInfo(Lang.Total, preSale.TotalNet.ToString("N2")),
            new AttributeInfo(Lang.Shop, preSale.ShopName),
            new AttributeInfo(Lang.Box, preSale.BoxName),
            new AttributeInfo(Lang.User, preSale.UserName),
            new AttributeInfo(Lang.AuthorizedStaff, preSale.AuthorizedStaff),
            new AttributeInfo(Lang.AuthorizingOfficer, preSale.AuthorizingOfficer)
        ];
    }

    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
        // Unlike the payoff calculator, key routing is set on every arrival.
        _keysService.SetViewType<PreSaleFinishViewModel>();

        if (parameter is NavigationParameter navParameter)
        {
            NavParameter = navParameter;
            // A parameter that is not a PreSaleBind keeps the previously shown pre-sale.
            if (navParameter.ObjectModel is PreSaleBind preSale)
            {
                PreSaleBind = preSale;
                LoadPreSaleAttributes(preSale);
                PresaleCondition = preSale.OperationTypeName;
                // The credit-sale operation type id comes from the sale settings, so the colour
                // follows the configuration, not a fixed id.
                DefineConditionColor(_variableService.SaleSettingRTO.OperTypeIdCreditSale);
            }
        }
    }
}
