/*
 * Holds a snapshot whose Id and Digit are fixed at construction. The constructor does not create
 * Elements, so it stays null until assigned.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Snapshot
{
    public class Snapshot
    {
        public Snapshot(string id, int digit)
        {
            Id = id;
            Digit = digit;
        }

        public string Id { get; private set; }

        public int Digit { get; private set; }

        public List<SnapshotElement> Elements { get; set; }

        public string SourceId { get; set; }
    }
}
