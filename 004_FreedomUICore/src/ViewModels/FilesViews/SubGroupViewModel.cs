/*
 * Drives the sub-group entry screen. A sub-group is created, or chosen for editing from a search
 * screen, and its parent group is picked from a group search screen. The result is then posted or
 * put to the web API. Each picker first registers a weak messenger handler under a token owned by
 * this instance, then navigates to the search view with that token so the selection returns here.
 * EnableControl is true while idle and false during entry; Save only proceeds in entry mode, and a
 * successful save or a Cancel returns the screen to idle.
 */
using System.Windows.Input;
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FluentValidation;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.InterfaceEntity;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.ViewModels.FilesViews;

public class SubGroupViewModel : BaseViewModel
{
	#region [ + ] Variable

	private readonly IValidator<ISubGroup> _validator;
	protected string _groupMessageToken;
	/// <summary>
	/// Combined with the inherited prefix and version to build the save route.
	/// </summary>
	private readonly string _controller = "/SubGroups";
	private SubGroupBind _subGroup;

	#endregion

	#region [ + ] Properties

	public SubGroupBind SubGroup
	{
		get => _subGroup;
		set => SetProperty(ref _subGroup, value);
	}

	#endregion

	#region [ + ] Command

	public ICommand CreateCommand { get; private set; }
	public ICommand EditCommand { get; private set; }
	public ICommand CancelCommand { get; private set; }
	public ICommand SaveCommand { get; private set; }
	public ICommand SelectGroupCommand { get; private set; }

	#endregion

	#region [ + ] Constructor

	public SubGroupViewModel(IValidator<ISubGroup> validator)
	{
		PageTitle = new PageTitle(Lang.SubGroup, MaterialDesignIcons.SelectGroup);
		_validator = validator;
		_sendMessageToken = Guid.NewGuid().ToString();
		// The edit search and the group search each get their own token, so a group selection
		// cannot be mistaken for a sub-group to edit.
		_groupMessageToken = Guid.NewGuid().ToString();
		EnableControl = true;
		CreateCommand = new RelayCommand(Create);
		EditCommand = new RelayCommand(Edit);
		CancelCommand = new RelayCommand(Cancel);
		SaveCommand = new RelayCommand(Save);
		SelectGroupCommand = new RelayCommand(SelectGroup);

		SubGroup = new SubGroupBind();
	}

	#endregion

	#region [ + ] Message

	private void Create()
	{
		EnableControl = false;
		// Ties the new record to the current company's tenant before the user types anything.
		SubGroup.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
		_focusService.SetTextboxFocus("txtName");
	}

	private void Edit()
	{
		WeakMessengerPlus.RegisterPlus<VMSendMessage<SubGroupBind>, string>(WeakReferenceMessenger.Default, this,
			_sendMessageToken, (r, m) =>
			{
				// The first selected sub-group fills the form; an empty reply is ignored and the
				// screen stays idle.
				var editItem = m.Value.FirstOrDefault();
				if (editItem is null) return;

				SubGroup.Name = editItem.Name;
				SubGroup.Id = editItem.Id;
				SubGroup.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
				SubGroup.GroupId = editItem.GroupId;
				SubGroup.GroupName = editItem.GroupName;
				// The screen enters edit mode only once an item has actually been received.
				EnableControl = false;
				_focusService.SetTextboxFocus("txtName");
			});

		_navigationService.HavingParameter(builder => builder.SetViewGoBack(typeof(SubGroupView))
				.SetMessageToken(_sendMessageToken))
			.Navigate<SubGroupSearchView>();
	}

	private void SelectGroup()
	{
		WeakMessengerPlus.RegisterPlus<VMSendMessage<GroupBind>, string>(WeakReferenceMessenger.Default, this,
			_groupMessageToken, (r, m) =>
			{
				// The group reply updates only the group link and name, keeping the sub-group
				// fields being entered.
				var editItem = m.Value.FirstOrDefault();
				if (editItem is null) return;

				SubGroup.GroupId = editItem.Id;
				SubGroup.GroupName = editItem.Name;
			});

		_navigationService.HavingParameter(builder => builder.SetViewGoBack(typeof(SubGroupView))
				.SetMessageToken(_groupMessageToken))
			.Navigate<GroupSearchView>();
	}

	#endregion

	#region [ + ] Command Method

	private async void Save()
	{
		// Does nothing unless Create or Edit has switched the screen into entry mode.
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

		// Mapping happens only after the connectivity and validation checks pass, so the DTO
		// always reflects an entity that passed validation.
		var subGroupDto = _mapper.Map<SubGroupDto>(SubGroup);

		_cancelTokenSource = new CancellationTokenSource();
		// The timeout is read from resources and cancels the token given to the API call.
		_cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

		try
		{
			IsBusy = true;
			var path = _prefix + _version + _controller;
			// The choice between POST and PUT is made from the bound entity's Id: 0 creates a new
			// record, anything else updates it.
			if (SubGroup.Id == 0)
			{
				var resultSave = await _apiService.PostAsync(path, subGroupDto, _variableService.Token,
					_cancelTokenSource.Token);
				// On failure the busy flag clears but the entered data and entry mode are kept.
				if (!resultSave)
				{
					IsBusy = false;
					return;
				}
			}
			else
			{
				var resultSave = await _apiService.PutAsync(path, subGroupDto, _variableService.Token,
					_cancelTokenSource.Token);
				if (!resultSave)
				{
					IsBusy = false;
					return;
				}
			}

			EntityExtension.ResetEntity(SubGroup);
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
			// The token source is created anew on each save and disposed here whether the call
			// succeeded, failed or threw.
			_cancelTokenSource.Dispose();
		}
	}

	private void Cancel()
	{
		EnableControl = true;
		SubGroup.ResetEntity();
	}

	#endregion

	#region [ + ] Validation

	/// <summary>
	/// Only the first error is returned; an empty string signals that SubGroup is valid.
	/// </summary>
	private string ValidateCurrentEntity()
	{
		var validationResult = _validator.Validate(SubGroup);
		if (!validationResult.IsValid)
		{
			var errorMessages = validationResult.Errors.FirstOrDefault();
			return errorMessages!.ErrorMessage;
		}

		return "";
	}

	#endregion

	#region [ + ] OnNavigateToAsync

	public override void OnNavigateToAsync(object parameter = null)
	{
		base.OnNavigateToAsync(parameter);
		// Refreshes the top bar title whenever the screen is navigated to.
		_topBarService.SetPageTitle(PageTitle);
	}

	#endregion
}
