/*
 * Drives a paged person picker: it loads people from the REST endpoint one page at a time, filters
 * them by an upper-cased description search, deletes records, and hands the chosen people back to
 * the page that opened it. Every load goes through LoadCollection, and LoadMore, Search, Reload
 * and Delete share the OffSetStatus page offset with it. Chosen items are sent through
 * WeakReferenceMessenger under NavParameter.SendMessageToken, and the screen then navigates to
 * NavParameter.ViewGoBack, so OnNavigateToAsync must have set NavParameter before anything is
 * picked. Shortcut keys reach keysService_PressKey through the subscription made in the
 * constructor.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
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
    public class PersonSearchViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Holds a new GUID per view model instance, passed to the person editor as its message
        /// token.
        /// </summary>
        private string _personToken;
        private string _searhText;
        /// <summary>
        /// Holds the last submitted search, kept apart from SearhText, which follows the textbox.
        /// LoadMore pages with this value, so text typed but not yet searched does not change the
        /// next page. Null means the list is unfiltered.
        /// </summary>
        private string? _activeSearchText;
        private ObservableCollection<PersonBind> _collection;
        private int _selectedIndex;
        /// <summary>
        /// Bound visibility of the person button, set from NavigationParameter.Condition on each
        /// navigation.
        /// </summary>
        private bool _personButtonVisible;

        #endregion

        #region Constructor
        private readonly string _controller = "/Person";
        #endregion  
        public PersonSearchViewModel() 
        {       
            PageTitle = new PageTitle(Lang.SearchOfPersons, MaterialDesignIcons.Account);
            SearchCommand = new RelayCommand(Search);
            ConfirmCommand = new RelayCommand(Confirm);
            ReloadCommand = new RelayCommand(Reload);
            LoadMoreCommand = new RelayCommand(LoadMore);
            DeleteCommand = new RelayCommand<PersonBind>(Delete);          
            SelectCommand = new RelayCommand<PersonBind>(SelectItem);           
            MoveFocusCommand = new RelayCommand<string>(MoveFocus);

            Collection = new ObservableCollection<PersonBind>();
            ListviewKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(listviewkeyup);
            PersonCommand = new RelayCommand(PersonCrud);
            _personToken = Guid.NewGuid().ToString();
            // Routes shortcut keys to keysService_PressKey for this view model type;
            // OnNavigateToAsync later calls SetViewType with the same type.
            _keysService.Subscribe<PersonSearchViewModel>(keysService_PressKey);
        }

        
        
        /// <summary>
        /// F4 opens the person editor, Alt+Left goes back, and Alt+Add focuses the search textbox;
        /// any other key is ignored.
        /// </summary>
        private void keysService_PressKey(Keys keys)
        {
            switch (keys)
            {
                case Keys.F4:
                    PersonCrud();
                    break;
                case Keys.Alt_LeftArrow:
                    GoBack();
                    break;
                case Keys.Alt_Add:
                    _focusService.SetFocusControl<TextBox>("searchTextbox");
                    break;               
            }
        }

        #region Commands
        public ICommand SearchCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        public ICommand LoadMoreCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand ListviewKeyEventArgsCommand { get; private set; }
        public ICommand MoveFocusCommand { get; private set; }
        public ICommand PersonCommand { get; private set; }
        #endregion
        #region CommandMethods
        /// <summary>
        /// Deletes one person after a connection check and a confirmation dialog, then removes it
        /// from the list only if the API reports success. Any exception, including one from the
        /// request, clears IsBusy and is shown as an error.
        /// </summary>
        private async void Delete(PersonBind entity)
        {
            CancellationTokenSource? source = null;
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
                    // The new source goes into both the local variable and the shared
                    // _cancelTokenSource field; its token is cancelled after the interval from
                    // GetCancelTokenAfter.
                    source = _cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                    IsBusy = true;

                    var path = $"{_prefix}{_version}{_controller}/{entity.Id}";
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);

                    // On a false result the list is left unchanged and no success message is
                    // shown.
                    if (!isSuccess) 
                    {
                        IsBusy = false;
                        return;
                    }
                    Collection.Remove(entity);
                    // One row fewer on the server shifts later rows down by one. With OffSetStatus
                    // at 50 and a limit of 50, the next LoadMore asks from offset 99 instead of
                    // 100, which is where the old row 100 now sits.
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
                // Runs on every path, including the early return when there is no connection or
                // the user answers No; only a source created by this call is disposed.
                source?.Dispose();
            }
        }
        /// <summary>
        /// Moves the offset forward by one page before the request. With a limit of 50, offsets go
        /// 0, 50, 100. If the request fails, LoadCollection moves the offset back.
        /// </summary>
        private void LoadMore()
        {
            var limit = _variableService.LimitItem;

            string path = "";
            if (string.IsNullOrEmpty(_activeSearchText))
            {
                OffSetStatus = OffSetStatus + _variableService.LimitItem;
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}"; //e.g   api/v1/Person/offset/0/limit/50
            }
            else
            {
                OffSetStatus = OffSetStatus + _variableService.LimitItem;
                // Paging a search uses the stored search text, trimmed, upper-cased and
                // URL-encoded the same way Search does it.
                string capitalizeText = _activeSearchText.Trim().ToUpper().ToUrlEncodeClient();
                path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{limit}{_description}/{capitalizeText}";
                                                                                                  //e.g  api/v1/Person/offset/0/limit/50/description/TEXT
            }
            LoadCollection(path);
        }
        /// <summary>
        /// Drops any active search and reloads the first unfiltered page, replacing the current
        /// list.
        /// </summary>
        private void Reload()
        {
            OffSetStatus = 0;
            _activeSearchText = null;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}"; //e.g api/v1/Person/offset/0/limit/50
            LoadCollection(path,true);
        }
        private void Confirm()
        {
            var list = Collection.Where(x => x.IsSelected).ToList();
            // Needs between 1 and NavParameter.MaxItemSelect checked rows. For example, with
            // MaxItemSelect 1, two checked rows give the warning and nothing is sent.
            if (list.Count <= 0 || list.Count > NavParameter.MaxItemSelect)
            {
                _statusNotifyService.ShowWarning(Lang.ErrorWhenSelectingItem);         
                return;
            }
            //Sends a message of type VMSendMessage to the listener        
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PersonBind>(list), NavParameter.SendMessageToken);
            //Navigates to the page that contains the listener
            _navigationService.Navigate(NavParameter.ViewGoBack);



        }
        /// <summary>
        /// Sends one person as a one-element list, the same message shape Confirm uses, so the
        /// listener handles both alike.
        /// </summary>
        private void SelectItem(PersonBind person)
        {

            var list = new List<PersonBind>() { person };

            WeakReferenceMessenger.Default.Send(new VMSendMessage<PersonBind>(list), NavParameter.SendMessageToken);

            _navigationService.Navigate(NavParameter.ViewGoBack);

        }
        private void Search()
        {
            // An empty or null text sends no request. Text made only of spaces passes this check
            // and is trimmed to empty.
            if (string.IsNullOrEmpty(SearhText))
                return;

            _activeSearchText = SearhText;
            OffSetStatus = 0;

            string capitalizeText = SearhText.Trim().ToUpper().ToUrlEncodeClient();
            int limitItem = _variableService.LimitItem;
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{limitItem}{_description}/{capitalizeText}";
           
            LoadCollection(path, true);
        
        }
        #endregion
        #region Properties
        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }
        public string SearhText
        {
            get => _searhText;
            set => SetProperty(ref _searhText, value);
        }
        public ObservableCollection<PersonBind> Collection
        {
            get => _collection;
            set => SetProperty(ref _collection, value);
        }
        public bool PersonButtonVisible 
        {
            get => _personButtonVisible;
            set => SetProperty(ref _personButtonVisible, value);
        }
        #endregion


        #region Methods
        private void PersonCrud()
        {
            // Opens the person editor with this screen as its return target, asks it to reload on
            // return, and forwards the current navigation parameter so the original caller is
            // still known on return. The editor has no screen yet, so the page in construction opens.
            _navigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(PersonSearchView)).SetMessageToken(_personToken).SetReloadOnNavigate().SetCondition(true).SetPassObject(NavParameter))
                .Navigate<PageInConstructionView>();
        }
        private void MoveFocus(string controlName) 
        {
            _focusService.SetListViewFocus(controlName, 300);   
        }
        /// <summary>
        /// Enter picks the row at SelectedIndex. An index of -1 means no row is selected, and the
        /// key is ignored.
        /// </summary>
        private void listviewkeyup(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {           
                if (SelectedIndex == -1)
                    return;

                var person = Collection[SelectedIndex];
                if (person == null) return;
                SelectItem(Collection[SelectedIndex]);    
            }

        }
        /// <summary>
        /// Fetches a page, maps the PersonRTO results to PersonBind and appends them. With
        /// clearBeforeLoading, the list is replaced. Because the method is async void, all failures
        /// are handled inside it.
        /// </summary>
        private async void LoadCollection(string path, bool clearBeforeLoading = false) 
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                
                var response = await _apiService.GetListAsync<PersonRTO>(path, _variableService.Token, cancelTokenSource.Token);
                // Clearing waits until the response has arrived, so the old rows stay on screen
                // during the request and are kept if it fails.
                if (clearBeforeLoading) 
                {
                    OffSetStatus = 0;
                    Collection.Clear();
                }

                Collection.AddRange(_mapper.Map<List<PersonBind>>(response));
               
                IsBusy = false;
                
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // A failed load-more gives back its page, so the next call asks for it again.
                if (!clearBeforeLoading)
                    OffSetStatus = OffSetStatus - _variableService.LimitItem;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally 
            {
                cancelTokenSource.Dispose();
            }
        }
        /// <summary>
        /// Sets IsSelected on every row; ToList iterates over a copy of the collection.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            Collection.ToList().ForEach(x => x.IsSelected = value);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter navParameter)
            {
                // The button stays hidden unless Condition holds a bool. If the parameter is not a
                // NavigationParameter, NavParameter keeps its earlier value.
                PersonButtonVisible = false;
                NavParameter = navParameter;

                if (navParameter.Condition is bool boolValue)
                {                  
                    PersonButtonVisible = boolValue;                 
                }

            }
            _topBarService.SetPageTitle(PageTitle);
            

            int limitItem = _variableService.LimitItem;
            OffSetStatus = 0;
            _activeSearchText = null;
            // Loads the first page from offset 0, and the list is cleared once the response
            // arrives.
            var path = $"{_prefix}{_version}{_controller}{_offset}/{OffSetStatus}{_limit}/{limitItem}"; //e.g GET:api/v1/Person/offset/0/limit/50
                                                                                                  
            LoadCollection(path,true);

            // The search textbox gets focus only after the first-page request has been started.
            FocusInitialize("searchTextbox");
            _keysService.SetViewType<PersonSearchViewModel>();
        }
        /// <summary>
        /// Returns to the screen stored in NavParameter.ViewGoBack without sending any selection.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();

            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        #endregion
    }
}
