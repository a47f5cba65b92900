/*
 * Reads one firmware image from a FOTA file buffer. It follows offsets stored in the image header
 * to a version/device block and to an image descriptor. From these it copies the version, device
 * id, build id and image bytes, then returns where the next image begins. Header addresses are
 * relative to a 2048-aligned header length and are converted to file positions before use.
 */
using System;

namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class FirmwareImage
    {
        /// <summary>
        /// Length of the signature that follows the image data; it is added to the length stored in
        /// the descriptor.
        /// </summary>
        private static int signatureSize = 64;
        private Guid _fotaServiceUuid;

        public FotaVersion Version { get; private set; } = new FotaVersion();

        public byte[] DeviceId { get; private set; } = new byte[0];

        public byte[] ImageData { get; private set; } = new byte[0];

        public byte[] BuildId { get; private set; } = new byte[0];

        public Guid FotaServiceUuid
        {
            get { return _fotaServiceUuid; }
        }

        public long Parse(byte[] fileData, long offset)
        {
            long imageStart = offset;
            bool isApp = offset == 0;
            // Header fields are 32-bit integers in host byte order: versionOffset at +4, codeBase
            // at +28 after the 20 skipped bytes, and rsaPubKey at +32.
            long crcPoint = BitConverter.ToInt32(fileData, (int)offset);
            offset += 4;
            long versionOffset = BitConverter.ToInt32(fileData, (int)offset);
            offset += 4;
            offset += 20;
            long codeBase = BitConverter.ToInt32(fileData, (int)offset);
            offset += 4;
            long rsaPubKey = BitConverter.ToInt32(fileData, (int)offset);

            // Rounds down to a multiple of 2048, e.g. 4660 becomes 4096. Subtracting it and adding
            // imageStart turns a stored address into a position in fileData.
            long headerLength = versionOffset & ~2047;
            long digestPosition = codeBase - headerLength + imageStart;
            long descriptorPosition = rsaPubKey - headerLength + imageStart;

            offset = digestPosition;
            CheckBounds(fileData, offset, 8 + 16, "Version info offset");
            Version = new FotaVersion();
            Version.SetVersion(fileData, (int)offset, 8);
            offset += 8;
            DeviceId = new byte[16];
            Array.Copy(fileData, (int)digestPosition + 8, DeviceId, 0, 16);
            offset += 16;

            // The service UUID is read only for the image parsed at offset 0. It sits 68 bytes
            // past the device id, and its bytes are reversed before the Guid is built.
            if (isApp)
            {
                offset += 4;
                offset += 64;
                byte[] guidBuffer = new byte[16];
                Array.Copy(fileData, (int)offset, guidBuffer, 0, 16);
                Array.Reverse(guidBuffer);

                this._fotaServiceUuid = new Guid(guidBuffer);
            }

            offset = descriptorPosition;
            CheckBounds(fileData, offset, signatureSize + 4 + 32, "Image descriptor offset");

            long imageLength = BitConverter.ToInt32(fileData, (int)offset);
            imageLength += signatureSize;

            offset += 4;

            BuildId = new byte[32];
            Array.Copy(fileData, (int)offset, BuildId, 0, 32);

            CheckBounds(fileData, imageStart+imageLength, 0, "Image end");

            ImageData = new byte[imageLength];
            Array.Copy(fileData, imageStart, ImageData, 0, (int)imageLength);
            // Rounds the image length up to the next 2048 boundary and always moves forward: 5000
            // gives 6144, and 4096 also gives 6144. The result does not add imageStart, so it is a
            // file position only for an image that began at 0.
            offset = imageLength;
            offset += 2048 - (offset % 2048);

            return offset;
        }

        private void CheckBounds(byte[] data, long address, long size, string info)
        {
            if ((address + size) > data.Length)
            {
                throw new Exception($"{info} out of range: 0x{address:X4}");
            }
        }
    }
}
