/*
 * A List<TItem> that also carries a group name fixed at construction; the second constructor
 * copies an existing sequence in.
 */
namespace OneApp.Core.Models
{
    using System.Collections.Generic;

    public class GroupList<TItem> : List<TItem>
    {
        public GroupList(string groupName) => GroupName = groupName;

        public GroupList(string groupName, IEnumerable<TItem> collection)
            : base(collection) => GroupName = groupName;

        public string GroupName { get; }
    }
}
