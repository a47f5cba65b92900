/*
 * Describes one menu entry: its label, display flags, optional child entries and the callback to
 * run when it is chosen. Only the constructor can set Action; every other property stays writable
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Common.Menus;

public class MenuItemInfo
{
    /// <summary>
    /// Optional arguments default to an enabled item with no icon, no children and every display
    /// flag false. ItemId is not a parameter and stays 0 until it is set.
    /// </summary>
    public MenuItemInfo(
        string name,
        Action action,
        string accessibilityIdentifier = null,
        List<MenuItemInfo>? childItems = null,
        bool isEnabled = true,
        MenuIcons menuIcon = MenuIcons.None,
        bool collapseIcon = false,
        bool supportsSelectedCheckmark = false,
        bool isSelected = false,
        bool isGrey = false,
        bool showImageOnRightSide = false,
        bool showChevron = false,
        bool showAttentionOnly = false)
    {
        Name = name;
        Action = action;
        ChildItems = childItems;
        MenuIcon = menuIcon;
        IsEnabled = isEnabled;
        AccessibilityIdentifier = accessibilityIdentifier;
        CollapseIcon = collapseIcon;
        SupportsSelectedCheckmark = supportsSelectedCheckmark;
        IsSelected = isSelected;
        IsGrey = isGrey;
        ShowImageOnRightSide = showImageOnRightSide;
        ShowChevron = showChevron;
        ShowAttentionOnly = showAttentionOnly;
    }

    public List<MenuItemInfo>? ChildItems { get; set; }

    public string AccessibilityIdentifier { get; set; }

    public int ItemId { get; set;}
    public Action Action { get; }
    public string Name { get; set; }
    public MenuIcons MenuIcon { get; set; }
    public bool IsEnabled { get; set; }
    public bool CollapseIcon { get; set;}
    public bool SupportsSelectedCheckmark { get; set; }
    public bool IsSelected { get; set; }
    public bool IsGrey{ get; set; }
    public bool ShowImageOnRightSide{ get; set; }
    public bool ShowChevron { get; set; }
    public bool ShowAttentionOnly { get; set; }
    
    /// <summary>
    /// Does nothing when no action was given; the method is virtual so a subclass can change what
    /// choosing the item does.
    /// </summary>
    public virtual void ExecuteAction()
    {
        Action?.Invoke();
    }
}
