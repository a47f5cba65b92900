/*
 * Splits a downloaded update file into two consecutive firmware images: the first is parsed at
 * offset 0, the second at the 2048-aligned offset that first parse returns.
 */
namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class FotaFile
    {
        public FotaFile(byte[] fileData)
        {
            FotaImage = new FirmwareImage();

            long offset = FotaImage.Parse(fileData, 0);

            AppImage = new FirmwareImage();
            AppImage.Parse(fileData, offset);
        }

        public FirmwareImage FotaImage { get; }
        public FirmwareImage AppImage { get; }
    }
}
