/*
 * Lists job sectors from the server page by page, lets the user search, delete and select them,
 * and returns the selection to the calling view. OnNavigateToAsync, Reload and Search set
 * OffSetStatus to 0 and have LoadCollection replace the list. LoadMore moves the shared offset one
 * page on and appends results, reusing the filter saved in _activeSearchText. Delete drops a
 * sector on the server and from the list and lowers the offset by one. Confirm and SelectItem send
 * rows under NavParameter.SendMessageToken and then navigate to NavParameter.ViewGoBack.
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
public class JobSectorSearchViewModel : BaseViewModel
{
    /// <summary>
    /// The filter of the search that last ran. LoadMore reads this instead of SearhText, so unsent
    /// edits in the box do not change paging; null means no filter.
    /// </summary>
    private string? _activeSearchText;
    /// <summary>
    /// Segment after _prefix and _version in every path this view requests.
    /// </summary>
    private readonly string _controller = "/JobSectors";

    public JobSectorSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.job_Sectors, MaterialDesignIcons.AccountSwitch);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<JobSectorBind>(Delete);

        SelectCommand = new RelayCommand<JobSectorBind>(SelectItem);

        Collection = new ObservableCollection<JobSectorBind>();
    }

    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }

    /// <summary>
    /// Nothing is sent without a connection or without an OK from the confirmation dialog. Any
    /// exception, including cancellation once the timeout passes, is caught, clears IsBusy and
    /// shows its message.
    /// </summary>
    private async void Delete(JobSectorBind entity)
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

                // The path names one record by Id after the controller segment, with no paging
                // parts.
                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);

                // When the server reports failure, the row stays and no success notice appears.
                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // Later server rows shift back by one after a delete, so the offset does too. With
                // a page size of 25, an offset of 25 becomes 24, and the next LoadMore asks from
                // 49.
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
            // The source exists only if the user confirmed, hence the null-conditional dispose.
            cancelTokenSource?.Dispose();
        }
    }

    private void Confirm()
    {
        var selectedItems = Collection.Where(x => x.IsSelected).ToList();

        // Between 1 and NavParameter.MaxItemSelect rows must be ticked. With a maximum of 5, six
        // ticked rows show a warning and the page stays open.
        if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            return;
        }

        // The rows are published before navigating away, under the caller's token, so recipients
        // registered with that token receive them.
        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<JobSectorBind>(selectedItems), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private void SelectItem(JobSectorBind entity)
    {
        // One row goes back directly, without Confirm's count limit. A null parameter is ignored.
        if (entity == null) return;

        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<JobSectorBind>(new List<JobSectorBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private string _searhText;

    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    private ObservableCollection<JobSectorBind> _collection;

    /// <summary>
    /// Created empty in the constructor so list operations never meet null. Setting a new
    /// collection notifies bindings.
    /// </summary>
    public ObservableCollection<JobSectorBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }

    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);
        // Sets IsSelected on every loaded row, working on a ToList snapshot.
        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        // Other parameter types leave the previous NavParameter in place.
        if (parameter is NavigationParameter navigationParameter)
        {
            NavParameter = navigationParameter;
        }

        // Every visit begins on the first unfiltered page, discarding any earlier filter.
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
        _topBarService.SetPageTitle(PageTitle);
        // Moves focus to the element named "searchTextbox".
        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();
        // Navigates back without a message, so no selection reaches the caller.
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    /// <summary>
    /// Async void started from commands and navigation without await, so it must catch its own
    /// errors. Each load makes and disposes its own token source, so overlapping loads do not
    /// dispose each other's.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        // Created ahead of the try so the finally disposes it in all cases; the timeout comes from
        // _findResourcesService.
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<JobSectorRTO>(path, _variableService.Token,
                cancelTokenSource.Token);

            // Old rows are removed only after a successful response, so failures keep the current
            // list visible.
            if (clearBeforeLoading)
            {
                OffSetStatus = 0;
                Collection.Clear();
            }

            // New mapped rows go after those already in the list.
            Collection.AddRange(_mapper.Map<List<JobSectorBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only appending loads take back LoadMore's step. With a page size of 25, an offset of
            // 50 returns to 25. Clearing loads stay at 0.
            if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    private void LoadMore()
    {
        var path = "";
        // Step one page forward before requesting. For example, with a page size of 25, the
        // offsets go 0, then 25, then 50. The step is taken back if the request fails.
        OffSetStatus += _variableService.LimitItem;

        // After a search the next page keeps its filter, built from _activeSearchText trimmed,
        // upper-cased and URL-encoded as in Search.
        if (string.IsNullOrEmpty(_activeSearchText))
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        }
        else
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
        }

        // False keeps the shown rows and lets LoadCollection undo the offset step on failure.
        LoadCollection(path, false);
    }

    /// <summary>
    /// Forgets the filter and restarts at the first page. The text box keeps its text, but later
    /// pages are unfiltered.
    /// </summary>
    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);
    }

    private void Search()
    {
        // An empty box changes nothing. Whitespace-only text is accepted and becomes empty after
        // trimming.
        if (string.IsNullOrEmpty(SearhText))
            return;
        _activeSearchText = SearhText;

        try
        {
            OffSetStatus = 0;
            // The trimmed, upper-cased text is URL-encoded after the description marker, so " it "
            // is sent as the encoded "IT".
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }
}
