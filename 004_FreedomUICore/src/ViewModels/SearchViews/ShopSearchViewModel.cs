/*
 * Runs a shop picker page over a web API: it pages through shops, filters by a search term,
 * deletes one shop at a time and passes selected shops back to the opening page. First-page loads
 * come from OnNavigateToAsync, Reload and Search, each resetting OffSetStatus and replacing the
 * list. LoadMore steps the offset by one page and appends, continuing the filter stored in
 * _activeSearchText. LoadCollection makes every request and restores the offset when an append
 * throws. SelectItem and Confirm send through WeakReferenceMessenger with
 * NavParameter.SendMessageToken, then navigate to NavParameter.ViewGoBack.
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

public class ShopSearchViewModel : BaseViewModel
{
    private string _searhText;
    /// <summary>
    /// Last submitted search term; null tells LoadMore to request unfiltered pages.
    /// </summary>
    private string? _activeSearchText;
    private ObservableCollection<ShopBind> _collection;
    private readonly string _controller = "/Shops";

    /// <summary>
    /// Collection is initialised empty so bindings, Confirm and LoadCollection never see null.
    /// </summary>
    public ShopSearchViewModel()
    {
        PageTitle = new PageTitle(Lang.SearchOfShops, MaterialDesignIcons.Store);

        SearchCommand = new RelayCommand(Search);
        ConfirmCommand = new RelayCommand(Confirm);
        ReloadCommand = new RelayCommand(Reload);
        LoadMoreCommand = new RelayCommand(LoadMore);
        DeleteCommand = new RelayCommand<ShopBind>(Delete);
        SelectCommand = new RelayCommand<ShopBind>(SelectItem);

        Collection = [];
    }


    public ICommand SearchCommand { get; private set; }
    public ICommand ConfirmCommand { get; private set; }
    public ICommand ReloadCommand { get; private set; }
    public ICommand LoadMoreCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }




    /// <summary>
    /// Deletion needs a connection and an OK from the confirmation dialog; otherwise it returns
    /// with nothing changed. All failures are caught here because an async void method cannot
    /// report them to a caller.
    /// </summary>
    private async void Delete(ShopBind entity)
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
                // Local timeout source, disposed in finally whether the request succeeds, fails or
                // throws.
                cancelTokenSource = new CancellationTokenSource();
                cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                IsBusy = true;

                var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                if (!isSuccess)
                {
                    // A failed delete leaves the row and offset unchanged.
                    IsBusy = false;
                    return;
                }

                Collection.Remove(entity);
                // Shifts the offset back by one because the server's remaining rows move up. With
                // pages of 20 and OffSetStatus 20, one delete gives 19, so the next LoadMore
                // starts at 39 and no shop is skipped.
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
        // Raised first, then lowered again by LoadCollection if this append throws.
        OffSetStatus += _variableService.LimitItem;

        // Paging keeps the filter of the last search.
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

    /// <summary>
    /// Clears the filter and replaces the list with the first unfiltered page.
    /// </summary>
    private void Reload()
    {
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";

        LoadCollection(path, true);
    }

    /// <summary>
    /// Returns only this shop, with no tick-box or maximum check; a null argument does nothing.
    /// </summary>
    private void SelectItem(ShopBind entity)
    {
        if (entity == null) { return; }

        // Send SelectedCollection with custom token
        WeakReferenceMessenger.Default.Send(new VMSendMessage<ShopBind>([entity]), NavParameter.SendMessageToken);

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    private void Confirm()
    {
        var selected = Collection.Where(x => x.IsSelected).ToList();
        // Valid only with one to NavParameter.MaxItemSelect ticked shops. For example, with none
        // ticked a warning shows and navigation does not happen.
        if (selected.Count <= 0 || selected.Count > NavParameter.MaxItemSelect)
        {
            _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);
        }
        else
        {
            // Send SelectedCollection with custom token
            WeakReferenceMessenger.Default.Send(new VMSendMessage<ShopBind>(selected), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
    }

    /// <summary>
    /// Empty or null text is ignored. A real term is stored for paging, and the query restarts at
    /// offset 0 with the term trimmed, upper-cased and URL-encoded.
    /// </summary>
    private void Search()
    {
        if (string.IsNullOrEmpty(SearhText)) { return; }

        _activeSearchText = SearhText;
        OffSetStatus = 0;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";

        LoadCollection(path, true);
    }






    public string SearhText
    {
        get => _searhText;
        set => SetProperty(ref _searhText, value);
    }

    public ObservableCollection<ShopBind> Collection
    {
        get => _collection;
        set => SetProperty(ref _collection, value);
    }
    
    /// <summary>
    /// Replace or append depending on clearBeforeLoading. The clear runs only after the response
    /// arrives, so the previous rows stay visible meanwhile.
    /// </summary>
    private async void LoadCollection(string path, bool clearBeforeLoading)
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var response = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, cancelTokenSource.Token);
            if (clearBeforeLoading)
            {
                // Keeps OffSetStatus in step with a list that now holds only the first page.
                OffSetStatus = 0;
                Collection.Clear();
            }

            Collection.AddRange(_mapper.Map<List<ShopBind>>(response));
            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only appends undo their offset step; replaces already began at zero.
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
    /// Sets the page title before loading, keeps the old NavParameter unless a NavigationParameter
    /// is passed, resets the filter and offset, loads the first page and focuses the search box.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        if (parameter is NavigationParameter navParameter)
        {
            NavParameter = navParameter;
        }

        _topBarService.SetPageTitle(PageTitle);
        OffSetStatus = 0;
        _activeSearchText = null;
        var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
        LoadCollection(path, true);
        _focusService.SetTextboxFocus("searchTextbox");
    }

    /// <summary>
    /// Navigates back without publishing any shops.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack);
    }



}
