namespace Freedom.UICore.Interface;

/// <summary>
/// Moves the focus to a named control of the main window.
/// </summary>
public interface IFocusService
{
    void SetTextboxFocus(string textboxName);

    void SetListViewFocus(string controlName, int delayTime = 300, int selectedIndex = 0);

    void SetListboxFocus(string controlName);

    void SetFocusControl<T>(string controlName) where T : class;

    void SetFocusControl<T>(string controlName, int delayTime = 0) where T : class;
}
