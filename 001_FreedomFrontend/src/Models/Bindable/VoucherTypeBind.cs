/*
 * VoucherTypeBind: holds CodeSET, Id as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Serializable pair of a string CodeSET, starting null, and an int Id, starting at 0.
/// </summary>
[System.Serializable]
public class VoucherTypeBind : BindableBase
{
    string _codeSET;
    public string CodeSET
    {
        get
        {
            return _codeSET;
        }
        // "CodeSET" is passed as a literal, so the compiler does not check it against the
        // property.
        set
        {
            SetProperty(ref _codeSET, value, "CodeSET");
        }
    }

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
}
