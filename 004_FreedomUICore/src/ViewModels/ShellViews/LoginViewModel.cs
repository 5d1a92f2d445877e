/*
 * Drives the login screen. Each time the screen is shown, OnNavigateToAsync reads the saved
 * history to rebuild the endpoint list and prefill the form, and LoginCommand runs Login. Login
 * checks the network and starts one timed cancellation source that every awaited call shares. It
 * hands off to the installer when a newer version is found; otherwise it posts the credentials,
 * stores the returned session in the shared variable service, records the login through
 * SaveLoginHistory and moves to MainView. The busy flag and the messages go through members
 * inherited from BaseViewModel.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ShellViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ShellViews;

/// <summary>
/// Signs in to the backend at the chosen endpoint. The form is a LoginHistoryBind, which is also the
/// row kept in the local login history; the last login fills the form when the screen is shown.
/// A newer program version is installed before signing in.
/// </summary>
public class LoginViewModel : BaseViewModel
{
    private readonly IDeploymentService _deploymentService;
    private readonly IDeviceInfoService _deviceInfoService;
    private readonly ILoginHistoryRepository _loginHistoryRepository;
    private readonly IShellNavigationService _shellNavigationService;
    private LoginHistoryBind _loginHistoryBind;
    private ObservableCollection<string> _endPointCollection;

    public LoginViewModel(IDeploymentService deploymentService, IDeviceInfoService deviceInfoService, ILoginHistoryRepository loginHistoryRepository, IShellNavigationService shellNavigationService)
    {
        _deploymentService = deploymentService;
        _deviceInfoService = deviceInfoService;
        _loginHistoryRepository = loginHistoryRepository;
        _shellNavigationService = shellNavigationService;
        // The form starts empty, so the bindings have an object before OnNavigateToAsync fills it.
        LoginHistoryBind = new LoginHistoryBind();
        EndPointCollection = [];
        LoginCommand = new RelayCommand(Login);
    }

    public ICommand LoginCommand { get; set; }

    public LoginHistoryBind LoginHistoryBind
    {
        get => _loginHistoryBind;
        set => SetProperty(ref _loginHistoryBind, value);
    }

    /// <summary>
    /// The endpoints of past logins, the latest first.
    /// </summary>
    public ObservableCollection<string> EndPointCollection
    {
        get => _endPointCollection;
        set => SetProperty(ref _endPointCollection, value);
    }

    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        // No shortcut of the screen shown before the logout reaches the login.
        _keysService.SetViewType<LoginViewModel>();

        // Sorting newest first makes FirstOrDefault below the latest login.
        List<LoginHistory> history = _loginHistoryRepository.GetAll().OrderByDescending(x => x.LastDateAccess).ToList();
        // Clearing first means each navigation rebuilds the list instead of appending the same
        // endpoints again; Distinct drops endpoints that appear in several rows.
        EndPointCollection.Clear();
        EndPointCollection.AddRange(history.Select(x => x.EndPoint).Distinct());

        LoginHistory? last = history.FirstOrDefault();
        // With no history the form keeps its current values, which on first run are the empty
        // defaults from the constructor.
        if (last != null)
        {
            LoginHistoryBind.Id = last.Id;
            LoginHistoryBind.LastDateAccess = last.LastDateAccess;
            LoginHistoryBind.EndPoint = last.EndPoint;
            LoginHistoryBind.Email = last.Email;
            // A row saved without remembering holds an empty password, so the field then comes up
            // empty.
            LoginHistoryBind.Password = last.Password;
            LoginHistoryBind.IsRemember = last.IsRemember;
        }

        FocusInitialize("txtEmail");
    }

    private async void Login()
    {
        // This return comes before the try, so no cancellation source is created on this path.
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        // A fresh source for each attempt; the timeout comes from the resources service and the
        // finally disposes it.
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;

            // The installer closes the program once it starts.
            if (await _deploymentService.CheckIfNewVersionAsync(Assembly.GetExecutingAssembly().GetName().Version!, _cancelTokenSource.Token))
            {
                // Each step awaits the one before it; a failure or timeout in any step falls to
                // the general catch and shows its message.
                await _deploymentService.RemoveIfExistAsync(_cancelTokenSource.Token);
                await _deploymentService.DowloadInstallerFileAsync(_cancelTokenSource.Token);
                await _deploymentService.UnzipFileAsync(_cancelTokenSource.Token);
                await _deploymentService.OpenInstallerAsync(_cancelTokenSource.Token);
                return;
            }

            // The login path is relative, so the base address must point at the chosen endpoint
            // before the post.
            _apiService.BaseAddress = LoginHistoryBind.EndPoint;
            string path = $"{_prefix}{_version}/login";
            // The anonymous type gives the request the member names Email, Password and DeviceId.
            var login = new { LoginHistoryBind.Email, LoginHistoryBind.Password, DeviceId = _deviceInfoService.GetUUID() };
            LoginResponse session = await _apiService.PostAsync<object, LoginResponse>(path, login, null, _cancelTokenSource.Token);

            // The session goes into the shared variable service before navigating, so MainView
            // finds it already set; the money goes through SetMoney because its setter is private.
            _variableService.Token = session.Token;
            _variableService.CompanyRTO = session.CompanyRTO;
            _variableService.ShopRTO = session.ShopRTO;
            _variableService.BoxRTO = session.BoxRTO;
            _variableService.EmployeeRTO = session.EmployeeRTO;
            _variableService.UserRTO = session.UserRTO;
            _variableService.UserSettingRTO = session.UserSettingRTO;
            _variableService.ShopRuleRTO = session.ShopRuleRTO;
            _variableService.SetMoney(session.MoneyRTO);

            // History is written only after a successful post, so failed attempts leave it
            // unchanged.
            SaveLoginHistory();
            IsBusy = false;

            // MainView creates the status bar, whose view model sets the status-bar callbacks.
            _shellNavigationService.Navigate<MainView>();
            _statusBarService.DisplayAll(new StatusBarItem
            {
                UserEmail = LoginHistoryBind.Email,
                CompanyName = session.CompanyRTO?.Name,
                ShopName = session.ShopRTO?.Name,
                BoxName = session.BoxRTO?.Name,
                EmployeeName = session.EmployeeRTO?.Name,
                MoneyName = session.MoneyRTO?.Name
            });
        }
        catch (HttpRequestException ex)
        {
            IsBusy = false;
            // A 401 or 403 reads as wrong credentials; any other status, including none at all
            // when no response came back, reads as an unreachable server.
            _statusNotifyService.ShowError(ex.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden ? Lang.IncorrectEmailOrPassword : Lang.ServerUnreachable);
        }
        catch (Exception ex)
        {
            // This also catches the cancellation raised when the timeout expires, and shows its
            // raw message.
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Keeps one history row per endpoint and email; the password only when it is to be remembered.
    /// </summary>
    private void SaveLoginHistory()
    {
        // The match is on exact endpoint and email strings, so the same email at another endpoint
        // gets its own row.
        LoginHistory? stored = _loginHistoryRepository.GetAll().FirstOrDefault(x => x.EndPoint == LoginHistoryBind.EndPoint && x.Email == LoginHistoryBind.Email);
        // Reusing the stored Id makes Update below target the existing row; a new Guid marks a
        // first login.
        LoginHistoryBind.Id = stored?.Id ?? Guid.NewGuid();
        LoginHistoryBind.LastDateAccess = DateTime.Now;

        var row = new LoginHistory
        {
            Id = LoginHistoryBind.Id,
            LastDateAccess = LoginHistoryBind.LastDateAccess,
            EndPoint = LoginHistoryBind.EndPoint,
            Email = LoginHistoryBind.Email,
            Password = LoginHistoryBind.IsRemember ? LoginHistoryBind.Password : string.Empty,
            IsRemember = LoginHistoryBind.IsRemember
        };

        if (stored == null)
        {
            _loginHistoryRepository.Insert(row);
        }
        else
        {
            _loginHistoryRepository.Update(row);
        }
    }
}
