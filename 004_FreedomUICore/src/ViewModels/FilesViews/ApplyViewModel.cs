/*
 * Backs a create and edit form for an Apply record with a Name, tied to the current company's
 * tenant. EnableControl is the mode flag: true means idle, and Create or Edit set it false to
 * enter editing, which Save requires. Edit does not load data itself. It registers a messenger
 * handler under a per-instance token, then opens ApplySearchView carrying that token, and the
 * handler fills Apply when a matching message arrives. Save checks connectivity and validation,
 * maps Apply to ApplyDto, sends it to the Applies endpoint with POST or PUT, and resets the form
 * on success.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FluentValidation;
using Freedom.UICore.Builder;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Frontend.FontIcons;
using Freedom.UICore.Helper;
using System;
using System.Linq;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.FilesViews
{
    public class ApplyViewModel : BaseViewModel
    {
        private readonly IValidator<IApply> _validator;
        private ApplyBind _apply;
        /// <summary>
        /// Appended after _prefix and _version in Save to build the request path.
        /// </summary>
        private readonly string _controller = "/Applies";

        #region ------------- Constructor --------------
        public ApplyViewModel(IValidator<IApply> validator)
        {
            PageTitle = new PageTitle(Lang.Apply, MaterialDesignIcons.ApplicationImport);
            _validator = validator;
            // A fresh GUID per instance keeps the messenger registration made in Edit apart from
            // other instances listening for the same message type.
            _sendMessageToken = Guid.NewGuid().ToString();
            EnableControl = true;
            CreateCommand = new RelayCommand(Create);
            EditCommand = new RelayCommand(Edit);
            CancelCommand = new RelayCommand(Cancel);
            SaveCommand = new RelayCommand(Save);
            Apply = new ApplyBind();
        }
        #endregion




        #region Properties
        public ApplyBind Apply
        {
            get => _apply; set => SetProperty(ref _apply, value);
        }
        #endregion

        #region page command
        public ICommand CreateCommand { get; private set; }
        public ICommand EditCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        #endregion

        #region ------------- button command -----------
        private void Create()
        {
            // Setting EnableControl false is what lets Save proceed. TenantId comes from the
            // current company, so a new record belongs to it.
            EnableControl = false;
            Apply.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
            _focusService.SetTextboxFocus("txtName");
        }
        private void Edit()
        {
            // The handler is keyed on _sendMessageToken and uses only the first item of the
            // message. An empty message leaves the form unchanged apart from the focus call.
            WeakMessengerPlus.RegisterPlus<VMSendMessage<ApplyBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
            {
                var x = m.Value.FirstOrDefault();
                if (x != null)
                {
                    Apply.Name = x.Name;
                    Apply.Id = x.Id;
                    Apply.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
                    EnableControl = false;
                }
                _focusService.SetTextboxFocus("txtName");
            });

            // The same token goes to the search view through SetMessageToken, and SetViewGoBack
            // names ApplyView as the page to return to.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(ApplyView)).SetMessageToken(_sendMessageToken))
                .Navigate<ApplySearchView>();
        }
        private async void Save()
        {
            // Saving is only possible in editing mode, entered through Create or Edit.
            if (EnableControl) return;

            #region -------- Validations --------
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            // The checks run in order and stop at the first failure: connectivity first, then the
            // validator's first error message.
            string validationResult = ValidateCurrentEntity();
            if (!string.IsNullOrEmpty(validationResult))
            {
                _statusNotifyService.ShowWarning(validationResult);
                return;
            }
            #endregion

            ApplyDto? item = _mapper.Map<ApplyDto>(Apply);
            _cancelTokenSource = new System.Threading.CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var path = $"{_prefix}{_version}{_controller}";
                // Id 0 marks a record never saved, so it is sent with POST; any other Id is sent
                // with PUT. On an unsuccessful call, the form and editing mode are left as they
                // are.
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
                // Only after a successful call is the form cleared and editing mode left.
                Apply.ResetEntity();
                EnableControl = true;
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // An exception is reported with its message and, like a failed call, leaves the
                // form in editing mode.
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                // The source is created for each save and disposed on every exit from the try
                // block, including the early returns.
                _cancelTokenSource.Dispose();
            }
        }
        private void Cancel()
        {
            EnableControl = true;
            // Discards the edits and returns to idle mode without contacting the server.
            Apply.ResetEntity();
        }
        #endregion

        #region ------------- Override Methods ---------
        //---------- validation --------------
        private string ValidateCurrentEntity()
        {
            // Returns only the first failure's message, or an empty string when the entity is
            // valid, which Save treats as success.
            var validationResult = _validator.Validate(Apply);
            if (!validationResult.IsValid)
            {
                var firstFailure = validationResult.Errors.FirstOrDefault();
                return firstFailure.ErrorMessage;
            }
            return "";
        }
        //---------- OnNavigateToAsync --------------
        public override void OnNavigateToAsync(object parameter)
        {
            // Each time the page is shown, the top bar title is set to this page's title.
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }
        #endregion

    }
}
