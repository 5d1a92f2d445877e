/*
 * TaxPayerStatusBind: holds Id, NameSET as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Serializable, holding only an int Id and a string NameSET, which starts null until set.
/// </summary>
[System.Serializable]
public class TaxPayerStatusBind : BindableBase
{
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

    string _nameSET;
    public string NameSET
    {
        get
        {
            return _nameSET;
        }
        // The literal "NameSET" keeps the property's casing; unlike nameof, it is not checked by
        // the compiler.
        set
        {
            SetProperty(ref _nameSET, value, "NameSET");
        }
    }
}
