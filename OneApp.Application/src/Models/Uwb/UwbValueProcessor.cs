/*
 * Abstract base that stores one value and a presence flag, raising property-change notifications
 * when they update so bound observers can refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace OneApp.Application.Models.Uwb
{
    public abstract class UwbValueProcessor<TValue> : IUwbValueProcessor<TValue>, INotifyPropertyChanged
    {
        protected TValue _value;
        protected bool _hasValue;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual TValue Value => _value;
        
        public virtual bool HasValue
        {
            get => _hasValue;
            set
            {
                // Notifies only on a real change, so setting the same flag again raises nothing.
                if (_hasValue != value)
                {
                    _hasValue = value;
                    OnPropertyChanged(nameof(HasValue));
                }
            }
        }
        
        /// <summary>
        /// Always raises a Value notification, even for an equal value, and leaves HasValue
        /// untouched; returns this so calls can chain.
        /// </summary>
        public virtual IUwbValueProcessor<TValue> Update(TValue value)
        {
            _value = value;
            OnPropertyChanged(nameof(Value));
            return this;
        }
        
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
