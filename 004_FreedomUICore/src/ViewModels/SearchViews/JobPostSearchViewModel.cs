/*
 * Shows job posts from the server in pages, with search, delete and selection, and sends the
 * chosen posts back to the view that opened it. OnNavigateToAsync, Reload and Search reset
 * OffSetStatus and make LoadCollection replace the rows. LoadMore steps the offset forward and
 * appends the next page, filtered by _activeSearchText when a search ran. Delete removes a post on
 * the server, then locally, and lowers the offset by one. Confirm and SelectItem publish the rows
 * under NavParameter.SendMessageToken before returning to NavParameter.ViewGoBack.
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
public class JobPostSearchViewModel : BaseViewModel
{
    /// <summary>
    /// Holds the text of the last search that was run, not the live text box value, so LoadMore
    /// keeps the filter that produced the rows on screen. It is null when the list is unfiltered.
    /// </summary>
    private string? _activeSearchText;
    /// <summary>
    /// Path segment that follows _prefix and _version in the list and delete requests of this view.
    /// </summary>
    private readonly string _controller = "/JobPosts";

    public JobPostSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfJobPost, MaterialDesignIcons.BadgeAccount);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<JobPostBind>(Delete);

        Collection = new ObservableCollection<JobPostBind>();

        SelectCommand = new RelayCommand<JobPostBind>(SelectItem);
    }

    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }


    /// <summary>
    /// Returns early on no connection or a declined confirmation, leaving the list and the offset
    /// as they were. Failures, including timeout cancellation, land in the catch, which clears
    /// IsBusy and shows the error message.
    /// </summary>
    private async void Delete(JobPostBind entity)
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

                // Only the record Id follows the controller segment; paging markers are not part
                // of a delete path.
                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";

                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);

                // A false result keeps the row in the list and shows no success message.
                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // One fewer row on the server shifts later rows back by one, so the offset
                // follows. With a page size of 10, an offset of 10 becomes 9 and the next LoadMore
                // asks from 19.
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
            // Null-conditional because no source is created when the method returns before the
            // confirmation is accepted.
            cancelTokenSource?.Dispose();
        }
    }

    private void Confirm()
    {
        var selectedItems = Collection.Where(x => x.IsSelected).ToList();

        // The selection must hold at least one row and no more than NavParameter.MaxItemSelect.
        // With a maximum of 1, two ticked rows trigger the warning and nothing is sent.
        if (selectedItems.Count <= 0 || selectedItems.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
            return;
        }

        // Sent under the token from the navigation parameter, so recipients registered with that
        // token get the rows; navigation back happens only after sending.
        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<JobPostBind>(selectedItems), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private void SelectItem(JobPostBind entity)
    {
        // Sends one row directly, skipping the count check that Confirm performs. Null is ignored.
        if (entity == null) return;

        WeakReferenceMessenger.Default.Send(
            new VMSendMessage<JobPostBind>(new List<JobPostBind> { entity }), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private string _searhText;

    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    private ObservableCollection<JobPostBind> _collection;

    /// <summary>
    /// The constructor fills this with an empty collection, so Clear, AddRange and Remove always
    /// have a list. Replacing it raises a change notification.
    /// </summary>
    public ObservableCollection<JobPostBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }

    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);
        // Works on a ToList snapshot and sets IsSelected on every row currently loaded.
        Collection.ToList().ForEach(x => x.IsSelected = value);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter navigationParameter)
        {
            // Kept only when the parameter is a NavigationParameter; otherwise the earlier one
            // stays in use.
            NavParameter = navigationParameter;
        }

        // Each visit resets paging and forgets the previous filter before loading the first page.
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
        _topBarService.SetPageTitle(PageTitle);
        // Puts keyboard focus on the element named "searchTextbox".
        _focusService.SetTextboxFocus("searchTextbox");
    }

    public override void GoBack()
    {
        base.GoBack();
        // No message is sent on this path, so the calling view gets no selection.
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    /// <summary>
    /// Async void, called without await, so exceptions must be caught here. Each call makes and
    /// disposes its own token source, so overlapping calls do not dispose each other's.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        // Made outside the try so the finally can always dispose it; the timeout comes from
        // _findResourcesService.
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var response = await _apiService.GetListAsync<JobPostRTO>(path, _variableService.Token,
                cancelTokenSource.Token);

            // The rows are cleared only once the response is in, so a failed reload or search
            // leaves the old rows visible.
            if (clearBeforeLoading)
            {
                OffSetStatus = 0;
                Collection.Clear();
            }

            // Mapped posts are added after the rows already shown.
            Collection.AddRange(_mapper.Map<List<JobPostBind>>(response));

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only appending loads undo LoadMore's step. With a page size of 10, an offset of 20
            // drops back to 10. Clearing loads keep their offset of 0.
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
        // The offset is advanced before the path is built. For example, with a page size of 10,
        // loads fetch from 0, then 10, then 20. The offset is rolled back when a request
        // fails.
        OffSetStatus += _variableService.LimitItem;

        // After a search, the extra page keeps the same filter. The text is
        // normalised exactly as in Search.
        if (string.IsNullOrEmpty(_activeSearchText))
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        }
        else
        {
            path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(_activeSearchText.Trim().ToUpper())}";
        }

        // False means append to the current rows and roll the offset back on failure.
        LoadCollection(path, false);
    }

    /// <summary>
    /// Clears the filter and loads the first page again. SearhText itself is not cleared, but later
    /// pages come unfiltered.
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
        // Empty text changes nothing. Whitespace-only text passes and is trimmed before encoding.
        if (string.IsNullOrEmpty(SearhText))
            return;
        _activeSearchText = SearhText;

        try
        {
            OffSetStatus = 0;
            // The path adds the description marker and the trimmed, upper-cased, URL-encoded text,
            // so " driver" is sent as the encoded "DRIVER".
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{StringHelper.ToUrlEncodeClient(SearhText.Trim().ToUpper())}";
            LoadCollection(path, true);
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }
}
