/*
 * Drives the state entry screen. The user starts a new record, or picks an existing one from a
 * search screen, then chooses its country from another search screen and saves it through the web
 * API. Both pickers work the same way: a handler is registered on the weak messenger under a token
 * unique to this instance, and navigation opens the search screen with that token and this view as
 * the go-back target. The chosen item comes back as a message. EnableControl acts as the mode
 * flag: it is true while idle and false while a record is being entered, and Save does nothing
 * until Create or Edit has cleared it.
 */
using System.Collections.ObjectModel;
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

public class StateViewModel : BaseViewModel
{
	#region [ + ] Variable

	private readonly IValidator<IState> _validator;
	protected string _countryMessageToken;
	/// <summary>
	/// Appended to the base class prefix and version to form the route that Save posts or puts to.
	/// </summary>
	private readonly string _controller = "/States";
	private StateBind _state;
	private ObservableCollection<CountryBind> _countryCollection;

	#endregion

	#region [ + ] Properties

	public StateBind State
	{
		get => _state;
		set => SetProperty(ref _state, value);
	}

	public ObservableCollection<CountryBind> CountryCollection
	{
		get => _countryCollection;
		set => SetProperty(ref _countryCollection, value);
	}

	#endregion

	#region [ + ] Command

	public ICommand CreateCommand { get; private set; }
	public ICommand EditCommand { get; private set; }
	public ICommand CancelCommand { get; private set; }
	public ICommand SaveCommand { get; private set; }
	public ICommand SearchCountyCommand { get; private set; }
	public ICommand ReloadCountryCommand { get; private set; }

	#endregion

	#region [ + ] Constructor

	public StateViewModel(IValidator<IState> validator)
	{
		PageTitle = new PageTitle(Lang.State, MaterialDesignIcons.FileImageMarker);
		// Fresh tokens for each instance keep replies from the state search and the country search
		// apart from each other and from other screens.
		_sendMessageToken = Guid.NewGuid().ToString();
		_countryMessageToken = Guid.NewGuid().ToString();
		_validator = validator;

		EnableControl = true;
		CreateCommand = new RelayCommand(Create);
		EditCommand = new RelayCommand(Edit);
		CancelCommand = new RelayCommand(Cancel);
		SaveCommand = new RelayCommand(Save);
		SearchCountyCommand = new RelayCommand(SearchCounty);

		State = new StateBind();
		CountryCollection = new ObservableCollection<CountryBind>();
	}

	#endregion

	#region [ + ] Message

	private void Create()
	{
		EnableControl = false;
		// A new record is stamped with the tenant of the company currently held by the variable
		// service.
		State.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
		_focusService.SetTextboxFocus("txtName");
	}

	private void Edit()
	{
		WeakMessengerPlus.RegisterPlus<VMSendMessage<StateBind>, string>(WeakReferenceMessenger.Default, this,
			_sendMessageToken, (r, m) =>
			{
				// Only the first selected item is used; an empty selection leaves the form and the
				// mode unchanged.
				var editItem = m.Value.FirstOrDefault();
				if (editItem is null) return;

				State.Id = editItem.Id;
				State.CountryId = editItem.CountryId;
				// The tenant comes from the current company, not from the picked item.
				State.TenantId = ((CompanyDto)_variableService.CompanyRTO).Id;
				State.Name = editItem.Name;
				State.CountryName = editItem.CountryName;
				EnableControl = false;
				_focusService.SetTextboxFocus("txtName");
			});

		_navigationService.HavingParameter(builder => builder.SetViewGoBack(typeof(StateView))
				.SetMessageToken(_sendMessageToken))
			.Navigate<StateSearchView>();
	}

	private void SearchCounty()
	{
		WeakMessengerPlus.RegisterPlus<VMSendMessage<CountryBind>, string>(WeakReferenceMessenger.Default, this,
			_countryMessageToken, (r, m) =>
			{
				// Only the country fields change, so anything already typed into the form stays as
				// it is.
				var editItem = m.Value.FirstOrDefault();
				if (editItem is null) return;

				State.CountryName = editItem.Name;
				State.CountryId = editItem.Id;
			});

		_navigationService.HavingParameter(builder => builder.SetViewGoBack(typeof(StateView))
				.SetMessageToken(_countryMessageToken))
			.Navigate<CountrySearchView>();
	}

	#endregion

	#region [ + ] Command Method

	private async void Save()
	{
		// Ignored while idle, so a save only happens after Create or Edit has put the screen into
		// entry mode.
		if (EnableControl) return;

		if (!_networkService.CheckIfInternet())
		{
			_statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
			return;
		}

		// Validation runs only after the connectivity check passes, and only the first failure
		// message is shown.
		var validationResult = ValidateCurrentEntity();
		if (!string.IsNullOrEmpty(validationResult))
		{
			_statusNotifyService.ShowWarning(validationResult);
			return;
		}

		var stateDto = _mapper.Map<StateDto>(State);

		_cancelTokenSource = new CancellationTokenSource();
		// When this timeout elapses, the token handed to the request is cancelled; any exception
		// raised by the call is reported in the catch block.
		_cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

		try
		{
			IsBusy = true;
			var path = _prefix + _version + _controller;
			// An Id of 0 means the record has not been stored yet, so it is created with POST; any
			// other Id is updated with PUT.
			if (stateDto.Id == 0)
			{
				var resultSave = await _apiService.PostAsync(path, stateDto, _variableService.Token,
					_cancelTokenSource.Token);
				// A false result leaves the form in entry mode with its data intact, so the user
				// can retry.
				if (!resultSave)
				{
					IsBusy = false;
					return;
				}
			}
			else
			{
				var resultSave = await _apiService.PutAsync(path, stateDto, _variableService.Token,
					_cancelTokenSource.Token);
				if (!resultSave)
				{
					IsBusy = false;
					return;
				}
			}

			// The entity is cleared and idle mode restored only after a successful call.
			EntityExtension.ResetEntity(State);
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
		State.ResetEntity();
	}

	#endregion

	#region [ + ] Validation

	/// <summary>
	/// Returns the first validation error message, or an empty string when State passes, which Save
	/// treats as valid.
	/// </summary>
	private string ValidateCurrentEntity()
	{
		var validationResult = _validator.Validate(State);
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
		// Sets the top bar title every time the screen is shown, after the base navigation
		// handling.
		_topBarService.SetPageTitle(PageTitle);
	}

	#endregion
}
