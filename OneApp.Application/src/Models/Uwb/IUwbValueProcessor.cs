/*
 * Holds a UWB value and whether one is set, announces property changes, and returns a processor
 * from Update.
 */
using System.ComponentModel;

namespace OneApp.Application.Models.Uwb;

public interface IUwbValueProcessor<TValue> : INotifyPropertyChanged
{
    TValue Value { get; }

    bool HasValue { get; }

    IUwbValueProcessor<TValue> Update(TValue value);
}
