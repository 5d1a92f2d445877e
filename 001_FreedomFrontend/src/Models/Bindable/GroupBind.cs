/*
 * GroupBind: holds Id, IsSelected, Name, TenantId as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Also implements IGroup, so code written against that interface can take this object. Renaming or
/// retyping a public property here can break that.
/// </summary>
[System.Serializable]
public class GroupBind : BindableBase, IGroup
{
    /// <summary>
    /// Id and TenantId read 0 until assigned. Nothing here ties a group to a tenant beyond storing
    /// the number.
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
            // Name is stored unchecked, null included.
            SetProperty(ref _name, value, "Name");
        }
    }

    int _tenantId;
    public int TenantId
    {
        get
        {
            return _tenantId;
        }
        set
        {
            SetProperty(ref _tenantId, value, "TenantId");
        }
    }
}
