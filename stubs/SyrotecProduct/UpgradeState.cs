// Part of the Syrotec/Baldwin device stand-in: the software update over BLE. The app asks where to
// resume (upgradeInit), which partitions need the new version (upgradePartToUpgrade), starts a
// transfer, writes the image over the data characteristic and asks for the offset reached
// (dataOffset) until it is all there, then validation, commit and apply-and-reboot.
using OneApp.Syrotec.Ble.Protocol;

namespace SyrotecProduct;

internal sealed class UpgradeState
{
    private const int ClusterSize = 4096;
    private resumePointt _resumePoint = resumePointt.Start;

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
                Version = ((upgradePartToUpgradeReqt)body).manifestVersion;
                part.upgradeRequired = Version != device.SoftwareVersion;
                break;
            case upgradeStartTransferRspt:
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
                _resumePoint = resumePointt.preValidation;
                break;
            case upgradeIsValidationDoneRspt:
                _resumePoint = resumePointt.preReboot;
                break;
            case upgradeCommitRspt:
                _resumePoint = resumePointt.postReboot;
                break;
            case upgradeAbortRspt:
                device.TakeImage();
                _resumePoint = resumePointt.Start;
                break;
        }
    }
}
