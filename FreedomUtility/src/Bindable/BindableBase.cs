/*
 * Base of the bindable models: SetProperty stores a new value and raises PropertyChanged under the
 * given property name (the caller's name when none is given), only when the value changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Freedom.Utility.Bindable;

public class BindableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }
}
