using System;

namespace OneApp.Core.Interfaces.Managers.ABToggles;

/// <summary>
/// A developer A/B toggle: its name (also its preference key), whether it is on, and an optional
/// action run after it was switched.
/// </summary>
public class ABToggle
{
    public ABToggle(string name, bool isOn)
    {
        Name = name;
        IsOn = isOn;
    }

    public string Name { get; }

    public bool IsOn { get; set; }

    public Action? Action { get; set; }
}
