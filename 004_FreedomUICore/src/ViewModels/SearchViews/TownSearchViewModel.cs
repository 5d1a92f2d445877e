/*
 * Drives a town picker page: it loads town rows from the API one page at a time into Collection,
 * narrows them with a description search, deletes rows, and returns the chosen towns to the page
 * that opened it. Opening the page, Reload and Search each build a first-page path and call
 * LoadCollection so that it clears before adding rows. LoadMore moves OffSetStatus forward and
 * appends to what is already shown. The chosen rows leave through WeakReferenceMessenger on the
 * token carried in NavParameter, and then the view navigates back.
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

public class TownSearchViewModel : BaseViewModel
{
    private string _searhText;
    /// <summary>
    /// Holds the filter that produced the rows now shown, or null when they are unfiltered.
    /// LoadMore reads this field and not the text box, so editing the box without searching does
    /// not change paging.
    /// </summary>
    private string? _activeSearchText;
    private ObservableCollection<TownBind> _collection;

    private readonly string _controller = "/Towns";

    public TownSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfTown, MaterialDesignIcons.HomeCity);

        SearchCommand     = new RelayCommand(Search);
        ConfirmCommand    = new RelayCommand(Confirm);
        ReloadCommand     = new RelayCommand(Reload);
        LoadMoreCommand   = new RelayCommand(LoadMore);
        DeleteCommand     = new RelayCommand<TownBind>(Delete);
        SelectCommand     = new RelayCommand<TownBind>(SelectItem);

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
    /// Does nothing without a network connection or without the user's OK. If the API returns
    /// false, the row stays. Any exception clears the busy state and is shown as an error.
    /// </summary>
    private async void Delete(TownBind town)
    {
        CancellationTokenSource? ownTokenSource = null;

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
                // The source is also put in the shared _cancelTokenSource field. The local copy is
                // the one the finally block disposes, and it stays null when no request was sent.
                _cancelTokenSource = ownTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{town.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(town);
                // The server list now holds one row fewer, so the offset drops by one to keep the
                // next LoadMore from skipping a row. With an offset of 20 and a step of 20, the
                // next page starts at 39 instead of 40.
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
            ownTokenSource?.Dispose();
        }
    }

    private void LoadMore()
    {
        string path = "";

        // The offset moves forward before the request is sent. LoadCollection takes the step back
        // off if the append fails, so 0 becomes 20 and returns to 0 on an error.
        OffSetStatus += _variableService.LimitItem;

        // After a search the next page keeps the same description filter, so appended rows match
        // the rows already shown.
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
        var towns = Collection.Where(x => x.IsSelected).ToList();

        // Between one row and NavParameter.MaxItemSelect rows must be selected. With a maximum of
        // 1, selecting two rows shows the warning and sends nothing.
        if (towns.Count <= 0 || towns.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
        }
        else
        {
            // Sent on the caller's token, so only the recipient registered for that token gets the
            // list before navigation returns to its view.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<TownBind>(towns), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    private void Search()
    {
        // An empty box is ignored, and the current rows and filter stay as they are. Reload is
        // what clears a filter.
        if (string.IsNullOrEmpty(SearhText)) return;

        try
        {
            OffSetStatus = 0;

            // The text is trimmed, upper-cased and URL-encoded, so " paris " is sent as the
            // encoded form of "PARIS".
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";

            _activeSearchText = SearhText;
            LoadCollection(path, true);
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Selecting a single row this way skips Confirm: a one-item list goes out on the same token
    /// without the MaxItemSelect check.
    /// </summary>
    private void SelectItem(TownBind entity)
    {
        if (entity is null) return;

        WeakReferenceMessenger.Default.Send(new VMSendMessage<TownBind>(new List<TownBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    #endregion

    #region LOADING DATA RESOURCCE

    public string SearhText
    {
        get { return _searhText; }
        set { SetProperty(ref _searhText, value); }
    }

    public ObservableCollection<TownBind> Collection
    {
        get => _collection;
        set { SetProperty(ref _collection, value); }
    }

    /// <summary>
    /// Fetches one page and maps it to bindable rows. Because the method is async void, callers
    /// carry on before the rows arrive, and its errors are handled here.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<TownRTO>(path, _variableService.Token, cancelTokenSource.Token);

            // The clear happens only after the response has arrived, so a failed first-page load
            // leaves the earlier rows on screen.
            if (clearBeforeLoading) 
            { 
                OffSetStatus = 0; 
                Collection.Clear(); 
            }

            var towns = _mapper.Map<List<TownBind>>(response);

            Collection.AddRange(towns);

            IsBusy = false;
        }
        catch (Exception ex)
        {
            // Only an append undoes the LoadMore step; a clearing load already began at offset
            // zero.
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

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        _topBarService.SetPageTitle(PageTitle);

        if (parameter is NavigationParameter nav)
        {
            // If the parameter is of any other type, the earlier NavParameter is kept.
            NavParameter = nav;
        }

        // Loads from offset zero; LoadCollection also resets it to zero because it clears
        // first.
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        
        LoadCollection(path, true);

        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    #endregion
}
