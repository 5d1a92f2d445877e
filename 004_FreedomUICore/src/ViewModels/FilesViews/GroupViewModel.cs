/*
 * Drives a form for creating or editing one group of the current company. Create or Edit unlocks
 * the form by setting EnableControl to false. Edit first subscribes to the selection message from
 * the search view, then navigates there with this instance's token. Save checks connectivity and
 * validation, maps the bound group to a DTO, and posts or puts it depending on its Id. After a
 * successful save, or after Cancel, the entity is reset and the form is locked again.
 */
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
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.FilesViews;

public class GroupViewModel : BaseViewModel
{
    private readonly IValidator<IGroup> _validator;
    private readonly string _controller = "/Groups";
    private GroupBind _group;

    public GroupViewModel(IValidator<IGroup> validator)
    {
        _validator = validator;

        PageTitle = new PageTitle(Lang.Group, MaterialDesignIcons.Group);

        // The token is shared by the Edit registration and the search navigation, so the search
        // view's reply is matched to this instance.
        _sendMessageToken = Guid.NewGuid().ToString();

        // True is the idle, locked state. False means editing is in progress.
        EnableControl = true;

        CreateCommand = new RelayCommand(Create);
        EditCommand = new RelayCommand(Edit);
        CancelCommand = new RelayCommand(Cancel);
        SaveCommand = new RelayCommand(Save);

        Group = new GroupBind();
    }

    public GroupBind Group
    {
        get => _group;
        set => SetProperty(ref _group, value);
    }

    public ICommand CreateCommand { get; private set; }

    public ICommand EditCommand { get; private set; }

    public ICommand CancelCommand { get; private set; }

    public ICommand SaveCommand { get; private set; }

    private void Create()
    {
        EnableControl = false;

        // The cast requires CompanyRTO to hold a CompanyDto. Otherwise it throws.
        Group.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;

        _focusService.SetTextboxFocus("txtName");
    }

    private void Edit()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<GroupBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
        {
            // Only the first selected item is used. An empty selection leaves the form unchanged
            // and locked.
            var data = m.Value.FirstOrDefault();

            if (data is not null)
            {
                Group.Name = data.Name;
                Group.Id = data.Id;
                Group.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;

                EnableControl = false;
                _focusService.SetTextboxFocus("txtName");
            }
        });

        _navigationService.HavingParameter(x =>
            x.SetViewGoBack(typeof(GroupView)).SetMessageToken(_sendMessageToken)
        ).Navigate<GroupSearchView>();
    }

    private async void Save()
    {
        // Stops a save when no Create or Edit has started.
        if (EnableControl) return;

        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        var validationResult = ValidateCurrentEntity();

        if (!string.IsNullOrEmpty(validationResult))
        {
            _statusNotifyService.ShowWarning(validationResult);
            return;
        }

        var dto = _mapper.Map<GroupDto>(Group);

        _cancelTokenSource = new CancellationTokenSource();
        // The timeout comes from the resource service. A cancellation exception raised by the call
        // is caught below and shown as an error.
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            string path = _prefix + _version + _controller;
            bool success;

            // Id 0 marks a new record, which is posted. For example, a group picked in Edit with
            // Id 7 is sent with PutAsync instead.
            if (dto.Id is 0)
            {
                success = await _apiService.PostAsync(path, dto, _variableService.Token, _cancelTokenSource.Token);

                // On failure the entries and the unlocked state are kept so the user can retry. No
                // message is shown here.
                if (!success)
                {
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                success = await _apiService.PutAsync(path, dto, _variableService.Token, _cancelTokenSource.Token);

                if (!success)
                {
                    IsBusy = false;
                    return;
                }
            }

            Group.ResetEntity();
            EnableControl = true;
            IsBusy = false;

            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
        }
        catch (Exception ex)
        {
            IsBusy = false;

            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    private void Cancel()
    {
        EnableControl = true;
        Group.ResetEntity();
    }

    /// <summary>
    /// Returns the first failure message, or an empty string when valid. Save treats any non-empty
    /// result as a warning.
    /// </summary>
    private string ValidateCurrentEntity()
    {
        var validation = _validator.Validate(Group);

        if (!validation.IsValid)
        {
            var validationFailure = validation.Errors.FirstOrDefault()!;
            return validationFailure.ErrorMessage;
        }

        return "";
    }

    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);

        // Refreshes the top bar title each time the view is shown.
        _topBarService.SetPageTitle(PageTitle);
    }
}
