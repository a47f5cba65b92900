/*
 * The item list is created once and can't be replaced, only filled or emptied.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Common.Menus;

public class MenuInfo
{
    public MenuInfo()
    {
    }
    
    public IList<MenuItemInfo> MenuItemInfos { get; } = new List<MenuItemInfo>();
}
