/*
 * Describes an available software update for an accessory: identity, version, description, package
 * location and checksum, release and expiry dates. It matches the main product update info, except
 * that it carries a factory-reset flag instead of custom parameters.
 */
using System;

namespace OneApp.Core.Models.SoftwareUpdate
{
    public class AvailableAccessorySoftwareUpdateInfo
    {
        public string? Id
        {
            get;
            set;
        }

        public string? Name
        {
            get;
            set;
        }

        public string? Version
        {
            get;
            set;
        }

        public string? Description
        {
            get;
            set;
        }

        public string? TypeNumber
        {
            get;
            set;
        }

        public string? Md5Hash
        {
            get;
            set;
        }

        public string? Type
        {
            get;
            set;
        }

        public string? Uri
        {
            get;
            set;
        }

        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the update has no expiry date; Date, by contrast, is never null.
        /// </summary>
        public DateTime? Expire
        {
            get;
            set;
        }

        /// <summary>
        /// Tells whether applying this update involves a factory reset of the accessory.
        /// </summary>
        public bool FactoryReset
        {
            get;
            set;
        }
    }
}
