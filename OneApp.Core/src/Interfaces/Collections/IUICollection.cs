/*
 * Extends ICollection<T> with separate add, insert and remove methods meant for UI use.
 */
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Collections;

public interface IUICollection<T> : ICollection<T>
{
    void AddOnUI(T item);
    void InsertOnUI(int index, T item);
    void RemoveOnUI(T item);
}
