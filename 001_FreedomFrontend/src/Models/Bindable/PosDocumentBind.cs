/*
 * PosDocumentBind: holds Name, Id as a bindable object for the screens.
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
