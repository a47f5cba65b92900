/*
 * Holds a firmware image identifier and version decoded from an 8-byte block. The first 6 bytes
 * become ImageId as Base64 and the last 2 become a dotted version string. Both read "N/A" until a
 * version is set.
 */
using System;

namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class FotaVersion
    {
        private string _imageId;
        private string _imageVersion;

        public FotaVersion()
        {
            _imageId = "N/A";
            _imageVersion = "N/A";
        }

        public FotaVersion(byte[] data)
        {
            _imageId = "N/A";
            _imageVersion = "N/A";
            SetVersion(data);
        }

        public string ImageId
        {
            get
            {
                return _imageId;
            }
            set
            {
                _imageId = value;
            }
        }

        public string ImageVersion
        {
            get
            {
                return _imageVersion;
            }
            set
            {
                _imageVersion = value;
            }
        }

        public void SetVersion(byte[] data)
        {
            SetVersion(data, 0, data.Length);
        }

        public void SetVersion(byte[] data, int offset, long length)
        {
            // Only exactly 8 bytes are accepted, so SetVersion(byte[]) needs an array of length 8.
            if (length != 8)
            {
                throw new Exception("Expected 8 byte version data but received" + data.Length);
            }

            // A zero first byte marks an unset version: ImageVersion becomes "N/A" and ImageId
            // becomes empty.
            if (data[offset] == 0)
            {
                ImageVersion = "N/A";
                ImageId = string.Empty;
                return;
            }

            ImageId = Convert.ToBase64String(data, offset, 6);
            offset += 6;
            // The two version bytes are read in host byte order.
            long versionRaw = BitConverter.ToInt16(data, offset);

            ImageVersion = DecodeVersion16Bit((int)versionRaw);
        }

        public override string ToString()
        {
            return ImageId + " " + ImageVersion;
        }

        private string DecodeVersion16Bit(int code)
        {
            // Uses the top four bits, then the next four bits, then the low byte, e.g. 0x1205
            // gives "1.2.5".
            return ((code >> 12) & 0xf) + "." + ((code >> 8) & 0xf) + "." + (code & 0xff);
        }
    }
}
