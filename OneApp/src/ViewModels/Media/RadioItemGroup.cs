/*
 * Named group of radio items that stamps its GroupIdentifier on each item passed to its
 * constructor, Add or AddRange, so every item records which group it belongs to.
 */
using System.Collections.Generic;
using OneApp.Core.Extensions;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media
{
  public class RadioItemGroup : GroupList<RadioItemViewModel>
  {
    public RadioItemGroup(string groupName, string groupIdentifier)
      : base(groupName)
    {
      GroupIdentifier = groupIdentifier;
    }

    public RadioItemGroup(string groupName, string groupIdentifier, IEnumerable<RadioItemViewModel> collection)
      : base(groupName, collection)
    {
      collection?.ForEach(x => x.GroupIdentifier = groupIdentifier);
      GroupIdentifier = groupIdentifier;
    }

    public string GroupIdentifier { get; }

    /// <summary>
    /// These methods hide the base ones with new, so calls made through a GroupList reference run
    /// the base versions and do not stamp the identifier.
    /// </summary>
    public new void Add(RadioItemViewModel item)
    {
      item.GroupIdentifier = GroupIdentifier;
      base.Add(item);
    }

    public new void AddRange(IEnumerable<RadioItemViewModel> items)
    {
      items?.ForEach(x => x.GroupIdentifier = GroupIdentifier);
      base.AddRange(items);
    }
  }
}
