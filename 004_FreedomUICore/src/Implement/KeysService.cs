using Freedom.UICore.Enums;
using Freedom.UICore.Interface;
using System.Windows.Input;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Keeps one key handler per view model type and sends the shortcuts to the handler of the type
    /// set last by SetViewType.
    /// </summary>
    public class KeysService : IKeysService
    {
        private readonly Dictionary<Type, Action<Keys>> _keypressHandlers = new();
        private Type? _viewType;

        public void Subscribe<TViewModel>(Action<Keys> keypress)
        {
            _keypressHandlers[typeof(TViewModel)] = keypress;
        }

        public void SetViewType<TViewModel>()
        {
            _viewType = typeof(TViewModel);
        }

        public void PressKey(KeyEventArgs e)
        {
            // With Alt held, WPF reports the key as Key.System and the real key in SystemKey; F10
            // alone comes the same way.
            var keys = ToKeys(e.Key == Key.System ? e.SystemKey : e.Key, Keyboard.Modifiers);

            if (keys is null || _viewType is null || !_keypressHandlers.TryGetValue(_viewType, out var keypress))
            {
                return;
            }

            // Esc stays unhandled, so the views' own Escape key bindings (closing a modal, back to a text box) still run.
            e.Handled = keys != Keys.Esc;
            keypress(keys.Value);
        }

        private static Keys? ToKeys(Key key, ModifierKeys modifiers)
        {
            return modifiers switch
            {
                ModifierKeys.None when key == Key.Escape => Keys.Esc,
                ModifierKeys.None when key >= Key.F1 && key <= Key.F12 => Keys.F1 + (key - Key.F1),
                ModifierKeys.Alt => key switch
                {
                    Key.A => Keys.Alt_A,
                    Key.B => Keys.Alt_B,
                    Key.C => Keys.Alt_C,
                    Key.D => Keys.Alt_D,
                    Key.Add => Keys.Alt_Add,
                    Key.Left => Keys.Alt_LeftArrow,
                    _ => null
                },
                ModifierKeys.Control when key == Key.L => Keys.Ctrl_L,
                _ => null
            };
        }
    }
}
