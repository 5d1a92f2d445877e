/*
 * Drives the package form: the user starts a new record or picks an existing one through a search
 * view, edits it, and saves it to the remote Packages endpoint. EnableControl works as the mode
 * flag. True is the idle state, set at construction, after a save and on cancel. False means a
 * record is being edited, and it is the only state in which Save goes ahead.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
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
using PackageT = Freedom.Utility.Models.InterfaceEntity.IPackage;

namespace Freedom.UICore.ViewModels.FilesViews;

public class PackageViewModel: BaseViewModel
{
    private readonly IValidator<PackageT> _validator;
    private readonly string _controller = "/Packages";
    
    public PackageViewModel(IValidator<PackageT> validator)
    {
        PageTitle = new PageTitle(Lang.Package, MaterialDesignIcons.BottleSodaClassic);
        _validator = validator;
        // A new token for each instance pairs the search view's reply with this view model, so
        // messages sent to other screens are not picked up.
        _sendMessageToken = Guid.NewGuid().ToString();
        EnableControl = true;

        CreateCommand = new RelayCommand(Create);
        EditCommand = new RelayCommand(Edit);
        CancelCommand = new RelayCommand(Cancel);
        SaveCommand = new RelayCommand(Save);
        Package = new PackageBind();
    }
    
    private PackageBind _package;
    public PackageBind Package
    {
        get => _package;
        set => SetProperty(ref _package, value);
    }
    
    public ICommand CreateCommand { get; private set; }
    public ICommand EditCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }

    private void Create()
    {
        EnableControl = false;
        // Ties the new record to the current company; the cast throws if CompanyRTO is not a
        // CompanyDto.
        Package.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
        _focusService.SetTextboxFocus("txtName");
    }

    private void Edit()
    {
        // Registered before navigating so the handler is ready when the search view sends the
        // chosen rows back under this token. Only the first row is used; an empty reply keeps the
        // form idle and just refocuses the name box.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PackageBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
        {
            var data = m.Value.FirstOrDefault();
            if (data is not null)
            {
                Package.Name = data.Name;
                Package.Id = data.Id;
                Package.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id; 
                EnableControl = false;
            }
            _focusService.SetTextboxFocus("txtName");
        });

        _navigationService
            .HavingParameter(x => x
                .SetViewGoBack(typeof(PackageView))
                .SetMessageToken(_sendMessageToken)).Navigate<PackageSearchView>();
    }

    private async void Save()
    {
        // Saving does nothing until Create runs or Edit receives a selection.
        if (EnableControl) return;
        if(!_networkService.CheckIfInternet())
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
        
        var data = _mapper.Map<PackageDto>(Package);
        // Limits the request to the configured timeout; the finally block disposes the source on
        // every exit, including the early returns.
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        
        try
        {
            IsBusy = true;
            var completedPath = _prefix + _version + _controller;
            // An Id of 0 marks an unsaved record, which is POSTed; any other Id, such as one
            // copied in by Edit, is PUT to the same path.
            if (data.Id == 0)
            {
                var isSuccessOrResults = await _apiService.PostAsync(completedPath, data, _variableService.Token, _cancelTokenSource.Token);
                // On failure the form stays in edit mode with its values, so the user can retry.
                if (!isSuccessOrResults)
                {
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                var isSuccessOrResults = await _apiService.PutAsync(completedPath, data, _variableService.Token, _cancelTokenSource.Token);
                if (!isSuccessOrResults)
                {
                    IsBusy = false;
                    return;
                }
            }
            
            Package.ResetEntity();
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
        Package.ResetEntity();
    }

    /// <summary>
    /// Returns an empty string when valid, otherwise only the first error's message.
    /// </summary>
    private string ValidateCurrentEntity()
    {
        var results = _validator.Validate(Package);
        if (results.IsValid) return "";

        var firstError = results.Errors.FirstOrDefault();
        return firstError!.ErrorMessage;
    }
    
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
    }
}
