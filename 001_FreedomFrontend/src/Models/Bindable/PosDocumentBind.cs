/*
 * PosDocumentBind: holds Name as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class PosDocumentBind : BindableBase
{
    string _name;
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            SetProperty(ref _name, value, "Name");
        }
    }
}
