/*
 * AuthorizedStaffBind: holds Id, IsSelected, BirthDate, EnrollmentDate, TenantId, Email, FullName,
 * Address and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Implements IAuthorizedStaff, which AuthorizedStaffValidator checks: Id and TenantId, FullName
/// and CardId as non-empty with at most 50 characters, Email as non-empty and an email address, and
/// BirthDate through Generic with a Lang message. Address, PhoneNumber, EnrollmentDate and
/// IsSelected have no rule there. Each setter passes its property name to SetProperty as a literal,
/// which must be kept equal to the name.
/// </summary>
[System.Serializable]
public class AuthorizedStaffBind : BindableBase, IAuthorizedStaff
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

    /// <summary>
    /// BirthDate and EnrollmentDate start at DateTime.MinValue until assigned, and only BirthDate
    /// is checked by the validator.
    /// </summary>
    DateTime _birthDate;
    public DateTime BirthDate
    {
        get
        {
            return _birthDate;
        }
        set
        {
            SetProperty(ref _birthDate, value, "BirthDate");
        }
    }

    DateTime _enrollmentDate;
    public DateTime EnrollmentDate
    {
        get
        {
            return _enrollmentDate;
        }
        set
        {
            SetProperty(ref _enrollmentDate, value, "EnrollmentDate");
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

    /// <summary>
    /// Email starts as null, which NotEmpty rejects; EmailAddress then judges the text's form once
    /// one is entered.
    /// </summary>
    string _email;
    public string Email
    {
        get
        {
            return _email;
        }
        set
        {
            SetProperty(ref _email, value, "Email");
        }
    }

    string _fullName;
    public string FullName
    {
        get
        {
            return _fullName;
        }
        set
        {
            SetProperty(ref _fullName, value, "FullName");
        }
    }

    string _address;
    public string Address
    {
        get
        {
            return _address;
        }
        set
        {
            SetProperty(ref _address, value, "Address");
        }
    }

    string _phoneNumber;
    public string PhoneNumber
    {
        get
        {
            return _phoneNumber;
        }
        set
        {
            SetProperty(ref _phoneNumber, value, "PhoneNumber");
        }
    }

    /// <summary>
    /// CardId is stored as text, so its characters are kept as typed, up to the 50 the validator
    /// allows.
    /// </summary>
    string _cardId;
    public string CardId
    {
        get
        {
            return _cardId;
        }
        set
        {
            SetProperty(ref _cardId, value, "CardId");
        }
    }
}
