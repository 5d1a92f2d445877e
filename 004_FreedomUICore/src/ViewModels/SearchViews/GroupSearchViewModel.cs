/*
 * Lets the user browse, search, delete and pick groups from a paged server list, then returns the
 * picked rows to the view that opened this page. Arriving by navigation, Reload and Search all
 * reset OffSetStatus and call LoadCollection with clearing on. LoadMore advances the shared
 * offset, appends rows, and reuses _activeSearchText as its filter. Delete removes one row on the
 * server and locally, then pulls the offset back by one. Confirm and SelectItem send the chosen
 * rows on the messenger under NavParameter.SendMessageToken and then navigate to
 * NavParameter.ViewGoBack, both stored by OnNavigateToAsync.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.ViewModels.SearchViews;

public class GroupSearchViewModel : BaseViewModel
{
    /// <summary>
    /// Holds the filter of the last search that actually ran, kept apart from SearhText so typing
    /// without searching does not change what LoadMore pages through; null means the list is
    /// unfiltered.
    /// </summary>
    private string? _activeSearchText;
    /// <summary>
    /// Resource segment placed after _prefix and _version in every request path, both for the paged
    /// list queries and for deleting one record by Id.
    /// </summary>
    private readonly string _controller = "/Groups";

    public GroupSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfGroups, MaterialDesignIcons.Group);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<GroupBind>(Delete);
        SelectCommand = new RelayCommand<GroupBind>(SelectItem);

        Collection = new ObservableCollection<GroupBind>();
    }

    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }

    /// <summary>
    /// Checks the connection and asks for confirmation before any request, so having no connection
    /// or declining the dialog leaves the list and the offset untouched. Any error, including
    /// cancellation when the token's timeout runs out, ends in the catch, which clears IsBusy.
    /// </summary>
    private async void Delete(GroupBind entity)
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
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                IsBusy = true;

                // Deletion targets a single record by its Id appended to the controller segment,
                // with no paging segments in the path.
                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);

                // On a false result the row stays in the list, the offset is unchanged, and no
                // success message is shown.
                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // The server list is now one row shorter, so the offset steps back by one to keep
                // the next page from skipping a row. For example, with a page size of 20, an
                // offset of 20 becomes 19 and the next LoadMore asks from 39 instead of 40.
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
            // The source is still null when there was no connection or the user declined, hence
            // the null-conditional dispose.
            cancelTokenSource?.Dispose();
        }
    }

    private void LoadMore()
    {
        var path = "";
        // The offset moves forward by one page before the request is sent. For example, with a
        // page size of 20, the first load asks from 0 and the next one asks from 20. A failed
        // request rolls the offset back.
        OffSetStatus += _variableService.LimitItem;

        // Paging reuses the last search's text, so more rows stay inside the same filter. The
        // text is trimmed, upper-cased and URL-encoded the same way as in Search.
        if (string.IsNullOrEmpty(_activeSearchText))
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        }
        else
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
        }

        // Passing false keeps the rows already shown and tells LoadCollection to undo this offset
        // step if the request fails.
        LoadCollection(path, false);
    }

    /// <summary>
    /// Drops the active filter and restarts from offset 0. The text box keeps its text, but any
    /// LoadMore after this pages through the unfiltered list.
    /// </summary>
    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);
    }

    private void Confirm()
    {
        var selectedItems = Collection.Where(x => x.IsSelected).ToList();

        // The number of selected rows must be from 1 to NavParameter.MaxItemSelect inclusive. With
        // a maximum of 3, selecting 0 or 4 rows shows a warning and the page stays open.
        if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            return;
        }

        // The message is sent before navigating back, under the token the opening view supplied,
        // so it reaches recipients registered with that token.
        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<GroupBind>(selectedItems), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private void Search()
    {
        // Empty text returns at once, leaving the list and the active filter as they are. Text
        // made only of spaces passes this check and is trimmed before encoding.
        if (string.IsNullOrEmpty(SearhText))
            return;
        _activeSearchText = SearhText;

        try
        {
            OffSetStatus = 0;

            // The text is trimmed and upper-cased before URL encoding, so "  sales " is sent as
            // the encoded form of "SALES".
            var path =
                $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// A single row is sent straight back without the MaxItemSelect check that Confirm applies. A
    /// null parameter does nothing.
    /// </summary>
    private void SelectItem(GroupBind entity)
    {
        if (entity == null) return;

        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<GroupBind>(new List<GroupBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private string _searhText;

    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    private ObservableCollection<GroupBind> _collection;

    /// <summary>
    /// Replacing the collection notifies the view. The constructor creates it, so loads and deletes
    /// never start on a null list.
    /// </summary>
    public ObservableCollection<GroupBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }

    /// <summary>
    /// Async void because it is started from commands and navigation without being awaited, so
    /// every failure has to be caught here. Each call disposes only the token source it made, so
    /// a second call cannot dispose the first call's source.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        // Created before the try because the finally disposes it on every path. The timeout comes
        // from _findResourcesService.
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<GroupRTO>(path, _variableService.Token,
                cancelTokenSource.Token);

            // Clearing happens only after the response arrives, so a failed search or reload keeps
            // the previous rows on screen.
            if (clearBeforeLoading)
            {
                OffSetStatus = 0;
                Collection.Clear();
            }

            // Mapped rows are appended after any rows kept from earlier pages.
            Collection.AddRange(_mapper.Map<List<GroupBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only a paged load rolls the offset back, undoing LoadMore's step. With a page size
            // of 20, an offset of 40 returns to 20. Loads that clear already started from 0.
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
        // ToList takes a snapshot of the rows, then each row's IsSelected is set to the toggle's
        // value.
        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        // A parameter of any other type keeps the NavParameter from before.
        if (parameter is NavigationParameter navigationParameter)
        {
            NavParameter = navigationParameter;
        }

        // Each arrival starts unfiltered from the first page, dropping any filter left from an
        // earlier visit.
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);

        _topBarService.SetPageTitle(PageTitle);
        // Focus moves to the element named "searchTextbox" so a query can be typed at once.
        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();
        // Leaves without sending a message, so the opening view receives no selection.
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }
}
