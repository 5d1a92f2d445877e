/*
 * Lets the user choose which box and which currency the session works with. Each visit reloads the
 * current shop's boxes and the currencies. Edit unlocks the form and preselects the session's
 * current box and currency. Save looks the chosen Ids up in the loaded lists, stores them in the
 * variable service, shows their names in the status bar and locks the form again.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class BoxSettingViewModel : BaseViewModel
{
    /// <summary>
    /// Path segment for the currency list request.
    /// </summary>
    private readonly string _money = "money";
    private ObservableCollection<BoxBind> _boxCollection;
    private ObservableCollection<MoneyBind> _moneyCollection;
    /// <summary>
    /// Ids of the selected box and currency; 0 means nothing is chosen, and Save returns silently
    /// while either is 0.
    /// </summary>
    private int _boxId;
    private int _moneyId;

    public BoxSettingViewModel()
    {
        PageTitle = new PageTitle(Lang.BoxSetting, MaterialDesignIcons.MonitorAccount);
        BoxCollection = new();
        MoneyCollection = new();

        EditCommand = new RelayCommand(Edit);
        SaveCommand = new RelayCommand(Save);
        CancelCommand = new RelayCommand(Cancel);
    }

    public ICommand EditCommand { get; set; }
    public ICommand CancelCommand { get; set; }
    public ICommand SaveCommand { get; set; }

    public ObservableCollection<BoxBind> BoxCollection
    {
        get => _boxCollection;
        set => SetProperty(ref _boxCollection, value);
    }

    public ObservableCollection<MoneyBind> MoneyCollection
    {
        get => _moneyCollection;
        set => SetProperty(ref _moneyCollection, value);
    }

    public int BoxId
    {
        get => _boxId;
        set => SetProperty(ref _boxId, value);
    }

    public int MoneyId
    {
        get => _moneyId;
        set => SetProperty(ref _moneyId, value);
    }

    private async void LoadComboMoney()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            int shopId = _variableService.ShopRTO.Id;
            int limit = 100;
            // The currency list is not filtered by shop, and only the first 100 entries are
            // requested.
            string path = $"{_prefix}{_version}/{_money}{_offset}/{OffSetStatus}{_limit}/{limit}";

            IsBusy = true;
            IEnumerable<MoneyRTO> moneyRTOs = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, cancelTokenSource.Token);
            List<MoneyBind> collection = _mapper.Map<List<MoneyBind>>(moneyRTOs);
            MoneyCollection.Clear();
            MoneyCollection.AddRange(collection);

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

    private async void LoadComboCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            int shopId = _variableService.ShopRTO.Id;
            int limit = 100;
            // Boxes are requested for the current shop only, up to 100 of them.
            string path = $"{_prefix}{_version}/boxes/shop/{shopId}{_offset}/{OffSetStatus}{_limit}/{limit}";

            IsBusy = true;
            IEnumerable<BoxRTO> boxRTOs = await _apiService.GetListAsync<BoxRTO>(path, _variableService.Token, cancelTokenSource.Token);
            List<BoxBind> collection = _mapper.Map<List<BoxBind>>(boxRTOs);
            // The collection is refilled in place, so bindings keep the same instance.
            BoxCollection.Clear();
            BoxCollection.AddRange(collection);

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

    private void Cancel()
    {
        Clear();
    }

    /// <summary>
    /// Locks the form and drops both selections; it runs on cancel and after a successful save.
    /// </summary>
    private void Clear()
    {
        EnableControl = false;
        BoxId = 0;
        MoneyId = 0;
    }

    private void Save()
    {
        // Save acts only after Edit has unlocked the form.
        if (!EnableControl) return;

        if (MoneyId == 0 || BoxId == 0) return;

        BoxBind box = BoxCollection.Where(x => x.Id == BoxId).FirstOrDefault();

        BoxRTO boxRTO = _mapper.Map<BoxRTO>(box);

        MoneyBind money = MoneyCollection.Where(x => x.Id == MoneyId).FirstOrDefault();
        // A currency Id that is not in the loaded list gives a warning instead of saving.
        if (money == null)
        {
            _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
            return;
        }

        MoneyRTO moneyRTO = _mapper.Map<MoneyRTO>(money);

        // The chosen box and currency are kept in the variable service, where sales and payments read them.
        _variableService.BoxRTO = boxRTO;
        _variableService.SetMoney(moneyRTO);
        _statusBarService.DisplayBoxName(boxRTO.Name);
        _statusBarService.DisplayMoney(moneyRTO.Name);

        // Clear runs only after the session and status bar are updated, which returns the page to
        // its locked state.
        Clear();
    }

    private void Edit()
    {
        // The current box and currency are preselected only once boxes have arrived; the lists
        // load asynchronously, so an Edit before they finish leaves both Ids at 0.
        EnableControl = true;

        if (BoxCollection.Count > 0)
        {
            BoxId = _variableService.BoxRTO.Id;
            MoneyId = _variableService.MoneyRTO.Id;
        }
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
        // Both lists reload on each visit. They run at the same time, each with its own token source.
        LoadComboCollection();
        LoadComboMoney();
    }
}
