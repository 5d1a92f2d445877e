using Freedom.UICore.Models;

namespace Freedom.UICore.Builder;

/// <summary>
/// Builds the NavigationParameter that a navigation service hands to the next screen; it is the
/// argument of the HavingParameter lambda.
/// </summary>
public class NavigationParameterBuilder
{
    internal NavigationParameter Parameter { get; } = new();

    /// <summary>
    /// Set by SetReloadOnNavigate: the navigation creates the view anew instead of reusing it.
    /// </summary>
    internal bool ReloadOnNavigate { get; private set; }

    public NavigationParameterBuilder SetViewGoBack(Type? viewGoBack)
    {
        Parameter.ViewGoBack = viewGoBack;
        return this;
    }

    public NavigationParameterBuilder SetMessageToken(string? messageToken)
    {
        Parameter.SendMessageToken = messageToken ?? string.Empty;
        return this;
    }

    public NavigationParameterBuilder SetMaxItemSelect(int maxItemSelect)
    {
        Parameter.MaxItemSelect = maxItemSelect;
        return this;
    }

    public NavigationParameterBuilder SetPassObject(object? objectModel)
    {
        Parameter.ObjectModel = objectModel;
        return this;
    }

    public NavigationParameterBuilder SetPassObject(object? item1, object? item2)
    {
        Parameter.ObjectTuple = new Tuple<object, object>(item1!, item2!);
        return this;
    }

    public NavigationParameterBuilder SetCondition<T>(T condition)
    {
        Parameter.Condition = condition;
        return this;
    }

    public NavigationParameterBuilder SetCallBack(Action<object?> callBack)
    {
        Parameter.CallBack = callBack;
        return this;
    }

    public NavigationParameterBuilder SetReloadOnNavigate()
    {
        ReloadOnNavigate = true;
        return this;
    }
}
