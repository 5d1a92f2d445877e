/*
 * Lists source products from the API one page at a time, filters them by a text search, deletes
 * single records, and hands chosen records back to the screen that opened this one.
 * OnNavigateToAsync, Search, Reload and LoadMore each build a path and pass it to LoadCollection,
 * which either replaces the rows or appends to them. OffSetStatus holds the offset of the last
 * page requested and is shared by these methods and by Delete. Confirm, SelectItem and GoBack read
 * NavParameter, so they depend on OnNavigateToAsync having received a NavigationParameter first.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.ConstantVariable;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class SourceProductSearchViewModel : BaseViewModel
    {
        public SourceProductSearchViewModel() : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfSourceProduct, MaterialDesignIcons.AirplaneLanding);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<SourceProductBind>(Delete);
            SelectCommand = new RelayCommand<SourceProductBind>(SelectItem);
            Collection = new ObservableCollection<SourceProductBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// Removes the row locally only after the server reports success. A false result just
        /// clears the busy flag without any message. Exceptions, including the cancellation raised
        /// when the GetCancelTokenAfter timeout runs out, end in an error notification.
        /// </summary>
        private async void Delete(SourceProductBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet()) { _statusNotifyService.ShowWarning(Lang.CheckInternetConnection); return; }
                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    // The token source is created only after the user confirms. That is why it
                    // starts as null and is disposed conditionally.
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    if (!isSuccess) { IsBusy = false; return; }

                    Collection.Remove(entity);
                    // One row fewer is now shown, so the next page starts one row earlier. For
                    // example, offset 20 becomes 19, and a later LoadMore with a page size of 20
                    // asks for offset 39.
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

        /// <summary>
        /// The offset is advanced before the path is built, for example from 0 to 20 when
        /// _variableService.LimitItem is 20. If the request fails, LoadCollection moves it back by
        /// the same amount.
        /// </summary>
        private void LoadMore()
        {
            var path = "";
            OffSetStatus += _variableService.LimitItem;

            // Paging follows the last executed search rather than the text box, so edited but
            // unsearched text does not change which list is extended.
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
        /// Checked rows are sent through the messenger under SendMessageToken. Zero rows, or more
        /// than MaxItemSelect, only shows a warning and keeps the screen open. For example, with
        /// MaxItemSelect 1, checking two rows is rejected.
        /// </summary>
        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect) { _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem); return; }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<SourceProductBind>(list), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        /// <summary>
        /// Empty or null text leaves the list and the active filter unchanged. Storing the text
        /// lets LoadMore request further pages of the same filter.
        /// </summary>
        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText)) return;

            _activeSearchText = SearhText;
            OffSetStatus = 0;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// Sends only the clicked row, wrapped in a one-item list, and skips the MaxItemSelect
        /// check that Confirm applies.
        /// </summary>
        private void SelectItem(SourceProductBind entity)
        {
            if (entity == null) return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<SourceProductBind>(new() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }


        private string _searhText;
        /// <summary>
        /// Null while the unfiltered list is shown. Otherwise it holds the raw text of the last
        /// search, which LoadMore encodes again for each page.
        /// </summary>
        private string? _activeSearchText;

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        /** COLECCION PARA CARGAR DATOS A UNA VISTA */
        private readonly string _controller = "/sourceProducts";
        private ObservableCollection<SourceProductBind> _collection;

        /// <summary>
        /// PROPIEDAD DE TIPO GENERICA QUE CONTIENE UNA LISTA DE PRODUCTOS DE ORIGEN
        /// </summary>
        public ObservableCollection<SourceProductBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }

        /// <summary>
        /// METODO QUE ENVIA PATH AL SERVICIO DE API Y TRAE LA RESPUESTA Y PASA LOS DATOS A LA VARIBLE Collection
        /// </summary>
        /// <param name="path"></param>
        /// <param name="clearBeforeLoading"></param>
        private async void LoadCollection(string path, bool clearBeforeLoading)
        {
            // Because this is async void, callers return before the response arrives and never see
            // its failures, so every exception is caught and reported here.
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;

                var response = await _apiService.GetListAsync<SourceProductRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Rows are cleared only once the response has arrived, so the old rows stay
                // visible while waiting and remain if the request fails.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                Collection.AddRange(_mapper.Map<List<SourceProductBind>>(response));
                IsBusy = false;

            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Only an appending load moved the offset beforehand, so only that case is undone.
                // For example, a LoadMore that went from 20 to 40 returns to 20.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// SELECCIÓNA O DESELECCIONA TODOS LOS ELEMENTOS DE LA VISTA
        /// </summary>
        /// <param name="value"></param>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }


        /// <summary>
        /// Nav Inicio
        /// </summary>
        /// <param name="parameter"></param>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            // Any value that is not a NavigationParameter keeps the previous NavParameter.
            if (parameter is NavigationParameter) { NavParameter = parameter as NavigationParameter; }
            _topBarService.SetPageTitle(PageTitle);

            // Each arrival discards the search and offset left from an earlier visit and loads the
            // first unfiltered page.
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            _focusService.SetTextboxFocus("searchTextbox");
        }

        /// <summary>
        /// Goes back to ViewGoBack without sending any selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
