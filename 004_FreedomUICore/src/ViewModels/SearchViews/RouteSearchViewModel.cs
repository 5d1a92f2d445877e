/*
 * Drives a route picker page: it lists routes from a web API one page at a time, filters them by a
 * search term, deletes single routes and hands the chosen routes back to the page that opened it.
 * OnNavigateToAsync, Reload and Search reset OffSetStatus and replace the list with a first page.
 * LoadMore advances the offset and appends the next page, reusing _activeSearchText. Every load
 * goes through LoadCollection. Confirm and SelectItem publish the selection under
 * NavParameter.SendMessageToken and navigate to NavParameter.ViewGoBack, so navigation must have
 * supplied NavParameter first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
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

public class RouteSearchViewModel : BaseViewModel
{
    private string _searhText;
    private ObservableCollection<RouteBind> _collection;
    /// <summary>
    /// Term of the last Search, reused by LoadMore. Null selects the unfiltered path, and Reload
    /// and OnNavigateToAsync clear it.
    /// </summary>
    private string? _activeSearchText;
    private readonly string _controller = "/Routes";


    /// <summary>
    /// Collection starts empty rather than null, so the bound view, Confirm and LoadCollection can
    /// use it before any response arrives.
    /// </summary>
    public RouteSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfRoute, MaterialDesignIcons.Highway);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<RouteBind>(Delete);
        SelectCommand = new RelayCommand<RouteBind>(SelectItem);

        Collection = [];
    }


    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }




    /// <summary>
    /// Checks connectivity, then asks for confirmation, and deletes on the server before removing
    /// the row locally; declining the dialog changes nothing. As an async void handler it must
    /// handle its own failures, which the catch does by clearing IsBusy and showing the message.
    /// </summary>
    private async void Delete(RouteBind entity)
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
                // The source also goes into the shared _cancelTokenSource, but finally disposes
                // the local reference, so this call releases exactly the source it created.
                // GetCancelTokenAfter caps how long the request may run.
                cts = _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // Keeps paging aligned after the server loses a row. With a page size of 20 and 40
                // rows shown, OffSetStatus is 20; deleting one makes it 19, so the next LoadMore
                // asks from 39, the first row not yet shown.
                OffSetStatus--;
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            }
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            cts?.Dispose();
        }
    }



    private void LoadMore()
    {
        var path = "";
        // The offset moves before the request. LoadCollection subtracts the same amount if the
        // append throws, so a retry starts from the same place.
        OffSetStatus += _variableService.LimitItem;

        // After a search, paging continues the filtered query instead of the full list.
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
        _activeSearchText = null;
        OffSetStatus = 0;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
    }

    /// <summary>
    /// Needs between one and NavParameter.MaxItemSelect ticked routes. For example, with a maximum
    /// of 1, ticking two shows a warning and the page stays open.
    /// </summary>
    private void Confirm()
    {
        var selected = Collection.Where(x => x.IsSelected).ToList();
        if (selected.Count <= 0 || selected.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
        }
        else
        {
            // Send SelectedCollection with custom token
            WeakReferenceMessenger.Default.Send(new VMSendMessage<RouteBind>(selected), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    /// <summary>
    /// Ignores a null or empty term and leaves the current list and filter as they are. Otherwise
    /// it starts a new filtered query at offset 0, with the term trimmed, upper-cased and
    /// URL-encoded as the last path segment.
    /// </summary>
    private void Search()
    {
        if (string.IsNullOrEmpty(SearhText)) { return; }

        _activeSearchText = SearhText;
        OffSetStatus = 0;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, true);
    }


    /// <summary>
    /// Single-item shortcut that skips the tick boxes and the MaxItemSelect check. A null argument
    /// from the binding is ignored.
    /// </summary>
    private void SelectItem(RouteBind entity)
    {
        if (entity == null) { return; }

        // Send SelectedCollection with custom token
        WeakReferenceMessenger.Default.Send(new VMSendMessage<RouteBind>([entity]), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }






    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    public ObservableCollection<RouteBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }
    

    /// <summary>
    /// Shared loader: clearBeforeLoading chooses replace or append. Clearing happens only after the
    /// await, so the old rows stay visible until the response arrives.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var response = await _apiService.GetListAsync<RouteRTO>(path, _variableService.Token, cancelTokenSource.Token);
            if (clearBeforeLoading)
            {
                // Zeroed again on the replace path, so OffSetStatus and the list describe the same
                // first page.
                OffSetStatus = 0;
                Collection.Clear();
            }

            Collection.AddRange(_mapper.Map<List<RouteBind>>(response));
            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only an append rolls back, undoing LoadMore's increment. Replace loads already
            // started from zero.
            if (!clearBeforeLoading) { OffSetStatus -= _variableService.LimitItem; }
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Select and un select All Items 
    /// </summary>
    /// <param name="value"></param>
    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);
        Collection.ToList().ForEach(x => x.IsSelected = value);
    }



    /// <summary>
    /// Runs on every arrival at the page. If the argument is not a NavigationParameter, the
    /// previous NavParameter is kept. It then drops any filter, loads the first page, sets the
    /// title and focuses the search box.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter navParameter)
        {
            NavParameter = navParameter;
        }

        _activeSearchText = null;
        OffSetStatus = 0;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);
        _topBarService.SetPageTitle(PageTitle);
        _focusService.SetTextboxFocus("searchTextbox");
    }

    /// <summary>
    /// Leaves without publishing any selection.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }



}
