/*
 * Drives a paged priority picker. It loads priorities from the REST endpoint page by page, filters
 * them with a description search, deletes records, and sends the chosen items back to the caller.
 * All loads go through LoadCollection, and LoadMore, Search, Reload and Delete move the shared
 * OffSetStatus page offset. A selection is sent through WeakReferenceMessenger under
 * NavParameter.SendMessageToken, after which the screen navigates to NavParameter.ViewGoBack, so
 * OnNavigateToAsync must have set NavParameter first. Page sizes in paths come from LoadMore's
 * LimitItem property, while a failed load-more rolls the offset back by
 * _variableService.LimitItem.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using System.Windows;
using System.Windows.Input;
using Freedom.UICore.SendingMessages;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;

namespace Freedom.UICore.ViewModels.SearchViews
{
    public class PrioritySearchViewModel : BaseViewModel
    {
        #region Fields
        private string _searhText;
        /// <summary>
        /// Holds the last submitted search, separate from SearhText, which follows the textbox.
        /// Null means unfiltered. LoadMore pages with this value.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<PriorityBind> _collection;

        #endregion

        #region Constructor

        private readonly string _controller = "/priorities";
        #endregion  
        public PrioritySearchViewModel() 
        {       
            PageTitle = new PageTitle(Lang.SearchOfPriority, MaterialDesignIcons.AlertBoxOutline);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<PriorityBind>(Delete);          
            SelectCommand = new RelayCommand<PriorityBind>(SelectItem);           
            Collection = new ObservableCollection<PriorityBind>();
           
        }

        #region Commands
        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        #endregion

        #region CommandMethods
        /// <summary>
        /// Deletes one priority after a connection check and a confirmation dialog, and removes it
        /// from the list only when the API returns true. Any exception clears IsBusy and is shown
        /// as an error.
        /// </summary>
        private async void Delete(PriorityBind entity)
        {
            CancellationTokenSource? deleteTokenSource = null;
            try
            {
                if (!_networkService.CheckIfInternet()) 
                {
                    _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                    return;
                }
                MessageBoxResult result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);

                if (result == MessageBoxResult.OK)
                {
                    // The source is kept both locally and in the shared _cancelTokenSource field;
                    // its token is cancelled after the GetCancelTokenAfter interval.
                    deleteTokenSource = _cancelTokenSource = new CancellationTokenSource();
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
                    // With one row gone on the server, later rows shift down by one. From
                    // OffSetStatus 50 and a page of 50, the next LoadMore starts at 99, where the
                    // old row 100 now is.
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
                // Also runs after the early returns for no connection or a No answer, disposing
                // only the source this delete created, if any.
                deleteTokenSource?.Dispose();
            }
        }
        private void LoadMore()
        {
            string path = "";

            // The offset moves forward once, before the branch, for both filtered and unfiltered
            // paging. LoadCollection moves it back if the request fails.
            OffSetStatus = OffSetStatus + _variableService.LimitItem;

            if (string.IsNullOrEmpty(_activeSearchText))
            {          
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}"; //e.g   api/v1/priorities/offset/0/limit/50
            }
            else
            {
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{_activeSearchText.Trim().ToUpper().ToUrlEncodeClient()}";
                                                                                                  //e.g  api/v1/priorities/offset/0/limit/50/description/high
            }
            LoadCollection(path);
        }
        /// <summary>
        /// Clears the active search and replaces the list with the first unfiltered page.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}"; //e.g api/v1/priorities/offset/0/limit/50
            LoadCollection(path,true);
        }
        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();

            // Accepts from 1 up to NavParameter.MaxItemSelect checked rows. Zero rows, or more
            // than the maximum, gives a warning and nothing is sent.
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);         
                return;
            }
            //Sends a message of type VMSendMessage to the listener        
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PriorityBind>(list), NavParameter.SendMessageToken);
            //Navigates to the page that contains the listener
            _navigationService.Navigate(NavParameter.ViewGoBack);



        }
        private void Search()
        {
            // Null or empty text sends no request. Whitespace-only text gets through and is
            // trimmed to empty.
            if (string.IsNullOrEmpty(SearhText))
                return;

            _activeSearchText = SearhText;
            OffSetStatus = 0;
           
            // The text is trimmed and upper-cased here and URL-encoded when the path is built.
            string capitalizeText = SearhText.Trim().ToUpper();
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}{_description}/{capitalizeText.ToUrlEncodeClient()}";
           
            LoadCollection(path, true);
        
        }
        private void SelectItem(PriorityBind entity)
        {
            // A null entity sends nothing and stays on this screen.
            if (entity == null)
                return;

            var list = new List<PriorityBind>() { entity };

            WeakReferenceMessenger.Default.Send(new VMSendMessage<PriorityBind>(list), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);

        }        
        #endregion
        #region Properties
        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        public ObservableCollection<PriorityBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        #endregion


        #region Methods
        /// <summary>
        /// Fetches a page of PriorityRTO results, maps them to PriorityBind, and appends them. With
        /// clearBeforeLoading, the list is replaced instead. Because the method is async void,
        /// failures are caught here and shown as errors.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading = false) 
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                
                var response = await _apiService.GetListAsync<PriorityRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Clearing only after the response arrives keeps the old rows visible while
                // waiting and leaves them in place when the request fails.
                if (clearBeforeLoading) 
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                Collection.AddRange(_mapper.Map<List<PriorityBind>>(response));
               
                IsBusy = false;
                
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // A failed page gives back its offset step, so the next LoadMore asks for the same
                // page again.
                if (!clearBeforeLoading) OffSetStatus -= _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally 
            {
                cancelTokenSource.Dispose();
            }
        }
        /// <summary>
        /// Sets IsSelected on every row, iterating over a copied list.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object parameter)
        {

            base.OnNavigateToAsync(parameter);
            // If the parameter is not a NavigationParameter, the earlier NavParameter is kept.
            if (parameter is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }
           

            // The offset is reset before the first load, so returning here always starts at
            // offset 0.
            OffSetStatus = 0;       
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{LimitItem}"; //e.g GET:api/v1/priorities/offset/0/limit/50
            LoadCollection(path,true);
            _topBarService.SetPageTitle(PageTitle);

            // Focus goes to the search textbox after the first load has started and the title has
            // been set.
            _focusService.SetTextboxFocus("searchTextbox");
        }
        /// <summary>
        /// Returns to NavParameter.ViewGoBack without sending any selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        #endregion
    }
}
