/*
 * Records which named fields of an object changed value. Set compares a new value with the one
 * read through a getter, writes it through a setter when it differs, and appends a ValueChange, so
 * Changes lists every accepted update in call order. ValueChange renders itself as "name=value"
 * and joins collection items with commas. ChangeSet.ToString joins all changes with "|".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace OneApp.Core.Models.ProductChange
{
    public class ChangeSet
    {
        public List<ValueChange> Changes { get; } = new List<ValueChange>();

        public bool HasChanges => Changes.Count > 0;

        /// <summary>
        /// Returns true only when the value was written. A null newValue is ignored unless
        /// acceptNullValues is set. A custom comparer, when given, must return true for values it
        /// treats as equal.
        /// </summary>
        public bool Set<T>(string fieldName, Func<T> propGet, Action<T> propSet, T newValue, Func<T, T, bool> comparer = null,
            Action<T> newValueAction = null, bool acceptNullValues = false)
        {
            if ((newValue != null) || acceptNullValues)
            {
                var currentValue = propGet();
                // A null current value skips the comparer entirely: any non-null new value counts
                // as a change, while null to null does not.
                if (currentValue == null)
                {
                    if (newValue == null)
                    {
                        return false;
                    }
                    propSet(newValue);
                    if (newValueAction != null)
                        newValueAction(newValue);
                    AddChange(fieldName, newValue);
                    return true;
                }

                // Example: current 5, new 7 and no comparer gives 5.Equals(7) false, so 7 is
                // written and recorded. With acceptNullValues, a non-null current value and a null
                // new value also land here, and the null is written and recorded.
                if((comparer != null && !comparer(currentValue, newValue)) ||
                    (comparer==null && !currentValue.Equals(newValue)))
                {
                    // In this branch the change is recorded before newValueAction runs, whereas
                    // the null-current branch runs the action first.
                    propSet(newValue);
                    AddChange(fieldName, newValue);
                    if(newValueAction != null)
                        newValueAction(newValue);
                    return true;
                }

            }
            return false;
        }

        public override string ToString()
        {
            return string.Join("|", Changes.Select(field => field.ToString()))??"";
        }

        public void AddChange(string name, object value)
        {
            Changes.Add(new ValueChange(name, value));
        }
    }

    public class ValueChange
    {
        public ValueChange(string name, object value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; }
        public object Value { get; }

        public override string ToString()
        {
            // Strings are enumerable as chars, so they are kept out of the collection branch and
            // printed whole.
            if (Value?.GetType() != typeof(string))
            {
                if (Value is IEnumerable enumerable)
                {
                    List<string> values = new List<string>();
                    var enumerator = enumerable.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Null items print as "null", and an empty collection prints "null" as
                        // well. For example, {1, null} gives "Name=1,null".
                        values.Add((enumerator.Current ?? "null").ToString());
                    }

                    string value = values.Count == 0 ? "null" : string.Join(",", values);
                    return $"{Name}={value}";
                }
            }

            return $"{Name}={Value ?? "null"}";
        }
    }
}
