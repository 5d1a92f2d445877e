/*
 * PurchaseItemBind: holds IsPopulate as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class PurchaseItemBind : BindableBase
{
    bool _isPopulate;
    public bool IsPopulate
    {
        get
        {
            return _isPopulate;
        }
        set
        {
            SetProperty(ref _isPopulate, value, "IsPopulate");
        }
    }
}
