/*
 * Drives a vehicle picker page: it fills Collection with vehicle rows fetched one page at a time,
 * filters them by a description search, deletes single rows, and sends the selected vehicles back
 * to the page that opened it. OnNavigateToAsync, Reload and Search reset the offset to zero and
 * call LoadCollection in replace mode. LoadMore advances OffSetStatus and appends rows.
 * _activeSearchText records the filter of the shown rows so that later pages match them. Results
 * go out through WeakReferenceMessenger on NavParameter.SendMessageToken, and then the view
 * navigates back.
 */
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models;
using Freedom.Utility.Models.EntityRTO;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews;

public class VehicleSearchViewModel : BaseViewModel
{
    private string _searhText;
    private ObservableCollection<VehicleBind> _collection;

    private readonly string _controller = "/Vehicles";
    /// <summary>
    /// Set by Search and cleared by Reload and page entry. LoadMore uses it instead of SearhText,
    /// so unsent edits in the box do not affect paging.
    /// </summary>
    private string? _activeSearchText;

    public VehicleSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfVehicle, MaterialDesignIcons.TruckCargoContainer);

        SearchCommand     = new RelayCommand(Search);
        ConfirmCommand    = new RelayCommand(Confirm);
        ReloadCommand     = new RelayCommand(Reload);
        LoadMoreCommand   = new RelayCommand(LoadMore);
        DeleteCommand     = new RelayCommand<VehicleBind>(Delete);
        SelectCommand     = new RelayCommand<VehicleBind>(SelectItem);

        Collection = [];
    }

    #region PROPERTIES AND COMMANDS

    public ICommand SearchCommand     { get; private set; }
    public ICommand ConfirmCommand    { get; private set; }
    public ICommand ReloadCommand     { get; private set; }
    public ICommand LoadMoreCommand   { get; private set; }
    public ICommand DeleteCommand     { get; private set; }
    public ICommand SelectCommand     { get; private set; }

    #endregion

    #region COMMAND HANDLERS

    /// <summary>
    /// Checks the network first, then asks for confirmation. A false API result keeps the row, and
    /// any exception clears IsBusy and shows its message.
    /// </summary>
    private async void Delete(VehicleBind entity)
    {
        CancellationTokenSource? cts = null;
        try
        {
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }

            var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);

            if (result == MessageBoxResult.OK)
            {
                cts = new CancellationTokenSource();
                // Also exposed through the shared _cancelTokenSource field. cts stays null on the
                // early returns, which is why the finally block checks it before disposing.
                _cancelTokenSource = cts;
                cts.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cts.Token);

                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // One server row is gone, so the offset goes down by one. Otherwise the next page
                // would skip a row: an offset of 40 with a step of 20 now asks from 59, not 60.
                OffSetStatus--;
                IsBusy = false;

                _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts?.Dispose();
        }
    }

    private void LoadMore()
    {
        string path = "";

        // Advanced before the request. If the request fails, LoadCollection subtracts the same
        // step, so the offset goes from 20 to 40 and back to 20.
        OffSetStatus += _variableService.LimitItem;

        // Paging after a search keeps the same description filter so that appended rows stay
        // consistent.
        if (string.IsNullOrEmpty(_activeSearchText))
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        }
        else
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
        }

        LoadCollection(path, false);
    }

    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;

        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
    }

    private void Confirm()
    {
        var vehicles = Collection.Where(x => x.IsSelected).ToList();

        // The selection must count from one up to NavParameter.MaxItemSelect. Zero rows, or more
        // than the limit, only raise a warning.
        if (vehicles.Count <= 0 || vehicles.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
        }
        else
        {
            // The token makes sure the list reaches the recipient registered under it, the page
            // that asked for the pick.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<VehicleBind>(vehicles), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    private void Search()
    {
        // A blank box does nothing, so the shown rows and active filter remain. Reload clears the
        // filter.
        if (string.IsNullOrEmpty(SearhText)) return;

        OffSetStatus = 0;
        _activeSearchText = SearhText;

        // The text is normalised with trim, upper-case and URL encoding. LoadMore repeats these
        // steps on _activeSearchText.
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, true);
    }

    /// <summary>
    /// Picks a single row directly: it sends a one-element list on the same token and does not
    /// apply the MaxItemSelect limit.
    /// </summary>
    private void SelectItem(VehicleBind entity)
    {
        if (entity is null) return;

        WeakReferenceMessenger.Default.Send(new VMSendMessage<VehicleBind>(new List<VehicleBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    #endregion

    #region LOADING DATA RESOURCCE

    public string SearhText
    {
        get { return _searhText; }
        set { SetProperty(ref _searhText, value); }
    }

    public ObservableCollection<VehicleBind> Collection
    {
        get => _collection;
        set { SetProperty(ref _collection, value); }
    }

    /// <summary>
    /// Fetches and maps one page. The method is async void, so its callers do not wait for it, and
    /// it handles its own errors.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cts = new CancellationTokenSource();
        // The source is published in the shared _cancelTokenSource field as well as kept locally
        // for disposal.
        _cancelTokenSource = cts;
        cts.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<VehicleRTO>(path, _variableService.Token, cts.Token);

            // Rows are cleared only once the response is in hand, so a failed replace keeps the
            // previous rows visible.
            if (clearBeforeLoading) 
            { 
                OffSetStatus = 0; 
                Collection.Clear(); 
            }

            Collection.AddRange(_mapper.Map<List<VehicleBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only an append reverses the LoadMore step; replace loads start from zero anyway.
            if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts.Dispose();
        }
    }

    #endregion

    #region VIEWMODEL FORMAT BEHAVIOUR

    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);

        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter nav)
        {
            // Any other parameter type leaves the previous NavParameter in place.
            NavParameter = nav;
        }

        OffSetStatus = 0;
        _activeSearchText = null;

        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        
        LoadCollection(path, true);

        // LoadCollection is not awaited, so the title and focus are set while the request may
        // still be running.
        _topBarService.SetPageTitle(PageTitle);

        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    #endregion
}
