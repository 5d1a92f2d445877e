/*
 * Supports a picker page for WayAdmin rows: it loads pages from the API into Collection, applies a
 * description search, deletes a row after confirmation, and returns the chosen rows to the calling
 * page. Page entry, Reload and Search start from offset zero and ask LoadCollection to replace the
 * rows. LoadMore raises OffSetStatus and asks it to append. _activeSearchText carries the filter
 * across pages so that appended rows match the ones shown. Selections are sent with
 * WeakReferenceMessenger on NavParameter.SendMessageToken, and then the view navigates back.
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

public class WayAdminSearchViewModel : BaseViewModel
{
    private string _searhText;
    /// <summary>
    /// The filter behind the current rows; null means none. Paging reads it, so text typed but not
    /// searched has no effect on LoadMore.
    /// </summary>
    private string? _activeSearchText;
    private ObservableCollection<WayAdminBind> _collection;

    private readonly string _controller = "/WayAdmin";

    public WayAdminSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfWayAdmin, MaterialDesignIcons.Needle);

        SearchCommand     = new RelayCommand(Search);
        ConfirmCommand    = new RelayCommand(Confirm);
        ReloadCommand     = new RelayCommand(Reload);
        LoadMoreCommand   = new RelayCommand(LoadMore);
        DeleteCommand     = new RelayCommand<WayAdminBind>(Delete);
        SelectCommand     = new RelayCommand<WayAdminBind>(SelectItem);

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
    /// Stops early with a warning if there is no connection, and does nothing unless the user
    /// confirms. A false result from DeleteAsync leaves the row, and exceptions end up in
    /// ShowError.
    /// </summary>
    private async void Delete(WayAdminBind entity)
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

            if (result == MessageBoxResult.OK)
            {
                // Stored in the shared _cancelTokenSource field and in the local variable. The
                // local one is disposed in finally and is null when no request was made.
                _cancelTokenSource = cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);

                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // The deleted row shifts later server rows down by one. Lowering the offset keeps
                // the next page from missing one: an offset of 20 and a step of 20 gives 39 rather
                // than 40.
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
            cancelTokenSource?.Dispose();
        }
    }

    private void LoadMore()
    {
        string path = "";

        // The step is added up front. A failed append in LoadCollection subtracts it again, so a
        // run of 0, 20, error leaves 0.
        OffSetStatus += _variableService.LimitItem;

        // Paging after a search keeps the description filter applied.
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
        var selectItems = Collection.Where(x => x.IsSelected).ToList();

        // A selection must contain at least one row and no more than NavParameter.MaxItemSelect.
        // For example, a maximum of 3 with four ticked rows shows the warning.
        if (selectItems.Count <= 0 || selectItems.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
        }
        else
        {
            // Delivered on the caller's token so that only its registered recipient receives the
            // rows.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<WayAdminBind>(selectItems), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    private void Search()
    {
        // Empty text returns immediately, keeping the rows and the active filter. Only Reload
        // removes a filter.
        if (string.IsNullOrEmpty(SearhText)) return;

        _activeSearchText = SearhText;
        OffSetStatus = 0;

        // The search term is trimmed, upper-cased and URL-encoded. LoadMore treats
        // _activeSearchText the same way.
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, true);
    }

    #endregion

    #region LOADING DATA RESOURCCE

    public string SearhText
    {
        get { return _searhText; }
        set { SetProperty(ref _searhText, value); }
    }

    public ObservableCollection<WayAdminBind> Collection
    {
        get => _collection;
        set { SetProperty(ref _collection, value); }
    }

    /// <summary>
    /// Loads one page and maps it to WayAdminBind rows. As an async void method it is not awaited
    /// by its callers and catches its own failures.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource = cancelTokenSource;
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<WayAdminRTO>(path, _variableService.Token, cancelTokenSource.Token);

            // The clear follows the response, so a failed replace leaves the old rows in place.
            if (clearBeforeLoading) 
            { 
                OffSetStatus = 0; 
                Collection.Clear(); 
            }

            Collection.AddRange(_mapper.Map<List<WayAdminBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            // Only appends roll back the offset step; a replace load has already started at zero.
            if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }
    #endregion

    #region VIEWMODEL FORMAT BEHAVIOUR

    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);

        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    /// <summary>
    /// Direct single-row pick: sends a one-item list on the same token without the MaxItemSelect
    /// check.
    /// </summary>
    private void SelectItem(WayAdminBind entity)
    {
        if (entity is null) return;

        WeakReferenceMessenger.Default.Send(new VMSendMessage<WayAdminBind>(new List<WayAdminBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter nav)
        {
            // When the parameter is not a NavigationParameter, the previous NavParameter is kept.
            NavParameter = nav;
        }

        OffSetStatus = 0;
        _activeSearchText = null;

        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        
        LoadCollection(path, true);

        // LoadCollection is not awaited, so the title and focus are applied while the first page
        // may still be loading.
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
