/*
 * Maps the OTA status reported by the product to the update state enum, and checks whether the
 * product is ready for a download and holds a usable update identifier.
 * GetSoftwareUpdateStateFromProduct calls IsInOtaReadyState to split ReadyForDownload into
 * Requesting or Ready. IsInOtaReadyState in turn relies on HasVersionIdentifiers for the
 * identifier check.
 */
using System.Linq;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Play.Managers.DFU
{
    public static class FirmwareUpdateManagerHelper
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FirmwareUpdateManagerHelper));

        /// <summary>
        /// True only when the status is ReadyForDownload and the update identifier is non-null,
        /// non-empty and not all zero bytes. The identifier is logged only in the ready case.
        /// </summary>
        public static bool IsInOtaReadyState(IBlePortableAudioProduct portableAudioProduct)
        {
            var status = portableAudioProduct.FirmwareUpdateInfo.GetValue().Status;
            var isReadyState = status == OtaStatus.ReadyForDownload;
            var haveVersion = HasVersionIdentifiers(portableAudioProduct.FirmwareUpdateInfo.GetValue());
            if (isReadyState)
            {
                if (haveVersion)
                {
                    byte[] identifierArray = portableAudioProduct.FirmwareUpdateInfo.GetValue().UpdateIdentifier;
                    string identifierString = string.Empty;
                    foreach (var element in identifierArray)
                    {
                        identifierString += $"{element}-";
                    }

                    _logger.Info($"UpdateIdentifer: {identifierString}, length: {identifierArray.Length}");
                }
                else
                {
                    _logger.Info("Ota is ready but versionidentifier is null");
                }
            }
            return isReadyState && haveVersion;
        }

        public static PortableSoftwareUpdateStatesEnum GetSoftwareUpdateStateFromProduct(IBlePortableAudioProduct portableAudioProduct)
        {
            // A null update info gives a null status and falls through to Unknown.
            var state = portableAudioProduct.FirmwareUpdateInfo.GetValue()?.Status;
            if (state.HasValue)
            {
                switch (state.Value)
                {
                    case OtaStatus.Ready:
                        return PortableSoftwareUpdateStatesEnum.Ready;

                    case OtaStatus.ReadyForDownload:
                        // ReadyForDownload counts as Requesting only when a usable identifier is
                        // present; otherwise the product is treated as Ready.
                        return IsInOtaReadyState(portableAudioProduct) ? PortableSoftwareUpdateStatesEnum.Requesting : PortableSoftwareUpdateStatesEnum.Ready;

                    case OtaStatus.OtaDataOk:
                        return PortableSoftwareUpdateStatesEnum.Processing;

                    case OtaStatus.OtaImageValidated:
                        return PortableSoftwareUpdateStatesEnum.Transferring;

                    case OtaStatus.ImageTransferCompleteReboot:
                        return PortableSoftwareUpdateStatesEnum.Completed;

                    case OtaStatus.Paused:
                        return PortableSoftwareUpdateStatesEnum.Paused;

                    case OtaStatus.Error:
                        return PortableSoftwareUpdateStatesEnum.Fail;
                }
            }

            // Reached for a null update info or a status with no case above.
            return PortableSoftwareUpdateStatesEnum.Unknown;
        }

        /// <summary>
        /// Any status other than ReadyForDownload returns true, so the identifier is validated only
        /// in that status.
        /// </summary>
        private static bool HasVersionIdentifiers(OtaRead otaRead)
        {
            if (otaRead.Status == OtaStatus.ReadyForDownload)
            {
                var versionIdentifierEmptyCheck = otaRead.UpdateIdentifier;
                if (versionIdentifierEmptyCheck is null)
                {
                    return false;
                }

                if (!versionIdentifierEmptyCheck.Any())
                {
                    return false;
                }

                // An identifier made only of zero bytes counts as missing, in the same way as a
                // null or empty one.
                if (versionIdentifierEmptyCheck.All(x => x == 0))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
