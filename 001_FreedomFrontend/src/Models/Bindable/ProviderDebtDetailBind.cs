/*
 * ProviderDebtDetailBind as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class ProviderDebtDetailBind : BindableBase
{
}
