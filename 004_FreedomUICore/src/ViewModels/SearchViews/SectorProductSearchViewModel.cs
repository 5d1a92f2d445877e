/*
 * Backs a sector-product picker that loads products from a web API in pages, narrows them with a
 * search term, deletes single entries and returns the chosen ones to the caller. Entry, Reload and
 * Search start again from offset 0 and replace the list. LoadMore moves OffSetStatus forward by
 * one page and appends, keeping the filter held in _activeSearchText. LoadCollection performs
 * every request, sets IsBusy and undoes the offset step when an append fails. Selections travel
 * through WeakReferenceMessenger under NavParameter.SendMessageToken before navigating to
 * NavParameter.ViewGoBack.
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

public class SectorProductSearchViewModel : BaseViewModel
{
    private string _searhText;
    /// <summary>
    /// Filter used by LoadMore; null means page through the unfiltered list.
    /// </summary>
    private string? _activeSearchText;
    private ObservableCollection<SectorProductBind> _collection;
    private readonly string _controller = "/sectorProducts";

    /// <summary>
    /// Commands are built once. The empty Collection lets the view and the loaders work before the
    /// first response.
    /// </summary>
    public SectorProductSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfSectorProduct, MaterialDesignIcons.VectorIntersection);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<SectorProductBind>(Delete);
        SelectCommand = new RelayCommand<SectorProductBind>(SelectItem);

        Collection = [];
    }


    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }




    /// <summary>
    /// Requires a connection and a confirmed dialog before deleting on the server; anything other
    /// than OK leaves the list alone. Because it is async void, the catch is where failures end: it
    /// clears IsBusy and shows the error.
    /// </summary>
    private async void Delete(SectorProductBind entity)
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
                // The source lives only in this call and is disposed in finally. Its delay comes
                // from GetCancelTokenAfter and bounds the request time.
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                if (!isSuccess)
                {
                    // A refused delete keeps the row and the offset.
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // Accounts for the row the server no longer returns. With pages of 20 and
                // OffSetStatus at 40 after two LoadMore calls, one delete gives 39, so the next
                // page starts at 59 rather than skipping a row.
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
            cancelTokenSource?.Dispose();
        }
    }



    private void LoadMore()
    {
        var path = "";
        // Incremented before the request; on failure LoadCollection subtracts it again.
        OffSetStatus += _variableService.LimitItem;

        // While a search is active, the next page comes from the same filtered query.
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

    /// <summary>
    /// Sends all ticked entries only when their count is from one to NavParameter.MaxItemSelect;
    /// with none ticked, a warning appears and nothing is sent.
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
            WeakReferenceMessenger.Default.Send(new VMSendMessage<SectorProductBind>(selected), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    /// <summary>
    /// A null or empty term returns without touching the list. Otherwise the term is stored for
    /// paging and sent trimmed, upper-cased and URL-encoded, from offset 0.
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
    /// Returns just this entry, bypassing tick boxes and the maximum check; null is ignored.
    /// </summary>
    private void SelectItem(SectorProductBind entity)
    {
        if (entity == null) { return; }

        // Send SelectedCollection with custom token
        WeakReferenceMessenger.Default.Send(new VMSendMessage<SectorProductBind>([entity]), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }






    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    public ObservableCollection<SectorProductBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }
    
    /// <summary>
    /// clearBeforeLoading true replaces the rows and false appends them. The clear happens after
    /// the await, so existing rows remain on screen while the request runs.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var response = await _apiService.GetListAsync<SectorProductRTO>(path, _variableService.Token, cancelTokenSource.Token);
            if (clearBeforeLoading)
            {
                // Repeated here so a replace always leaves the offset matching the first page.
                OffSetStatus = 0;
                Collection.Clear();
            }

            Collection.AddRange(_mapper.Map<List<SectorProductBind>>(response));
            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Rolls back only LoadMore's increment; a failed replace has nothing to undo.
            if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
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
    /// On each arrival it updates NavParameter when given a NavigationParameter, clears the filter,
    /// reloads the first page, sets the title and focuses the search box.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter navParameter)
        {
            NavParameter = navParameter;
        }

        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);
        _topBarService.SetPageTitle(PageTitle);
        _focusService.SetTextboxFocus("searchTextbox");
    }

    /// <summary>
    /// Goes back without sending a selection.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }



}
