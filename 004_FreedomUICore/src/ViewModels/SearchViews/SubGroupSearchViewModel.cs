/*
 * Lists sub-groups from the API page by page, searches them by text, deletes single records, and
 * sends the chosen sub-groups back to the screen that opened this one. Search, Reload, LoadMore
 * and OnNavigateToAsync each build a path for LoadCollection, which replaces the rows or appends
 * to them. OffSetStatus, shared with Delete, holds the offset of the last requested page, and
 * _activeSearchText records which filter those pages belong to. Confirm, SelectItem and GoBack
 * read NavParameter, which only OnNavigateToAsync sets.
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
    public class SubGroupSearchViewModel : BaseViewModel
    {
        public SubGroupSearchViewModel() : base()
        {
            PageTitle = new PageTitle(Lang.SearchOfSubGroup, MaterialDesignIcons.SelectGroup);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<SubGroupBind>(Delete);
            SelectCommand = new RelayCommand<SubGroupBind>(SelectItem);
            Collection = new ObservableCollection<SubGroupBind>();
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// Nothing changes locally unless DeleteAsync reports success. A false result clears the
        /// busy flag silently, while exceptions and timeouts are shown as errors.
        /// </summary>
        private async void Delete(SubGroupBind entity)
        {
            CancellationTokenSource? cancelTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet()) { _statusNotifyService.ShowWarning(Lang.CheckInternetConnection); return; }
                var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
                if (result == MessageBoxResult.OK)
                {
                    // The token source exists only after confirmation, so finally disposes it only
                    // when it was created.
                    cancelTokenSource = new CancellationTokenSource();
                    cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;
                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, cancelTokenSource.Token);
                    if (!isSuccess) { IsBusy = false; return; }

                    Collection.Remove(entity);
                    // Shifts the offset back by one because one row fewer is shown. For example,
                    // 20 becomes 19, and the next LoadMore with a page size of 20 requests offset
                    // 39.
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
        /// The offset is raised by one page before the path is built, for example from 0 to 20.
        /// LoadCollection lowers it again if the request fails.
        /// </summary>
        private void LoadMore()
        {
            var path = "";
            OffSetStatus += _variableService.LimitItem;

            // The filter comes from the last executed search, not the text box, so unsearched
            // edits do not change which list is extended.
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
            var list = Collection.Where(x => x.IsSelected).ToList();
            // Only 1 to MaxItemSelect checked rows are sent. For example, with MaxItemSelect 2,
            // three checked rows give a warning and the screen stays open.
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect) { _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem); return; }

            WeakReferenceMessenger.Default.Send(new VMSendMessage<SubGroupBind>(list), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }

        private void Search()
        {
            // An empty or null text keeps the current rows and filter.
            if (string.IsNullOrEmpty(SearhText)) return;

            // Recording the search lets LoadMore keep requesting pages of the same filter.
            _activeSearchText = SearhText;
            OffSetStatus = 0;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{SearhText.Trim().ToUpper().ToUrlEncodeClient()}";
            LoadCollection(path, true);
        }

        /// <summary>
        /// A double click or single choice returns just this row as a one-item list, without the
        /// MaxItemSelect limit.
        /// </summary>
        private void SelectItem(SubGroupBind entity)
        {
            if (entity == null) return;

            WeakReferenceMessenger.Default.Send(new VMSendMessage<SubGroupBind>(new() { entity }), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }


        private string _searhText;
        /// <summary>
        /// Null while the list is unfiltered; otherwise the raw text of the last search, encoded
        /// anew for each page.
        /// </summary>
        private string? _activeSearchText;

        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }

        /** COLECCION PARA CARGAR DATOS A UNA VISTA */
        private readonly string _controller = "/subGroups";
        private ObservableCollection<SubGroupBind> _collection;

        /// <summary>
        /// PROPIEDAD DE TIPO GENERICA QUE CONTIENE UNA LISTA DE SUBGRUPOS
        /// </summary>
        public ObservableCollection<SubGroupBind> Collection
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
            // This async void method is not awaited by its callers, so it handles and reports
            // every exception itself. The token source cancels after the configured delay.
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;

                var response = await _apiService.GetListAsync<SubGroupRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Rows are removed only after a successful response, so the user sees the old list
                // while waiting and keeps it when the request fails.
                if (clearBeforeLoading)
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                // New rows are added after the existing ones, which is how LoadMore extends the
                // list.
                Collection.AddRange(_mapper.Map<List<SubGroupBind>>(response));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Only an appending load advanced the offset, so only that case is rolled back.
                // For example, a failed LoadMore from 20 to 40 leaves 20.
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
            // ToList copies the rows so ForEach can set IsSelected on each one.
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }


        /// <summary>
        /// Nav Inicio
        /// </summary>
        /// <param name="parameter"></param>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            // Any argument that is not a NavigationParameter leaves the previous NavParameter in
            // place.
            if (parameter is NavigationParameter) { NavParameter = parameter as NavigationParameter; }

            // The offset restarts at 0 before the path is built. Because clearBeforeLoading is true,
            // LoadCollection also sets it to 0 after the response.
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            LoadCollection(path, true);

            _topBarService.SetPageTitle(PageTitle);
            // Moves focus to the element named searchTextbox once loading has started.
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
