/*
 * WithholdingPercentRentBind: holds Id, PercentValue as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class WithholdingPercentRentBind : BindableBase
{
    /// <summary>
    /// Backing field for Id. The setter writes it only through SetProperty, so the base class sees
    /// every change.
    /// </summary>
    int _id;
    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            SetProperty(ref _id, value, "Id");
        }
    }

    decimal _percentValue;
    public decimal PercentValue
    {
        get
        {
            return _percentValue;
        }
        set
        {
            // The property name is passed as a string literal, not nameof, so renaming
            // PercentValue means changing this argument too.
            SetProperty(ref _percentValue, value, "PercentValue");
        }
    }
}
