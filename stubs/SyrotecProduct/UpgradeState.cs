// Part of the Syrotec/Baldwin device stand-in: the software update over BLE. The app asks where to
// resume (upgradeInit), which partitions need the new version (upgradePartToUpgrade: those of another
// version, or whose image's checksum is not that of the image installed), starts a transfer per
// partition, writes its image over the data characteristic and asks for the offset reached (dataOffset)
// until it is all there, then validation, commit and apply-and-reboot, which installs the images taken.
// A voice-prompt image (the read-only file system's) begins with its language code and a NUL: the
// device then speaks that language.
using System.Security.Cryptography;
using System.Text;
using OneApp.Syrotec.Ble.Protocol;

namespace SyrotecProduct;

internal sealed class UpgradeState
{
    private const int ClusterSize = 4096;
    private resumePointt _resumePoint = resumePointt.Start;

    /// <summary>The MD5 of each partition's image installed (unknown until one is installed here).</summary>
    private readonly Dictionary<ralvinexPartitiont, string> _installed = new();

    /// <summary>The images taken in this update, by partition.</summary>
    private readonly Dictionary<ralvinexPartitiont, byte[]> _taken = new();

    private upgradeStartTransferReqt _receiving;

    /// <summary>The version being installed (the manifest's).</summary>
    public string Version { get; private set; }

    public int Received { get; private set; }

    public void Handle(string request, object body, object response, BaldwinDevice device)
    {
        switch (response)
        {
            case upgradeInitRspt init:
                init.resumePoint = _resumePoint;
                if (_resumePoint == resumePointt.postReboot) _resumePoint = resumePointt.Start;
                break;
            case upgradePartToUpgradeRspt part:
                var asked = (upgradePartToUpgradeReqt)body;
                Version = asked.manifestVersion;
                part.upgradeRequired = Version != device.SoftwareVersion || !string.Equals(_installed.GetValueOrDefault(asked.partitionType), asked.checksumHash, StringComparison.OrdinalIgnoreCase);
                break;
            case upgradeStartTransferRspt:
                _receiving = (upgradeStartTransferReqt)body;
                device.TakeImage();
                Received = 0;
                break;
            case dataOffsetRspt offset:
                Received = device.ImageLength;
                offset.Offset = Received;
                offset.clusterSize = ClusterSize;
                break;
            case dataTransmissionResultRspt result:
                result.numBytes = (uint)device.ImageLength;
                result.numPackets = (uint)((device.ImageLength + ClusterSize - 1) / ClusterSize);
                if (_receiving != null) _taken[_receiving.partitionType] = device.TakeImage();
                _resumePoint = resumePointt.preValidation;
                break;
            case upgradeIsValidationDoneRspt:
                _resumePoint = resumePointt.preReboot;
                break;
            case upgradeCommitRspt:
                // Applied, it comes back after its reboot; committed, the update is over.
                _resumePoint = request == nameof(hostToBaldwinMsg.upgradeApplyAndRebootCmd) ? resumePointt.postReboot : resumePointt.Start;
                break;
            case upgradeAbortRspt:
                device.TakeImage();
                _taken.Clear();
                _resumePoint = resumePointt.Start;
                break;
        }
    }

    /// <summary>Apply and reboot: the images taken become the installed ones; a voice-prompt image sets the language.</summary>
    public void Install(BaldwinDevice device)
    {
        foreach (var (partition, image) in _taken)
        {
            _installed[partition] = Convert.ToHexString(MD5.HashData(image));
            var end = Array.IndexOf(image, (byte)0);
            if (partition == ralvinexPartitiont.RoFs && end > 0) device.Locale = Encoding.ASCII.GetString(image, 0, end);
        }
        _taken.Clear();
    }
}
