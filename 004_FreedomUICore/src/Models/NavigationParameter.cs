namespace Freedom.UICore.Models;

/// <summary>
/// What a screen hands to the screen it opens: where to go back to, the messenger token for the
/// answer, how many items may be chosen, and the objects, condition and callback passed along.
/// </summary>
public class NavigationParameter
{
    public Type? ViewGoBack { get; set; }

    public string SendMessageToken { get; set; } = string.Empty;

    public int MaxItemSelect { get; set; } = 1;

    public object? ObjectModel { get; set; }

    public Tuple<object, object>? ObjectTuple { get; set; }

    public object? Condition { get; set; }

    public Action<object?>? CallBack { get; set; }
}
