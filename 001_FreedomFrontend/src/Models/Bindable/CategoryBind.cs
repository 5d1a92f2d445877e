/*
 * CategoryBind: holds Id, IsSelected, Name as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable, so formatter-based serialization stores the backing fields, not the
/// properties.
/// </summary>
[System.Serializable]
public class CategoryBind : BindableBase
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
            // Id reads 0 until assigned, the default of int.
            SetProperty(ref _id, value, "Id");
        }
    }

    bool _isSelected;
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            SetProperty(ref _isSelected, value, "IsSelected");
        }
    }

    string _name;
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            // The literal "Name" must match the property name so that SetProperty gets the right
            // name. The value itself is passed on unchecked, null included.
            SetProperty(ref _name, value, "Name");
        }
    }
}
