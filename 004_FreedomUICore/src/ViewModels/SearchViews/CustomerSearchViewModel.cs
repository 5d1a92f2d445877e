/*
 * Loads pages of customers from the remote service into Collection, narrows them by text, deletes
 * a record after confirmation and passes chosen customers back to the opening screen. Every list
 * request goes through LoadCollection. Search, Reload and the navigation entry set OffSetStatus to
 * zero and replace the list, while LoadMore advances OffSetStatus and appends to it. Results are
 * sent on NavParameter.SendMessageToken, so OnNavigateToAsync must set NavParameter before
 * Confirm, SelectItem or GoBack runs.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews;

public class CustomerSearchViewModel : BaseViewModel
{
    private string _searhText;
    private string? _activeSearchText;
    private ObservableCollection<CustomerBind> _collection;

    /// <summary>
    /// Every request path puts this segment after the prefix and version, and Delete adds the
    /// record Id after it.
    /// </summary>
    private readonly string _controller = "/Customers";

    public CustomerSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfCustomers, MaterialDesignIcons.AccountMultiple);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<CustomerBind>(Delete);
        SelectCommand = new RelayCommand<CustomerBind>(SelectItem);

        Collection = new ObservableCollection<CustomerBind>();

        _keysService.Subscribe<CustomerSearchViewModel>(KeysService_KeyPress);
    }

    private void KeysService_KeyPress(Keys keys)
    {
        switch (keys)
        {
            // Alt with the left arrow runs the same back navigation as GoBack, and other keys are
            // ignored.
            case Keys.Alt_LeftArrow:

                GoBack();
                break;
        }
    }

    #region Commands
    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }

    /// <summary>
    /// Stops with a warning when there is no connection, and stops quietly when the user does not
    /// answer OK. If DeleteAsync returns false, the list stays unchanged and no message is shown.
    /// </summary>
    private async void Delete(CustomerBind entity)
    {
        CancellationTokenSource? cancelTokenSource = null;
        try
        {
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);

                return;
            }

            var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
            if (result != System.Windows.MessageBoxResult.OK) return;
            cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            IsBusy = true;

            // For example, a customer with Id 7 gives a path ending in /Customers/7.
            var path = $@"{_prefix}{_version}{_controller}/{entity.Id}";
            var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token,
                                                                cancelTokenSource.Token);
            if (!isSuccess)
            {
                IsBusy = false;
                return;
            }
            // Removing the instance the command passed in keeps the list in step without a reload.
            Collection.Remove(entity);
            OffSetStatus--;

            IsBusy = false;
            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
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
    /// OffSetStatus is raised before the path is built, so if _variableService.LimitItem is 20,
    /// later calls after a reload ask for offsets 20 and then 40. After a search, its filter
    /// segment is kept so that the extra pages stay inside the same search.
    /// </summary>
    private void LoadMore()
    {
        var path = "";
        OffSetStatus += _variableService.LimitItem;
        if (string.IsNullOrEmpty(_activeSearchText))
            path = $@"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        else
            path = $@"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, false);
    }

    /// <summary>
    /// Drops any text filter and replaces the items with the first unfiltered page.
    /// </summary>
    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $@"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
    }

    private void Confirm()
    {
        var lst = Collection.Where(x => x.IsSelected).ToList();
        // The user must tick at least one item and no more than NavParameter.MaxItemSelect. With a
        // maximum of 1, ticking two customers shows the warning and nothing is sent.
        if(lst.Count <= 0 || lst.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            return;
        }

        WeakReferenceMessenger.Default.Send(new VMSendMessage<CustomerBind>(lst), NavParameter.SendMessageToken);
        _navigationService.Navigate(NavParameter.ViewGoBack, null);

    }

    private void Search()
    {
        // Empty text does nothing, and an earlier filter stays in effect until Reload.
        if(string.IsNullOrEmpty(SearhText)) return;

        _activeSearchText = SearhText;
        OffSetStatus = 0;
        // The text is trimmed, upper-cased and URL-encoded, so " ab " is sent as AB.
        var path = $@"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
        LoadCollection(path, true);
    }

    /// <summary>
    /// Sends only this customer and checks neither IsSelected nor MaxItemSelect.
    /// </summary>
    private void SelectItem(CustomerBind? entity)
    {
        if (entity == null) return;

        WeakReferenceMessenger.Default.Send(new VMSendMessage<CustomerBind>(new List<CustomerBind> { entity }), NavParameter.SendMessageToken);
        _navigationService.Navigate(NavParameter.ViewGoBack, null);

    }
    #endregion

    #region Instance Properties
    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    public ObservableCollection<CustomerBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }
    #endregion

    #region Instance Methods
    /// <summary>
    /// Because the method is async void, callers go on at once, and any failure only shows an error
    /// notice. The list is cleared only after a response arrives, so a failed request leaves the
    /// current items in place.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<CustomerRTO>(path,
                                                        _variableService.Token,
                                                        cancelTokenSource.Token);

            if (clearBeforeLoading)
            {
                OffSetStatus = 0;
                Collection.Clear();
            }

            // CustomerRTO records are mapped to CustomerBind through AutoMapper and appended in
            // the order they were returned.
            Collection.AddRange(_mapper.Map<List<CustomerBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);

        // ToList takes a snapshot, so every customer loaded so far gets the same IsSelected value.
        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    #endregion

    #region Overrides
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);

        // If the parameter has any other type, the previous NavParameter stays in place.
        if (parameter is NavigationParameter p)
        {
            NavParameter = p;
        }

        OffSetStatus = 0;
        _activeSearchText = null;
        var strGet = $@"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(strGet, true);

        _topBarService.SetPageTitle(PageTitle);
        _keysService.SetViewType<CustomerSearchViewModel>();
        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();

        // Goes back without sending any customers.
        _navigationService.Navigate(NavParameter.ViewGoBack, null);
    }

    #endregion
}
