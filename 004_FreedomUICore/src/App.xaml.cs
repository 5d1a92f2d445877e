using Freedom.Core.CoreImplement;
using Freedom.Core.CoreInterface;
using Freedom.Core.SQLiteGenericRepository;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.BindableModelValidation;
using Freedom.Report.CoreInterface;
using Freedom.Report.ReportImplement;
using Freedom.SWForms.Implement;
using Freedom.UICore.Implement;
using Freedom.UICore.Interface;
using Freedom.UICore.Mapping;
using Freedom.UICore.Views.ShellViews;
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore;

/// <summary>
/// The program's start: registers every service the screens resolve, opens the main window with the
/// shell's content area, routes its keys to the keys service and shows the login.
/// </summary>
public partial class App : Application
{
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        AppEssential.ServiceProvider = ConfigureServices().BuildServiceProvider();
        Freedom.Report.Program.InitializeServiceProvider(AppEssential.ServiceProvider);

        var content = new ContentControl();
        MainWindow = new Window { Title = "Freedom", Content = content, WindowState = WindowState.Maximized };
        IKeysService keysService = AppEssential.ServiceProvider.GetRequiredService<IKeysService>();
        MainWindow.PreviewKeyDown += (_, args) => keysService.PressKey(args);
        MainWindow.Show();

        AppEssential.ServiceProvider.GetRequiredService<IShellNavigationService>().SetContentControl(content).Navigate<LoginView>();
    }

    /// <summary>
    /// Services are singletons: each navigation service keeps its region and its views, the others
    /// the session, the key handlers and the status-bar callbacks. Views are kept by the navigation,
    /// so their view models are transient (one per view instance).
    /// </summary>
    private static ServiceCollection ConfigureServices()
    {
        var services = new ServiceCollection();

        services.AddSingleton<INavigationService, NavigationService>();
        services.AddSingleton<ISidebarNavigationService, SidebarNavigationService>();
        services.AddSingleton<IMenuNavigationService, MenuNavigationService>();
        services.AddSingleton<IStatusNavigateService, StatusNavigateService>();
        services.AddSingleton<ITopBarNavigateService, TopBarNavigateService>();
        services.AddSingleton<IShellNavigationService, ShellNavigationService>();
        services.AddSingleton<IComponentNavigationService, ComponentNavigationService>();
        services.AddSingleton<IModalNavigationService, ModalNavigationService>();

        services.AddSingleton<IApiService, ApiService>();
        services.AddSingleton<IMessageService, MessageService>();
        services.AddSingleton<IStatusNotifyService, StatusNotifyService>();
        services.AddSingleton<INetworkService, NetworkService>();
        services.AddSingleton<IFindResourcesService, FindResourcesService>();
        services.AddSingleton<IFocusService, FocusService>();
        services.AddSingleton<IKeysService, KeysService>();
        services.AddSingleton<ITopBarService, TopBarService>();
        services.AddSingleton<IStatusBarService, StatusBarService>();
        services.AddSingleton<IFileDialogService, FileDialogService>();
        services.AddSingleton<IImageService, ImageService>();
        services.AddSingleton<IPrintImageService, PrintImageService>();
        services.AddSingleton<IDeploymentService, DeploymentService>();
        services.AddSingleton<IDeviceInfoService, DeviceInfoService>();
        services.AddAutoMapper(cfg => cfg.AddProfile<FreedomProfile>());

        services.AddSingleton<IVariableService, VariableService>();
        services.AddSingleton<INumaletService, NumaletService>();
        services.AddSingleton<ILoginHistoryRepository, LoginHistoryRepository>();
        services.AddSingleton<IApiUrlBaseRepository, ApiUrlBaseRepository>();
        services.AddSingleton<IPostSettingRepository, PostSettingRepository>();
        services.AddSingleton<ISaleRepository, SaleRepository>();
        services.AddSingleton<IPreSaleRepository, PreSaleRepository>();
        services.AddSingleton<ISaleOrderRepository, SaleOrderRepository>();
        services.AddSingleton<IPriceTagRepository, PriceTagRepository>();

        services.AddSingleton<IFileService, FileService>();
        services.AddTransient<ISaleReport, SaleReport>();
        services.AddTransient<ICustomerPaymentReport, CustomerPaymentReport>();
        services.AddTransient<ICustomerDebtReport, CustomerDebtReport>();
        services.AddTransient<IBankStatementReport, BankStatementReport>();
        services.AddTransient<IBankExtractionReport, BankExtractionReport>();
        services.AddTransient<IPriceTagPrintService, PriceTagPrintService>();

        services.AddTransient<IPrintDialogService, PrintDialogService>();
        services.AddTransient<ISWFSalePrintService, SWFSalePrintService>();
        services.AddTransient<ISWFPreSalePrintService, SWFPreSalePrintService>();
        services.AddTransient<ISWFCustomerPaymentPrintService, SWFCustomerPaymentPrintService>();
        services.AddTransient<ISWFCustomerDebtPrintService, SWFCustomerDebtPrintService>();
        services.AddTransient<ISWFImageService, SWFImageService>();

        // Each validator of 001 answers for the type it validates (IValidator<IGroup> -> GroupValidator, ...).
        foreach (Type validator in typeof(GroupValidator).Assembly.GetTypes())
        {
            if (validator.BaseType is { IsGenericType: true } baseType && baseType.GetGenericTypeDefinition() == typeof(AbstractValidator<>))
            {
                services.AddTransient(typeof(IValidator<>).MakeGenericType(baseType.GenericTypeArguments), validator);
            }
        }

        foreach (Type viewModel in typeof(App).Assembly.GetTypes())
        {
            if (viewModel.IsClass && !viewModel.IsAbstract && viewModel.Name.EndsWith("ViewModel") && viewModel.Namespace?.StartsWith("Freedom.UICore.ViewModels.") == true)
            {
                services.AddTransient(viewModel);
            }
        }

        return services;
    }
}
