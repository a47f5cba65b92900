namespace OneApp.Core.Models
{
    using System;

    /// <summary>
    /// A product's Jabber id, "typeNumber.itemNumber.serial@domain/resource". It is complete when
    /// type number, item number and serial are all set, partial when only the serial is.
    /// </summary>
    public readonly struct JabberId : IEquatable<JabberId>
    {
        public const string DefaultDomain = "products.vendor.example";

        public JabberId(string typeNumber, string itemNumber, string serialNumber, string domain = DefaultDomain, string resource = null)
        {
            TypeNumber = typeNumber ?? string.Empty;
            ItemNumber = itemNumber ?? string.Empty;
            SerialNumber = serialNumber ?? string.Empty;
            Domain = domain ?? string.Empty;
            Resource = resource;
        }

        public string TypeNumber { get; }

        public string ItemNumber { get; }

        public string SerialNumber { get; }

        public string Domain { get; }

        public string Resource { get; }

        public bool IsComplete => !string.IsNullOrEmpty(TypeNumber) && !string.IsNullOrEmpty(ItemNumber) && !string.IsNullOrEmpty(SerialNumber);

        public bool IsPartial => !IsComplete && !string.IsNullOrEmpty(SerialNumber);

        public static bool TryParse(string value, out JabberId jabberId)
        {
            jabberId = default;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            string resource = null;
            var slash = value.IndexOf('/');
            if (slash >= 0)
            {
                resource = value.Substring(slash + 1);
                value = value.Substring(0, slash);
            }

            var at = value.IndexOf('@');
            if (at <= 0 || at == value.Length - 1)
            {
                return false;
            }

            var parts = value.Substring(0, at).Split('.', 3);
            if (parts.Length != 3)
            {
                return false;
            }

            jabberId = new JabberId(parts[0], parts[1], parts[2], value.Substring(at + 1), resource);
            return true;
        }

        /// <summary>
        /// An unparsable value gives the default id, which is neither complete nor partial.
        /// </summary>
        public static JabberId ParseOrInvalid(string value) => TryParse(value, out var jabberId) ? jabberId : default;

        public override string ToString()
        {
            if (string.IsNullOrEmpty(TypeNumber) && string.IsNullOrEmpty(ItemNumber) && string.IsNullOrEmpty(SerialNumber))
            {
                return string.Empty;
            }

            var id = $"{TypeNumber}.{ItemNumber}.{SerialNumber}@{Domain}";
            return string.IsNullOrEmpty(Resource) ? id : $"{id}/{Resource}";
        }

        public bool Equals(JabberId other) => string.Equals(ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is JabberId other && Equals(other);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(ToString());
    }
}
