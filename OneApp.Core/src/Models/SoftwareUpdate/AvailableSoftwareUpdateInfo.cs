/*
 * Describes an available software update for a product: identity, version, description, package
 * location and checksum, and release date. Unlike the accessory variant, it carries extra custom
 * parameters, such as supported languages, rather than a factory-reset flag.
 */
using System;

namespace OneApp.Core.Models.SoftwareUpdate
{
    public class AvailableSoftwareUpdateInfo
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
        /// Null when the update carries no custom parameters.
        /// </summary>
        public CustomParameters? CustomParameters
        {
            get;
            set;
        }
    }
}
