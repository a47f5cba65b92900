using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.SharedPortableAudio.Models.SoftwareUpdate
{
    public class PortableProductFirmwareUpdatePackage : IPortableProductFirmwareUpdatePackage
    {
        public Version NewSoftwareVersion { get; set; }

        public string Identifier { get; set; }

        /// <summary>
        /// The first 4 bytes of the SHA-1 of the UTF-8 Identifier, computed again on every read. A
        /// null Identifier makes GetBytes throw.
        /// </summary>
        public byte[] IdentifierHash => new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(Identifier)).Take(4).ToArray();

        /// <summary>
        /// Reports 0 when Data is null, so an unloaded package reads as empty rather than throwing.
        /// </summary>
        public int Length => Data?.Length ?? 0;

        public byte[] Data { get; set; }
    }
}
