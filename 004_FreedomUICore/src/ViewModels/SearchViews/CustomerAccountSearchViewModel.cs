/*
 * Loads pages of customer accounts from the remote service into Collection, narrows them by text and
 * passes the picked account back to the opening screen. The caller's CustomerRequestCondition (in
 * NavParameter.Condition) limits the list to the accounts in its currency (MoneyId 0: all of them)
 * and says whether a pick returns to the caller. Every list request goes through LoadCollection.
 * Search, Reload and the navigation entry set OffSetStatus to zero and replace the list, while
 * LoadMore advances OffSetStatus and appends to it.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews;

public class CustomerAccountSearchViewModel : BaseViewModel
{
    private string _searhText;
    private string? _activeSearchText;
    private ObservableCollection<CustomerAccountBind> _collection;

    /// <summary>
    /// Every request path puts these segments after the prefix and version, followed by the
    /// currency of RequestCondition.
    /// </summary>
    private readonly string _controller = "/customeraccount";
    private readonly string _money = "/money";

    public CustomerAccountSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfCustomerAccounts, MaterialDesignIcons.BadgeAccountHorizontalOutline);

        SearchCommand = new RelayCommand(Search);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        SelectCommand = new RelayCommand<CustomerAccountBind>(SelectItem);

        Collection = new ObservableCollection<CustomerAccountBind>();
        RequestCondition = new CustomerRequestCondition();

        _keysService.Subscribe<CustomerAccountSearchViewModel>(KeysService_KeyPress);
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
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }

    /// <summary>
    /// OffSetStatus is raised before the path is built. After a search, its filter segment is kept
    /// so that the extra pages stay inside the same search.
    /// </summary>
    private void LoadMore()
    {
        OffSetStatus += _variableService.LimitItem;
        var path = $@"{BasePath}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        if (!string.IsNullOrEmpty(_activeSearchText))
            path += $@"{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, false);
    }

    /// <summary>
    /// Drops any text filter and replaces the items with the first unfiltered page.
    /// </summary>
    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;
        LoadCollection($@"{BasePath}{_offset}/{OffSetStatus}{_limit}/{LimitItem}", true);
    }

    private void Search()
    {
        // Empty text does nothing, and an earlier filter stays in effect until Reload.
        if (string.IsNullOrEmpty(SearhText)) return;

        _activeSearchText = SearhText;
        OffSetStatus = 0;
        // The text is trimmed, upper-cased and URL-encoded, so " ab " is sent as AB.
        var path = $@"{BasePath}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
        LoadCollection(path, true);
    }

    /// <summary>
    /// Sends only this account on the caller's token, then returns to the caller when the
    /// condition asks for it.
    /// </summary>
    private void SelectItem(CustomerAccountBind? entity)
    {
        if (entity == null) return;

        WeakReferenceMessenger.Default.Send(new VMSendMessage<CustomerAccountBind>(new List<CustomerAccountBind> { entity }), NavParameter!.SendMessageToken);

        if (RequestCondition.GoBackOnSelect)
            NavigateBack();
    }
    #endregion

    #region Instance Properties
    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    public ObservableCollection<CustomerAccountBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }

    public CustomerRequestCondition RequestCondition { get; set; }

    /// <summary>
    /// For example, MoneyId 2 gives api/v1/customeraccount/money/2.
    /// </summary>
    private string BasePath => $@"{_prefix}{_version}{_controller}{_money}/{RequestCondition.MoneyId}";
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

            var response = await _apiService.GetListAsync<CustomerAccountRTO>(path,
                                                        _variableService.Token,
                                                        cancelTokenSource.Token);

            if (clearBeforeLoading)
            {
                OffSetStatus = 0;
                Collection.Clear();
            }

            Collection.AddRange(_mapper.Map<List<CustomerAccountBind>>(response));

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

    /// <summary>
    /// Returns to the caller with the parameter it passed out, so a caller that passed its own
    /// NavigationParameter gets it back.
    /// </summary>
    private void NavigateBack()
    {
        _navigationService.HavingParameter(x => x.SetPassObject(NavParameter!.ObjectModel)).Navigate(NavParameter!.ViewGoBack);
    }
    #endregion

    #region Overrides
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);

        // If the parameter has any other type, the previous NavParameter and condition stay.
        if (parameter is NavigationParameter p)
        {
            NavParameter = p;
            RequestCondition = p.Condition as CustomerRequestCondition ?? new CustomerRequestCondition();
        }

        OffSetStatus = 0;
        _activeSearchText = null;
        LoadCollection($@"{BasePath}{_offset}/{OffSetStatus}{_limit}/{LimitItem}", true);

        _topBarService.SetPageTitle(PageTitle);
        _keysService.SetViewType<CustomerAccountSearchViewModel>();
        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();

        // Goes back without sending any account.
        NavigateBack();
    }

    #endregion
}
