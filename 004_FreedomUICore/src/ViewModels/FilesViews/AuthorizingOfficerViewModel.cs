/*
 * Drives the authorizing officer form. Create prepares a new record, Edit opens a search screen
 * and fills the form from the record it sends back, and Save validates the input, converts the
 * typed birth date and sends a mapped DTO to the web service by POST or PUT. EnableControl acts as
 * the mode flag: true means no record is being created or edited, and Create, Cancel, Edit's
 * message handler and a successful Save all switch it. The birth date is edited as text in
 * BirtDate and is copied onto the bound entity only just before mapping. Navigation parameters
 * decide whether the screen shows a go-back or an edit button, and where GoBack returns.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;
using FluentValidation;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.FilesViews
{
    public class AuthorizingOfficerViewModel : BaseViewModel
    {
        /// <summary>
        /// Used by ValidateCurrentEntity, so only the first error it reports is ever shown to the
        /// user.
        /// </summary>
        private readonly IValidator<IAuthorizingOfficer> _validator;
        /// <summary>
        /// Appended to the prefix and version to form the endpoint path for both create and update.
        /// </summary>
        private readonly string _controller = "/AuthorizingOfficer";
        /// <summary>
        /// Raw birth date text from the form. Save rejects it unless DatetimeHelper.IsValidDate
        /// accepts it.
        /// </summary>
        private string _birtDate;
        private AuthorizingOfficerBind _authorizingOfficerBind;
        private bool _goBackButtonVisible;
        private bool _editButtonVisible;

        public AuthorizingOfficerViewModel(IValidator<IAuthorizingOfficer> validator)
        {
            PageTitle = new PageTitle(Lang.AuthorizingOfficer, MaterialDesignIcons.AccountCowboyHatOutline);
            _validator = validator;
            // A fresh token per instance, so the search screen's reply reaches only the handler
            // this instance registers in Edit.
            _sendMessageToken = Guid.NewGuid().ToString();

            // True means the form is idle, not in create or edit mode. Save does nothing while it
            // stays true.
            EnableControl = true;
            CreateCommand = new RelayCommand(Create);
            EditCommand = new RelayCommand(Edit);
            SaveCommand = new RelayCommand(Save);
            CancelCommand = new RelayCommand(Cancel);
            AuthorizingOfficerBind = new AuthorizingOfficerBind();
        }

        public ICommand CreateCommand { get; private set; }
        public ICommand EditCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }

        public AuthorizingOfficerBind AuthorizingOfficerBind
        {
            get => _authorizingOfficerBind;
            set => SetProperty(ref _authorizingOfficerBind, value);
        }

        public string BirtDate
        {
            get => _birtDate;
            set => SetProperty(ref _birtDate, value);
        }

        public bool GoBackButtonVisible
        {
            get => _goBackButtonVisible;
            set => SetProperty(ref _goBackButtonVisible, value);
        }
        public bool EditButtonVisible
        {
            get => _editButtonVisible;
            set => SetProperty(ref _editButtonVisible, value);
        }
        private void Create()
        {
            EnableControl = false;
            // Id is not set here, so Save chooses POST or PUT from whatever Id the bind already
            // holds.
            AuthorizingOfficerBind.BirthDate = DateTime.Now.AddYears(-20);
            AuthorizingOfficerBind.EnrollmentDate = DateTime.UtcNow;
            // The new officer is tied to the current company's Id as its tenant.
            AuthorizingOfficerBind.TenantId = _variableService.CompanyRTO.Id;
            BirtDate = AuthorizingOfficerBind.BirthDate.ToShortDateString();

            _focusService.SetTextboxFocus("txtName");
        }

        private void Cancel()
        {
            // Clears the bound entity and the date text, returns to idle mode and drops any busy
            // indicator.
            AuthorizingOfficerBind.ResetEntity();
            BirtDate = "";
            EnableControl = true;
            IsBusy = false;
        }

        private async void Save()
        {
            if (EnableControl) return;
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
            // When the email is blank but a name exists, a default address is built from the name:
            // whitespace is removed, the text is lowercased and a fixed domain is appended. For
            // example, "Ana Perez" gives "anaperez" before the domain. This runs before
            // validation, so the generated address is validated too.
            if (string.IsNullOrEmpty(AuthorizingOfficerBind.Email) && !string.IsNullOrEmpty(AuthorizingOfficerBind.FullName))
            {
                var displayName = new string(AuthorizingOfficerBind.FullName);
                AuthorizingOfficerBind.Email = StringHelper.RemoveWhiteSpace(displayName).ToLower() + "@gmail.com";
            }
            string validationResult = ValidateCurrentEntity();
            if (!string.IsNullOrEmpty(validationResult))
            {
                _statusNotifyService.ShowWarning(validationResult);
                return;
            }

            // Conversion happens only after IsValidDate passed above. The typed text replaces
            // whatever date the bind held.
            AuthorizingOfficerBind.BirthDate = Convert.ToDateTime(BirtDate);
            var AuthorizingOfficer = _mapper.Map<AuthorizingOfficerDto>(AuthorizingOfficerBind);
            // Each save gets its own token source, which cancels after the configured timeout and
            // is disposed in finally.
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var path = _prefix + _version + _controller;
                // Id 0 marks a new record, which is sent by POST; any other Id is updated by PUT.
                // When the call returns false, the form stays in edit mode with its input intact.
                if (AuthorizingOfficerBind.Id == 0)
                {
                    var success = await _apiService.PostAsync(path, AuthorizingOfficer, _variableService.Token, _cancelTokenSource.Token);
                    if (!success)
                    {
                        IsBusy = false;
                        return;
                    }
                }
                else
                {
                    var success = await _apiService.PutAsync(path, AuthorizingOfficer, _variableService.Token, _cancelTokenSource.Token);
                    if (!success)
                    {
                        IsBusy = false;
                        return;
                    }
                }
                // The form is cleared and returned to idle only after the service reports success.
                AuthorizingOfficerBind.ResetEntity();
                BirtDate = "";
                EnableControl = true;
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            }
            catch (Exception ex)
            {
                // Exceptions cannot reach a caller of an async void method, so they are caught
                // here and shown as error text.
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        private void Edit()
        {
            // The handler is registered before navigating, so it is in place when the search
            // screen replies under this instance's token. It copies the first item of the message
            // value field by field into the existing bind and enters edit mode. An empty value
            // leaves the form unchanged.
            WeakMessengerPlus.RegisterPlus<VMSendMessage<AuthorizingOfficerBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
            {
                var SearchContent = m.Value.FirstOrDefault();
                if (SearchContent is not null)
                {
                    AuthorizingOfficerBind.Id = SearchContent.Id;
                    AuthorizingOfficerBind.FullName = SearchContent.FullName;
                    AuthorizingOfficerBind.Address = SearchContent.Address;
                    AuthorizingOfficerBind.PhoneNumber = SearchContent.PhoneNumber;
                    AuthorizingOfficerBind.Email = SearchContent.Email;
                    AuthorizingOfficerBind.BirthDate = SearchContent.BirthDate;
                    AuthorizingOfficerBind.CardId = SearchContent.CardId;
                    AuthorizingOfficerBind.EnrollmentDate = SearchContent.EnrollmentDate;
                    AuthorizingOfficerBind.TenantId = SearchContent.TenantId;

                    // Keeps a text copy of the birth date, so Save validates and converts it the
                    // same way as manual input.
                    BirtDate = SearchContent.BirthDate.ToShortDateString();
                    EnableControl = false;
                    _focusService.SetTextboxFocus("txtName");
                }
            });

            // Tells the search view which view to return to and which token to answer with.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(AuthorizingOfficerView)).SetMessageToken(_sendMessageToken))
                              .Navigate<AuthorizingOfficerSearchView>();
        }

        /// <summary>
        /// Returns the first validation error message, or an empty string when the entity is valid.
        /// Save treats any non-empty text as a failure.
        /// </summary>
        private string ValidateCurrentEntity()
        {
            var validationResult = _validator.Validate(AuthorizingOfficerBind);
            if (!validationResult.IsValid)
            {
                var result = validationResult.Errors.FirstOrDefault();
                return result.ErrorMessage;
            }
            return "";
        }

        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // By default the edit button is shown and go-back is hidden. A NavigationParameter
            // with a bool Condition sets them, so true shows go-back and hides edit. The parameter
            // is kept for GoBack.
            GoBackButtonVisible = false;
            EditButtonVisible = true;
            if (parameter is NavigationParameter para)
            {
                NavParameter = para;
                if (para.Condition is bool condition)
                {
                    GoBackButtonVisible = condition;
                    EditButtonVisible = !condition;
                }
            }
        }

        public override void GoBack()
        {
            base.GoBack();
            // Returns only when the stored parameter wraps another NavigationParameter. It passes
            // the current go-back visibility as the condition, along with that wrapped object, and
            // navigates to the view named in ViewGoBack.
            if (NavParameter != null && NavParameter.ObjectModel is NavigationParameter para)
            {
                _navigationService.HavingParameter(x => x.SetCondition(GoBackButtonVisible).
                                                          SetPassObject(NavParameter.ObjectModel))
                                                          .Navigate(NavParameter.ViewGoBack);
            }
        }
    }
}
