/*
 * Declares a view model deriving from BaseViewModel with no members of its own.
 */
namespace Freedom.UICore.ViewModels.ProcessViews;

public class PaymentCalculatorViewModel : BaseViewModel
{

}
