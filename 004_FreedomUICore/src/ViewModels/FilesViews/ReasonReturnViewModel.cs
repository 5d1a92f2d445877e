/*
 * Runs a single-record editor for return reasons, with EnableControl as the shared mode flag: true
 * means idle, false means a record is being entered. Create or Edit switch to entry mode, Save
 * validates and sends the record, and Cancel or a successful save switch back to idle. Edit
 * registers a messenger handler under a per-instance token, then opens a search view with that
 * token so the picked reason returns here. Save maps the bound reason to a DTO, trims the name,
 * and posts when Id is zero or puts otherwise.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FluentValidation;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.ValidatorExtension;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.UICore.ViewModels.FilesViews;

public class ReasonReturnViewModel : BaseViewModel
{
    private readonly IValidator<IReason> _validator;
    /// <summary>
    /// Appended to _prefix and _version in Save to form the endpoint path.
    /// </summary>
    private readonly string _controller = "/Reasons";

    private ReasonBind _reason;

    public ReasonReturnViewModel(IValidator<IReason> validator)
    {
        PageTitle = new PageTitle(Lang.ReturnReason, MaterialDesignIcons.ClockEnd);
        _validator = validator;

        // A fresh token per instance, so Edit's handler and the search view's reply are paired to
        // this view model only.
        _sendMessageToken = Guid.NewGuid().ToString();

        EnableControl = true;

        CreateCommand = new RelayCommand(Create);
        EditCommand = new RelayCommand(Edit);
        CancelCommand = new RelayCommand(Cancel);
        SaveCommand = new RelayCommand(Save);

        // Starts with an empty reason so bindings and Save never work on a null Reason.
        Reason = new ReasonBind();
    }

    public ReasonBind Reason
    {
        get => _reason;
        set => SetProperty(ref _reason, value);
    }

    public ICommand CreateCommand { get; private set; }
    public ICommand EditCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }

    private void Create()
    {
        EnableControl = false;
        Reason.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
        _focusService.SetTextboxFocus("txtName");
    }

    private void Edit()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ReasonBind>, string>(WeakReferenceMessenger.Default, this,
            _sendMessageToken, (r, m) =>
            {
                // Only the first item of the reply is used; an empty reply leaves the form and
                // mode unchanged but still focuses the name box.
                var result = m.Value.FirstOrDefault();
                if (result is not null)
                {
                    Reason.Name = result.Name;
                    Reason.Id = result.Id;
                    Reason.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
                    EnableControl = false;
                }

                _focusService.SetTextboxFocus("txtName");
            });

        _navigationService.HavingParameter(parameter => { parameter.SetViewGoBack(typeof(ReasonReturnView)).SetMessageToken(_sendMessageToken); })
            .Navigate<ReasonReturnSearchView>();
    }

    private async void Save()
    {
        // Save does nothing while idle, so the command only acts after Create or Edit.
        if (EnableControl) return;
        if (!_networkService.CheckIfInternet()) {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        var validationResult = ValidateCurrentEntity();
        if (!string.IsNullOrEmpty(validationResult))
        {
            _statusNotifyService.ShowWarning(validationResult);
            return;
        }

        var returnReasonDto = _mapper.Map<ReasonDto>(Reason);
        // Trimming is done on the mapped copy after validation, so the bound Reason keeps what the
        // user typed.
        returnReasonDto.Name = returnReasonDto.Name.Trim();

        _cancelTokenSource = new CancellationTokenSource();
        // The delay bounds the whole request, whichever of the two calls below runs.
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            var fullPath = _prefix + _version + _controller;

            // Id 0 marks a record never saved, so it is created with POST; any other Id updates
            // with PUT.
            if (returnReasonDto.Id == 0)
            {
                var result = await _apiService.PostAsync<ReasonDto>(fullPath, returnReasonDto,
                    _variableService.Token, _cancelTokenSource.Token);
                // On a false result the busy state ends but the screen stays in entry mode,
                // keeping the user's input for another try.
                if (!result)
                {
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                var result = await _apiService.PutAsync<ReasonDto>(fullPath, returnReasonDto,
                    _variableService.Token, _cancelTokenSource.Token);
                if (!result) {
                    IsBusy = false;
                    return;
                }
            }

            // Clearing the form and returning to idle happen only after the service accepted the
            // record.
            Reason.ResetEntity();

            EnableControl = true;
            IsBusy = false;
            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
        }
        catch (Exception exception)
        {
            // Any exception, including one from the request, leaves entry mode on and the input
            // intact.
            IsBusy = false;
            _statusNotifyService.ShowError(exception.Message);
        }
        finally
        {
            // Each Save creates its own source, so it is disposed here every time.
            _cancelTokenSource.Dispose();
        }
    }

    private void Cancel()
    {
        EnableControl = true;
        Reason.ResetEntity();
    }

    private string ValidateCurrentEntity()
    {
        var validationResult = _validator.Validate(Reason);
        if (!validationResult.IsValid)
        {
            var failure = validationResult.Errors.FirstOrDefault();
            // Only the first validation failure is shown to the user.
            return failure.ErrorMessage;
        }

        // An empty string signals that the reason passed validation.
        return "";
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        // Sets the top bar title again on every navigation to this screen.
        _topBarService.SetPageTitle(PageTitle);
    }
}
