/*
 * Read-only record of an external app: a name, one key-value identifier pair and an optional image
 * type, null by default.
 */
namespace OneApp.Core.Models
{
    using System.Collections.Generic;

    using OneApp.Core.Models.Images;

    public class ExternalApp(string name, KeyValuePair<string, string> appIdentifier, ImageType? imageType = default)
    {
        public string Name { get; } = name;

        public KeyValuePair<string, string> AppIdentifier { get; } = appIdentifier;

        public ImageType? ImageType { get; } = imageType;
    }
}
