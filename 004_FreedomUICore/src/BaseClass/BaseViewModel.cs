using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Freedom.Core.CoreInterface;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Input;

namespace Freedom.UICore.BaseClass;

/// <summary>
/// Base of every view model. Its constructor takes no arguments and resolves the shared services
/// from AppEssential.ServiceProvider, so the provider must be set before the first view model is
/// created.
/// </summary>
public class BaseViewModel : ObservableObject
{
    protected readonly IApiService _apiService;
    protected readonly INavigationService _navigationService;
    protected readonly IModalNavigationService _modalNavigationService;
    protected readonly ITopBarService _topBarService;
    protected readonly IStatusBarService _statusBarService;
    protected readonly IStatusNotifyService _statusNotifyService;
    protected readonly IMessageService _messageService;
    protected readonly INetworkService _networkService;
    protected readonly IFindResourcesService _findResourcesService;
    protected readonly IFocusService _focusService;
    protected readonly IKeysService _keysService;
    protected readonly IVariableService _variableService;
    protected readonly IMapper _mapper;

    protected CancellationTokenSource _cancelTokenSource = new();
    protected string _sendMessageToken = string.Empty;

    // Pieces of the backend paths, e.g. api/v1/priorities/offset/0/limit/50/description/high.
    protected readonly string _prefix = "api";
    protected readonly string _version = "/v1";
    protected readonly string _offset = "/offset";
    protected readonly string _limit = "/limit";
    protected readonly string _description = "/description";

    private bool _isBusy;
    private PageTitle _pageTitle = new(string.Empty, string.Empty);
    private NavigationParameter? _navParameter;
    private int _offSetStatus;
    private bool _enableControl;
    private bool _isCheckedAll;
    private bool _isOpenPopup;
    private bool _isLoadOnInit;

    public BaseViewModel()
    {
        var provider = AppEssential.ServiceProvider;
        _apiService = provider.GetRequiredService<IApiService>();
        _navigationService = provider.GetRequiredService<INavigationService>();
        _modalNavigationService = provider.GetRequiredService<IModalNavigationService>();
        _topBarService = provider.GetRequiredService<ITopBarService>();
        _statusBarService = provider.GetRequiredService<IStatusBarService>();
        _statusNotifyService = provider.GetRequiredService<IStatusNotifyService>();
        _messageService = provider.GetRequiredService<IMessageService>();
        _networkService = provider.GetRequiredService<INetworkService>();
        _findResourcesService = provider.GetRequiredService<IFindResourcesService>();
        _focusService = provider.GetRequiredService<IFocusService>();
        _keysService = provider.GetRequiredService<IKeysService>();
        _variableService = provider.GetRequiredService<IVariableService>();
        _mapper = provider.GetRequiredService<IMapper>();

        CloseModalCommand = new RelayCommand(_modalNavigationService.CloseModal);
        GoBackCommand = new RelayCommand(GoBack);
        // The check box bound to IsCheckedAll has already changed it when its command runs.
        SelectAllCommand = new RelayCommand(() => SelectAllItems(IsCheckedAll));
    }

    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    public PageTitle PageTitle
    {
        get => _pageTitle;
        set => SetProperty(ref _pageTitle, value);
    }

    public NavigationParameter? NavParameter
    {
        get => _navParameter;
        set => SetProperty(ref _navParameter, value);
    }

    public int OffSetStatus
    {
        get => _offSetStatus;
        set => SetProperty(ref _offSetStatus, value);
    }

    public int LimitItem => _variableService.LimitItem;

    public bool EnableControl
    {
        get => _enableControl;
        set => SetProperty(ref _enableControl, value);
    }

    public bool IsCheckedAll
    {
        get => _isCheckedAll;
        set => SetProperty(ref _isCheckedAll, value);
    }

    public bool IsOpenPopup
    {
        get => _isOpenPopup;
        set => SetProperty(ref _isOpenPopup, value);
    }

    public bool IsLoadOnInit
    {
        get => _isLoadOnInit;
        set => SetProperty(ref _isLoadOnInit, value);
    }

    public ICommand CloseModalCommand { get; }

    public ICommand GoBackCommand { get; }

    public ICommand SelectAllCommand { get; }

    protected void FocusInitialize(string controlName)
    {
        _focusService.SetTextboxFocus(controlName);
    }

    /// <summary>
    /// Called by the navigation service each time the view is shown, with the parameter built by
    /// HavingParameter, or the one passed to Navigate, or null.
    /// </summary>
    public virtual void OnNavigateToAsync(object? parameter)
    {
    }

    /// <summary>
    /// Overrides navigate back themselves after calling the base.
    /// </summary>
    public virtual void GoBack()
    {
    }

    public virtual void SelectAllItems(bool value)
    {
        IsCheckedAll = value;
    }
}
