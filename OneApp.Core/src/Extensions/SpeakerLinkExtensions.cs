using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.SpeakerLink;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Extensions
{
    /// <summary>
    /// Helpers for linked speaker pairs: looking up secondaries, flipping role or channel, and
    /// resetting the cloud setup.
    /// </summary>
    public static class SpeakerLinkExtensions
    {
        /// <summary>
        /// Helper method to find a secondary speaker link by product from an enumerable collection.
        /// </summary>
        public static SpeakerLinkSecondary FindByProduct(this IEnumerable<SpeakerLinkSecondary> list, IProduct product)
        {
            // Only a null list gives null here. A null product throws, because its serial is read
            // before the lookup.
            if (list == null)
            {
                return null;
            }
            return list.FindBySerial(product.ProductInfo.Serial);
        }

        /// <summary>
        /// Helper method to find a secondary speaker link by serial number from an enumerable collection.
        /// </summary>
        public static SpeakerLinkSecondary FindBySerial(this IEnumerable<SpeakerLinkSecondary> list, string serial)
        {
            if (list == null)
            {
                return null;
            }
            // Serials are compared exactly. If several entries share a serial, the first one wins.
            return list.FirstOrDefault(s => s.SerialNumber == serial);
        }

        /// <summary>
        /// Helper method to get the opposite speaker link role.
        /// </summary>
        public static SpeakerLinkRole OtherRole(this SpeakerLinkRole role)
        {
            // Roles other than Primary and Secondary have no opposite, so they are returned
            // unchanged.
            return role switch
            {
                SpeakerLinkRole.Primary => SpeakerLinkRole.Secondary,
                SpeakerLinkRole.Secondary => SpeakerLinkRole.Primary,
                _ => role,
            };
        }

        /// <summary>
        /// Helper method to get the opposite speaker link channel.
        /// </summary>
        public static SpeakerLinkChannel OtherChannel(this SpeakerLinkChannel channel)
        {
            // Channels other than Left and Right have no opposite, so they are returned unchanged.
            return channel switch
            {
                SpeakerLinkChannel.Left => SpeakerLinkChannel.Right,
                SpeakerLinkChannel.Right => SpeakerLinkChannel.Left,
                _ => channel,
            };
        }

        /// <summary>
        /// The opposite channel of a channel that may be unknown; null stays null.
        /// </summary>
        public static SpeakerLinkChannel? OtherChannel(this SpeakerLinkChannel? channel)
        {
            return channel?.OtherChannel();
        }

        /// <summary>
        /// Resets a device to a standalone, unlinked setup. It changes and returns the given
        /// object, or a new one when null is passed.
        /// </summary>
        public static DeviceCloudConfiguration ClearDeviceCloudConfiguration(DeviceCloudConfiguration oldConfig)
        {
            if (oldConfig == null)
            {
                oldConfig = new DeviceCloudConfiguration();
            }

            // The role is reset first, and every pairing field is then cleared, so no stale link
            // data stays with the standalone role.
            oldConfig.Role = "Standalone";
            oldConfig.Channel = null;
            oldConfig.Primary = null;
            oldConfig.Secondaries = null;
            return oldConfig;
        }
    }
}
