namespace Freedom.Core.CoreInterface;

/// <summary>Localized texts for the screens; the POS setting screen only holds a field of it.</summary>
public interface ILocalizeResource
{
}
