using Freedom.UICore.Enums;
using System.Windows.Input;

namespace Freedom.UICore.Interface;

/// <summary>
/// Routes the window's shortcut keys to the view model of the screen in use.
/// </summary>
public interface IKeysService
{
    /// <summary>
    /// Sets the handler of that view model type; a later call replaces it.
    /// </summary>
    void Subscribe<TViewModel>(Action<Keys> keypress);

    /// <summary>
    /// Makes that view model type the one that receives the keys.
    /// </summary>
    void SetViewType<TViewModel>();

    /// <summary>
    /// Entry for the main window's PreviewKeyDown: a shortcut goes to the handler of the current
    /// view model type, and is then marked handled.
    /// </summary>
    void PressKey(KeyEventArgs e);
}
