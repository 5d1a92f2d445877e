/*
 * Lists states from the API page by page, with text search, single-record deletion, and return of
 * the chosen states to the calling screen through the messenger. Search, Reload, LoadMore and
 * OnNavigateToAsync build request paths and pass them to LoadCollection, which either replaces or
 * appends the mapped rows. OffSetStatus tracks the offset of the last requested page, and
 * _activeSearchText ties that paging to the last search. NavParameter must be set by
 * OnNavigateToAsync before Confirm, SelectItem or GoBack use it.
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
    public class StateSearchViewModel : BaseViewModel
    {
        public StateSearchViewModel() : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfStates, MaterialDesignIcons.FileImageMarker);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<StateBind>(Delete);
            SelectCommand = new RelayCommand<StateBind>(SelectItem);
            Collection = new ObservableCollection<StateBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// The server call runs only when a network connection exists and the user answers OK. If
        /// DeleteAsync returns false, the row stays and no message is shown.
        /// </summary>
        private async void Delete(StateBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet()) { _statusNotifyService.ShowWarning(Lang.CheckInternetConnection); return; }
                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    cancelTokenSource = new CancellationTokenSource();
                    // The timeout comes from GetCancelTokenAfter. When it elapses the request is
                    // cancelled and the catch block reports the error.
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    if (!isSuccess) { IsBusy = false; return; }

                    Collection.Remove(entity);
                    // Keeps paging aligned after one row disappears. For example, offset 40
                    // becomes 39, so the next LoadMore with a page size of 20 requests 59.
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
        /// Moves the offset forward by one page before building the path, for example from 20 to 40
        /// with a page size of 20, and then appends the result.
        /// </summary>
        private void LoadMore()
        {
            var path = "";
            OffSetStatus += _variableService.LimitItem;

            // The last executed search is used rather than SearhText, so the pages extended always
            // match the filter that produced the current rows.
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
        /// A null parameter is ignored. Otherwise the single row is sent as a one-item list under
        /// SendMessageToken, without the MaxItemSelect limit.
        /// </summary>
        private void SelectItem(StateBind entity)
        {
            if (entity == null) return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<StateBind>(new() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();
            // A selection is accepted only when it holds between 1 and MaxItemSelect rows. For
            // example, with a limit of 3, zero or four checked rows give a warning.
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect) { _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem); return; }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<StateBind>(list), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            if (string.IsNullOrEmpty(SearhText)) return;

            // The try only covers building the path and starting the load. Failures of the request
            // itself are caught and reported inside LoadCollection.
            try
            {
                OffSetStatus = 0;
                var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
                // The filter is recorded only after the path has been built, so an exception while
                // encoding the text leaves the previous filter in place.
                _activeSearchText = SearhText;
                LoadCollection(path, true);
            }
            catch (Exception ex)
            {
                _statusNotifyService.ShowError(ex.Message);
            }
        }


        private string _searhText;
        /// <summary>
        /// Null means the unfiltered list is shown; any other value is the raw text of the last
        /// search.
        /// </summary>
        private string? _activeSearchText;

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        /** COLECCION PARA CARGAR DATOS A UNA VISTA */
        private readonly string _controller = "/States";
        private ObservableCollection<StateBind> _collection;

        /// <summary>
        /// PROPIEDAD DE TIPO GENERICA QUE CONTIENE UNA LISTA DE ESTADOS
        /// </summary>
        public ObservableCollection<StateBind> Collection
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
            // Callers do not await this async void method, so it catches and reports its own
            // errors. The token source is disposed in finally on every path.
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;

                var response = await _apiService.GetListAsync<StateRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // The old rows are removed only after the response arrives, so a failed request
                // keeps what was already shown. A replacing load also zeroes the offset again.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                // Appending keeps earlier pages in place, which is how LoadMore grows the list.
                Collection.AddRange(_mapper.Map<List<StateBind>>(response));
                IsBusy = false;

            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Undoes the page advance made by LoadMore. A replacing load never advanced the
                // offset, so nothing is undone in that case.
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
            // ToList copies the rows so that every row gets the new IsSelected value.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }


        /// <summary>
        /// Nav Inicio
        /// </summary>
        /// <param name="parameter"></param>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);

            // NavParameter is replaced only by a NavigationParameter; any other argument keeps the
            // old one.
            if (parameter is NavigationParameter) { NavParameter = parameter as NavigationParameter; }

            // Each arrival clears the earlier search and offset and loads the first unfiltered
            // page.
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            // Moves focus to the element named searchTextbox so a search can be typed at once.
            _focusService.SetTextboxFocus("searchTextbox");
        }

        public override void GoBack()
        {
            base.GoBack();
            // Returns to ViewGoBack without sending a message, so the caller receives no
            // selection.
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
