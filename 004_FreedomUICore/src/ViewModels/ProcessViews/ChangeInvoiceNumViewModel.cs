/*
 * Changes a sale's invoice number. Navigation supplies the sale and resets the input. The save
 * command checks the entered number, asks for confirmation, sends a PUT to the server, and closes
 * the modal on success. Any error from the check or the request is shown through the status
 * notifier.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.Langs;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class ChangeInvoiceNumViewModel : BaseViewModel
{
    private SaleBind _saleBind;
    private readonly string _sales = "sales";
    private readonly string _resetinvoicenumber = "resetinvoicenumber";
    /// <summary>
    /// Placeholder value, restored on every navigation.
    /// </summary>
    private string _invoiceNumber = "000-000-0000000";

    public ChangeInvoiceNumViewModel()
    {
        SaleBind = new SaleBind();
        SaveCommand = new RelayCommand(Save);
    }

    private async void Save()
    {
        // A result of zero counts as invalid input, and nothing is sent.
        long invoicenum = NumericHelper.ExtractLongFromString(InvoiceNumber);
        if (invoicenum == 0)
        {
            _statusNotifyService.ShowError(Lang.InvoiceNumberIsNotValid);
            return;
        }

        var resp = _messageService.ShowConfirmation(Lang.Confirm + "?", Lang.Cancel);
        if (resp == System.Windows.MessageBoxResult.OK)
        {
            _cancelTokenSource = new CancellationTokenSource();
            // The request is cancelled after the configured timeout, and the source is disposed in
            // the finally block.
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                var path = $"{_prefix}{_version}/{_sales}/{SaleBind.Id}/{_resetinvoicenumber}/{invoicenum}";
                IsBusy = true;
                // The response body is ignored; the call counts as successful whenever no
                // exception is thrown.
                var response = await _apiService.PutAsync<string>(path, "", _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.UpdateSuccessful);
                CloseModalCommand.Execute(null);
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
    }

    public ICommand SaveCommand { get; private set; }

    public SaleBind SaleBind
    {
        get => _saleBind;
        set => SetProperty(ref _saleBind, value);
    }

    public string InvoiceNumber
    {
        get => _invoiceNumber;
        set => SetProperty(ref _invoiceNumber, value);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        // Reset on each navigation so an earlier entry does not carry over.
        InvoiceNumber = "000-000-0000000";
        IsBusy = false;

        if (parameter is NavigationParameter navp)
        {
            NavParameter = navp;
            // If ObjectModel is not a SaleBind, the previous SaleBind stays, and Save would use
            // its Id.
            if (navp.ObjectModel is SaleBind sb)
            {
                SaleBind = sb;
            }
        }
    }
}
