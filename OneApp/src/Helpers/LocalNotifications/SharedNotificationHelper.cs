/*
 * Tracks which local notification id is shown for each notification type in a dictionary keyed by
 * id, so callers can look up, test for or remove a notification either by type or by id.
 */
using OneApp.Core.Interfaces.Managers;
using System.Collections.Generic;
using System.Linq;
using InAppNotificationManager = OneApp.Core.Interfaces.Managers.InAppNotificationManager;

namespace OneApp.Helpers.LocalNotifications;

public class SharedNotificationHelper
{
    readonly Dictionary<int, InAppNotificationManager.LocalNotificationTypeEnum> _currentNotificationIdAndTypeDisctionary = new();

    public void AddNotification(int id, InAppNotificationManager.LocalNotificationTypeEnum type)
    {
        // Assigning through the indexer replaces the type when the id is already present, rather
        // than throwing.
        _currentNotificationIdAndTypeDisctionary[id] = type;
    }

    public bool HasNotificationOfType(InAppNotificationManager.LocalNotificationTypeEnum type)
    {
        return _currentNotificationIdAndTypeDisctionary.ContainsValue(type);
    }

    public int GetNotificationOfType(InAppNotificationManager.LocalNotificationTypeEnum type)
    {
        // Several ids may share a type, and this returns one of them; it returns 0 when no entry
        // has the type.
        return _currentNotificationIdAndTypeDisctionary.FirstOrDefault(x => x.Value == type).Key;
    }

    public void RemoveNotificationOfType(InAppNotificationManager.LocalNotificationTypeEnum type)
    {
        // Only one entry of the type is removed, even when several ids have it.
        var item = _currentNotificationIdAndTypeDisctionary.FirstOrDefault(x => x.Value == type);
        _currentNotificationIdAndTypeDisctionary.Remove(item.Key);
    }

    public void RemoveNotification(int id)
    {
        _currentNotificationIdAndTypeDisctionary.Remove(id);
    }
}
