/*
 * Describes one released software version: its parsed version number, name, release notes and
 * release time.
 */
using System;

namespace OneApp.Core.Models.SoftwareUpdate
{
    public class SoftwareUpdateRelease
    {
        public Guid Id
        {
            get; set;
        }
        public Version OfficialVersion
        {
            get; set;
        }

        public string Name
        {
            get; set;
        }
        public string ReleaseNotes
        {
            get; set;
        }

        public DateTime Released
        {
            get; set;
        }
    }
}
