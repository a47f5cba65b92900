using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace OneApp.Core.Models;

/// <summary>
/// Base of the bindable models: Set stores a new value and raises PropertyChanged only when the
/// value differs from the stored one.
/// </summary>
public abstract class ViewModelBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected bool Set<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
    {
        if (!Set(ref field, value, propertyName))
        {
            return false;
        }

        onChanged?.Invoke();
        return true;
    }

    /// <summary>
    /// The named form: with raisePropertyChanged false the field takes the value silently (e.g. a
    /// value the product reported, which must not be sent back through the setter).
    /// </summary>
    protected bool Set<T>(string propertyName, ref T field, T value, bool raisePropertyChanged = true)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        if (raisePropertyChanged)
        {
            RaisePropertyChanged(propertyName);
        }

        return true;
    }

    protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
