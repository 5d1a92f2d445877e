/*
 * Backs a create and edit form for an authorized staff member. EnableControl true means idle,
 * Create or Edit switch to editing, and Save only proceeds in editing mode. The birth date is
 * edited as text in BirtDate, separate from AuthorizedStaffBind.BirthDate, and is checked and
 * converted back just before mapping to AuthorizedStaffDto. Edit opens AuthorizedStaffSearchView
 * and waits for a messenger reply under a per-instance token. Navigation parameters decide whether
 * the page shows a go-back button or an edit button, and GoBack forwards the received object to
 * the previous view.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FluentValidation;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;
using System;
using System.Linq;
using System.Windows.Input;
using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.FilesViews
{
    public class AuthorizedStaffViewModel : BaseViewModel
    {
        private readonly IValidator<IAuthorizedStaff> _validator;
        /// <summary>
        /// Holds the birth date as the text shown and edited. Save validates it and only then
        /// writes the parsed value into AuthorizedStaffBind.BirthDate.
        /// </summary>
        private string _birtDate;
        private AuthorizedStaffBind _authorizedStaffBind;
        /// <summary>
        /// OnNavigateToAsync sets these two flags as a pair, one true and the other false.
        /// </summary>
        private bool _goBackButtonVisible;
        private bool _editButtonVisible;
        private readonly string _controller = "/AuthorizedStaff";

        public AuthorizedStaffViewModel(IValidator<IAuthorizedStaff> validator)
        {
            PageTitle = new PageTitle(Lang.AuthorizedStaff, MaterialDesignIcons.AccountTieHatOutline);
            // A fresh GUID per instance pairs the messenger registration in Edit with the search
            // view opened by that Edit.
            _sendMessageToken = Guid.NewGuid().ToString();
            _validator = validator;
            EnableControl = true;
            CreateCommand = new RelayCommand(Create);
            EditCommand = new RelayCommand(Edit);
            SaveCommand = new RelayCommand(Save);
            CancelCommand = new RelayCommand(Cancel);


            AuthorizedStaffBind = new AuthorizedStaffBind();
        }



        #region ------------- Properties ---------------
        public ICommand CreateCommand { get; private set; }
        public ICommand EditCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        #endregion



        public bool GoBackButtonVisible
        {
            get { return _goBackButtonVisible; }
            set { SetProperty(ref _goBackButtonVisible, value); }
        }
        public bool EditButtonVisible
        {
            get { return _editButtonVisible; }
            set { SetProperty(ref _editButtonVisible, value); }
        }
        public AuthorizedStaffBind AuthorizedStaffBind
        {
            get => _authorizedStaffBind; set => SetProperty(ref _authorizedStaffBind, value);
        }


        public string BirtDate
        {
            get => _birtDate; set => SetProperty(ref _birtDate, value);
        }



        #region ------------- Button Command -----------
        private void Create()
        {
            EnableControl = false;
            // The default birth date is 20 years before today. BirtDate below shows that date, and
            // that text is what gets saved unless the user edits it.
            AuthorizedStaffBind.BirthDate = DateTime.Now.AddYears(-20);
            // The enrollment date is stamped in UTC, while the birth date is derived from local
            // time.
            AuthorizedStaffBind.EnrollmentDate = DateTime.UtcNow;
            // TenantId comes from the current company, so a new record belongs to it.
            AuthorizedStaffBind.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
            BirtDate = AuthorizedStaffBind.BirthDate.ToShortDateString();
            _focusService.SetTextboxFocus("txtName");
        }

        private void Cancel()
        {
            AuthorizedStaffBind.ResetEntity();
            // BirtDate lives on the view model, not in AuthorizedStaffBind, so it has to be
            // cleared separately.
            BirtDate="";
            EnableControl = true;
            IsBusy = false;
        }

        private async void Save()
        {
            // Saving is only possible in editing mode, entered through Create or Edit.
            if (EnableControl) return;

            #region -------- Validations --------
            // The date text is checked first, before connectivity and the validator. As a result,
            // Convert.ToDateTime later in Save only receives text that IsValidDate accepted.
            if (!DatetimeHelper.IsValidDate(BirtDate))
            {
                _statusNotifyService.ShowWarning(Lang.BirthDateIsInvalid);
                return;
            }
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            // When Email is empty but FullName is set, an address is derived by removing
            // whitespace, lowercasing, and appending a fixed domain; for example, "Ana Maria"
            // becomes "anamaria" followed by that suffix. This runs before validation so the
            // validator sees the filled Email.
            if (string.IsNullOrEmpty(AuthorizedStaffBind.Email) && !string.IsNullOrEmpty(AuthorizedStaffBind.FullName))
            {
                var name = new string(AuthorizedStaffBind.FullName);
                AuthorizedStaffBind.Email = StringHelper.RemoveWhiteSpace(name).ToLower() + "@gmail.com";
            }
            // The validator runs against AuthorizedStaffBind, whose BirthDate still holds the
            // value set by Create or Edit rather than the edited text.
            string validationResult = ValidateCurrentEntity();
            if (!string.IsNullOrEmpty(validationResult))
            {
                _statusNotifyService.ShowWarning(validationResult);
                return;
            }
            #endregion


            // Only at this point does the edited date text replace BirthDate, so the DTO carries
            // what the user typed.
            AuthorizedStaffBind.BirthDate = Convert.ToDateTime(BirtDate);
            AuthorizedStaffDto? item = _mapper.Map<AuthorizedStaffDto>(AuthorizedStaffBind);
            _cancelTokenSource = new System.Threading.CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var path = $"{_prefix}{_version}{_controller}";
                // Id 0 marks a record never saved, so it is sent with POST; any other Id is sent
                // with PUT. On an unsuccessful call, the form stays in editing mode.
                if (item.Id == 0)
                {
                    var successful = await _apiService.PostAsync(path, item, _variableService.Token, _cancelTokenSource.Token);
                    if (!successful)
                    {
                        IsBusy = false;
                        return;
                    }
                }
                else
                {
                    var successful = await _apiService.PutAsync(path, item, _variableService.Token, _cancelTokenSource.Token);
                    if (!successful)
                    {
                        IsBusy = false;
                        return;
                    }
                }
                // On success, both the bind object and the separate date text are cleared before
                // returning to idle mode.
                AuthorizedStaffBind.ResetEntity();
                BirtDate = "";
                EnableControl = true;
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // An exception is reported with its message and leaves the form in editing mode.
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                // The source is created for each save and disposed on every exit from the try
                // block, including the early returns.
                _cancelTokenSource.Dispose();
            }
        }

        private void Edit()
        {
            // Copies every field of the first item in the message, including that item's own
            // TenantId rather than the current company's. An empty message changes nothing, and
            // focus only moves when an item arrives.
            WeakMessengerPlus.RegisterPlus<VMSendMessage<AuthorizedStaffBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
            {
                var x = m.Value.FirstOrDefault();
                if (x != null)
                {
                    AuthorizedStaffBind.Id = x.Id;
                    AuthorizedStaffBind.FullName = x.FullName;
                    AuthorizedStaffBind.Address = x.Address;
                    AuthorizedStaffBind.PhoneNumber = x.PhoneNumber;
                    AuthorizedStaffBind.Email = x.Email;
                    AuthorizedStaffBind.BirthDate = x.BirthDate;
                    AuthorizedStaffBind.CardId = x.CardId;
                    AuthorizedStaffBind.EnrollmentDate = x.EnrollmentDate;
                    AuthorizedStaffBind.TenantId = x.TenantId;
                    BirtDate = x.BirthDate.ToShortDateString();
                    EnableControl = false;
                    _focusService.SetTextboxFocus("txtName");
                }
            });

            // The token travels to the search view through SetMessageToken, and
            // AuthorizedStaffView is named as the page to return to.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(AuthorizedStaffView)).SetMessageToken(_sendMessageToken))
                .Navigate<AuthorizedStaffSearchView>();
        }
        #endregion

        #region ------------- Validation ---------------
        private string ValidateCurrentEntity() 
        {
            // Returns only the first failure's message, or an empty string when the entity is
            // valid, which Save treats as success.
            var validationResult = _validator.Validate(AuthorizedStaffBind);
            if (!validationResult.IsValid)
            {
                var firstFailure = validationResult.Errors.FirstOrDefault();
                return firstFailure.ErrorMessage;
            }
            return "";
        }
        #endregion

        #region ------------- Override Methods ---------
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // By default the edit button is shown and go-back is hidden. A NavigationParameter
            // whose Condition is a bool overrides this; for example, Condition true shows go-back
            // and hides edit.
            GoBackButtonVisible = false;
            EditButtonVisible = true;
            if (parameter is NavigationParameter nav)
            {
                // The parameter is kept so GoBack can later read its ObjectModel and ViewGoBack.
                NavParameter = nav;
                if (nav.Condition is bool condition)
                {
                    GoBackButtonVisible = condition;
                    EditButtonVisible = !condition;
                }
            }
        }

        public override void GoBack()
        {
            base.GoBack();
            // Navigation back only happens when the stored parameter's ObjectModel is itself a
            // NavigationParameter; otherwise only base.GoBack runs. The current
            // GoBackButtonVisible is sent as the condition, and ObjectModel is passed on unchanged
            // to the view named by ViewGoBack.
            if (NavParameter is NavigationParameter nav && nav.ObjectModel is NavigationParameter obj)
            {
                _navigationService.HavingParameter(x => x
                .SetCondition(GoBackButtonVisible)
                .SetPassObject(NavParameter.ObjectModel))
                    .Navigate(NavParameter.ViewGoBack);
            }

        }
        #endregion

    }
}
