/*
 * Converts speaker-link values between the Mozart enums and models and the app's shared
 * speaker-link types, in both directions. It also flips stereo channels and localizes a channel
 * name. Most conversions are switch mappings that fall back to Unknown, None or All for unlisted
 * input. The stereo primary and secondary channel conversions and ToLocalizedText instead throw
 * ArgumentOutOfRangeException for anything but Left or Right. Mozart's All channel is read as the
 * shared Center value, and shared Center is written back as Mozart All, while shared All is what
 * reading produces for input that matched no case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Strings;

namespace OneApp.Mozart.Extensions
{
    internal static class MozartSpeakerLinkExtensions
    {
        /// <summary>
        /// Flips Left to Right and Right to Left. Any other value is returned unchanged.
        /// </summary>
        public static MozartSpeakerLinkPrimaryChannel OtherChannel(this MozartSpeakerLinkPrimaryChannel channel)
        {
            switch (channel)
            {
                default:
                    return channel;

                case MozartSpeakerLinkPrimaryChannel.Left:
                    return MozartSpeakerLinkPrimaryChannel.Right;

                case MozartSpeakerLinkPrimaryChannel.Right:
                    return MozartSpeakerLinkPrimaryChannel.Left;
            }
        }

        /// <summary>
        /// The same flip for the stereo secondary channel enum, again passing other values through
        /// unchanged.
        /// </summary>
        public static MozartSpeakerLinkStereoSecondaryChannel OtherChannel(this MozartSpeakerLinkStereoSecondaryChannel channel)
        {
            switch (channel)
            {
                default:
                    return channel;

                case MozartSpeakerLinkStereoSecondaryChannel.Left:
                    return MozartSpeakerLinkStereoSecondaryChannel.Right;

                case MozartSpeakerLinkStereoSecondaryChannel.Right:
                    return MozartSpeakerLinkStereoSecondaryChannel.Left;
            }
        }

        /// <summary>
        /// Mutates both objects in place, so a Left/Right pair becomes Right/Left. Each side is
        /// flipped on its own, so a pair that already shared a channel still shares one after the
        /// swap.
        /// </summary>
        public static void SwapChannels(this MozartSpeakerLinkPrimary primary, MozartSpeakerLinkStereoSecondary secondary)
        {
            primary.Channel = primary.Channel.OtherChannel();
            secondary.Channel = secondary.Channel.OtherChannel();
        }

        /// <summary>
        /// The projection is lazy, so every enumeration of the result re-reads the source and
        /// builds new SpeakerLinkSecondary objects. A member with no BaseUrl gets an empty string
        /// rather than null.
        /// </summary>
        public static IEnumerable<SpeakerLinkSecondary> ToSpeakerLinkSecondaries(this IEnumerable<MozartSpeakerLinkMemberStatus> speakers)
        {
            return speakers.Select(s => new SpeakerLinkSecondary(s.SerialNumber, s.BaseUrl?.ToString() ?? string.Empty, s.Health.ToSpeakerLinkHealth()));
        }

        /// <summary>
        /// The four listed health values map one to one. Any value outside them becomes Unknown
        /// rather than throwing.
        /// </summary>
        public static SpeakerLinkHealth ToSpeakerLinkHealth(this MozartSpeakerLinkMemberStatusHealth health)
        {
            switch (health)
            {
                case MozartSpeakerLinkMemberStatusHealth.Good:
                    return SpeakerLinkHealth.Good;
                case MozartSpeakerLinkMemberStatusHealth.Unknown:
                    return SpeakerLinkHealth.Unknown;
                case MozartSpeakerLinkMemberStatusHealth.Warning:
                    return SpeakerLinkHealth.Warning;
                case MozartSpeakerLinkMemberStatusHealth.Bad:
                    return SpeakerLinkHealth.Bad;
                default:
                    return SpeakerLinkHealth.Unknown;
            }
        }
        
        /// <summary>
        /// Status types have no Secondary case, unlike the association-type overload below.
        /// Anything outside the three listed values becomes Unknown.
        /// </summary>
        public static SpeakerLinkType ToSpeakerLinkType(this MozartSpeakerLinkStatusType type)
        {
            switch (type)
            {
                case MozartSpeakerLinkStatusType.Standalone:
                    return SpeakerLinkType.Standalone;
                case MozartSpeakerLinkStatusType.Stereo:
                    return SpeakerLinkType.Stereo;
                case MozartSpeakerLinkStatusType.Surround:
                    return SpeakerLinkType.Surround;
                default:
                    return SpeakerLinkType.Unknown;
            }
        }

        /// <summary>
        /// The association type also carries Secondary, which maps to the shared Secondary type.
        /// Unlisted values become Unknown.
        /// </summary>
        public static SpeakerLinkType ToSpeakerLinkType(this MozartSpeakerLinkAssociationType type)
        {
            switch (type)
            {
                case MozartSpeakerLinkAssociationType.Standalone:
                    return SpeakerLinkType.Standalone;
                case MozartSpeakerLinkAssociationType.Stereo:
                    return SpeakerLinkType.Stereo;
                case MozartSpeakerLinkAssociationType.Surround:
                    return SpeakerLinkType.Surround;
                case MozartSpeakerLinkAssociationType.Secondary:
                    return SpeakerLinkType.Secondary;
                default:
                    return SpeakerLinkType.Unknown;
            }
        }
        
        /// <summary>
        /// Anything that is neither Primary nor Secondary maps to None rather than throwing.
        /// </summary>
        public static SpeakerLinkRole ToSpeakerLinkRole(this MozartSpeakerLinkRoleRole role)
        {
            switch (role)
            {
                case MozartSpeakerLinkRoleRole.Primary:
                    return SpeakerLinkRole.Primary;
                case MozartSpeakerLinkRoleRole.Secondary:
                    return SpeakerLinkRole.Secondary;
                default:
                    return SpeakerLinkRole.None;
            }
        }

        /// <summary>
        /// The same role mapping as the previous method, applied to the configuration role enum.
        /// </summary>
        public static SpeakerLinkRole ToSpeakerLinkRole(this MozartConfigurationRole role)
        {
            switch (role)
            {
                case MozartConfigurationRole.Primary:
                    return SpeakerLinkRole.Primary;
                case MozartConfigurationRole.Secondary:
                    return SpeakerLinkRole.Secondary;
                default:
                    return SpeakerLinkRole.None;
            }
        }

        /// <summary>
        /// Center, All and any unlisted value are all sent as Mozart All. Left, Right and Any keep
        /// their names.
        /// </summary>
        public static MozartNewSpeakerLinkRoleChannel ToNewSpeakerLinkRoleChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartNewSpeakerLinkRoleChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartNewSpeakerLinkRoleChannel.Right;
                case SpeakerLinkChannel.Center:
                    return MozartNewSpeakerLinkRoleChannel.All;
                case SpeakerLinkChannel.Any:
                    return MozartNewSpeakerLinkRoleChannel.Any;
                case SpeakerLinkChannel.All:
                    return MozartNewSpeakerLinkRoleChannel.All;
                default:
                    return MozartNewSpeakerLinkRoleChannel.All;
            }
        }

        /// <summary>
        /// Reading Mozart All yields shared Center, not shared All; shared All comes only from a
        /// value outside the four listed. For example, All reads as Center, and writing Center back
        /// through ToMozartSpeakerLinkRoleChannel gives All again, so that value round-trips.
        /// </summary>
        public static SpeakerLinkChannel ToSpeakerLinkChannel(this MozartSpeakerLinkRoleChannel channel)
        {
            switch (channel)
            {
                case MozartSpeakerLinkRoleChannel.All:
                    return SpeakerLinkChannel.Center;
                case MozartSpeakerLinkRoleChannel.Any:
                    return SpeakerLinkChannel.Any;
                case MozartSpeakerLinkRoleChannel.Left:
                    return SpeakerLinkChannel.Left;
                case MozartSpeakerLinkRoleChannel.Right:
                    return SpeakerLinkChannel.Right;
                default:
                    return SpeakerLinkChannel.All;
            }
        }

        /// <summary>
        /// The same reading rule for the channel-channel enum: All becomes Center, and unlisted
        /// values become shared All.
        /// </summary>
        public static SpeakerLinkChannel ToSpeakerLinkChannel(this MozartSpeakerLinkChannelChannel channel)
        {
            switch (channel)
            {
                case MozartSpeakerLinkChannelChannel.All:
                    return SpeakerLinkChannel.Center;
                case MozartSpeakerLinkChannelChannel.Any:
                    return SpeakerLinkChannel.Any;
                case MozartSpeakerLinkChannelChannel.Left:
                    return SpeakerLinkChannel.Left;
                case MozartSpeakerLinkChannelChannel.Right:
                    return SpeakerLinkChannel.Right;
                default:
                    return SpeakerLinkChannel.All;
            }
        }

        /// <summary>
        /// Only Left, Right and Any have explicit cases. Center, All and unlisted values all become
        /// Mozart All, which reverses the All-to-Center reading above.
        /// </summary>
        public static MozartSpeakerLinkRoleChannel ToMozartSpeakerLinkRoleChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartSpeakerLinkRoleChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartSpeakerLinkRoleChannel.Right;
                case SpeakerLinkChannel.Any:
                    return MozartSpeakerLinkRoleChannel.Any;
                default:
                    return MozartSpeakerLinkRoleChannel.All;
            }
        }
        
        /// <summary>
        /// Gives the same result as ToNewSpeakerLinkRoleChannel for every input. The only
        /// difference is that Center reaches All through the default case rather than an explicit
        /// one.
        /// </summary>
        public static MozartNewSpeakerLinkRoleChannel ToNewMozartSpeakerLinkRoleChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartNewSpeakerLinkRoleChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartNewSpeakerLinkRoleChannel.Right;
                case SpeakerLinkChannel.Any:
                    return MozartNewSpeakerLinkRoleChannel.Any;
                default:
                    return MozartNewSpeakerLinkRoleChannel.All;
            }
        }

        /// <summary>
        /// The writing rule for the channel-channel enum, matching ToMozartSpeakerLinkRoleChannel:
        /// everything except Left, Right and Any becomes All.
        /// </summary>
        public static MozartSpeakerLinkChannelChannel ToMozartSpeakerLinkChannelChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartSpeakerLinkChannelChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartSpeakerLinkChannelChannel.Right;
                case SpeakerLinkChannel.Any:
                    return MozartSpeakerLinkChannelChannel.Any;
                default:
                    return MozartSpeakerLinkChannelChannel.All;
            }
        }
        
        /// <summary>
        /// Anything other than Primary or Secondary, including None, becomes None.
        /// </summary>
        public static MozartNewSpeakerLinkRoleRole ToMozartNewSpeakerLinkRole(this SpeakerLinkRole role)
        {
            switch (role)
            {
                case SpeakerLinkRole.Primary:
                    return MozartNewSpeakerLinkRoleRole.Primary;
                case SpeakerLinkRole.Secondary:
                    return MozartNewSpeakerLinkRoleRole.Secondary;
                default:
                    return MozartNewSpeakerLinkRoleRole.None;
            }
        }

        /// <summary>
        /// The same mapping for the desired role, which has its own enum in the new-role model.
        /// </summary>
        public static MozartNewSpeakerLinkRoleDesired ToMozartNewDesiredSpeakerLinkRole(this SpeakerLinkRole role)
        {
            switch (role)
            {
                case SpeakerLinkRole.Primary:
                    return MozartNewSpeakerLinkRoleDesired.Primary;
                case SpeakerLinkRole.Secondary:
                    return MozartNewSpeakerLinkRoleDesired.Secondary;
                default:
                    return MozartNewSpeakerLinkRoleDesired.None;
            }
        }

        /// <summary>
        /// The configuration channel has no Any case, so this overload never returns Any. All reads
        /// as Center, and unlisted values read as shared All.
        /// </summary>
        public static SpeakerLinkChannel ToSpeakerLinkChannel(this MozartConfigurationChannel channel)
        {
            switch (channel)
            {
                case MozartConfigurationChannel.All:
                    return SpeakerLinkChannel.Center;
                case MozartConfigurationChannel.Left:
                    return SpeakerLinkChannel.Left;
                case MozartConfigurationChannel.Right:
                    return SpeakerLinkChannel.Right;
                default:
                    return SpeakerLinkChannel.All;
            }
        }

        /// <summary>
        /// A stereo primary channel may only be Left or Right. Any other value throws
        /// ArgumentOutOfRangeException instead of falling back.
        /// </summary>
        public static SpeakerLinkChannel ToSpeakerLinkChannel(this MozartSpeakerLinkPrimaryChannel channel)
        {
            switch (channel)
            {
                case MozartSpeakerLinkPrimaryChannel.Left:
                    return SpeakerLinkChannel.Left;
                case MozartSpeakerLinkPrimaryChannel.Right:
                    return SpeakerLinkChannel.Right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }

        /// <summary>
        /// The same strict Left-or-Right rule for the stereo secondary channel.
        /// </summary>
        public static SpeakerLinkChannel ToSpeakerLinkChannel(this MozartSpeakerLinkStereoSecondaryChannel channel)
        {
            switch (channel)
            {
                case MozartSpeakerLinkStereoSecondaryChannel.Left:
                    return SpeakerLinkChannel.Left;
                case MozartSpeakerLinkStereoSecondaryChannel.Right:
                    return SpeakerLinkChannel.Right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }

        /// <summary>
        /// The writing side of the strict stereo rule. Center, Any, All or any unlisted shared
        /// channel throws, so callers must settle on Left or Right before calling.
        /// </summary>
        public static MozartSpeakerLinkPrimaryChannel ToMozartSpeakerLinkPrimaryChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartSpeakerLinkPrimaryChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartSpeakerLinkPrimaryChannel.Right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }

        /// <summary>
        /// Mirrors the method above for the stereo secondary, with the same throw for any channel
        /// other than Left or Right.
        /// </summary>
        public static MozartSpeakerLinkStereoSecondaryChannel ToMozartSpeakerLinkStereoSecondaryChannel(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return MozartSpeakerLinkStereoSecondaryChannel.Left;
                case SpeakerLinkChannel.Right:
                    return MozartSpeakerLinkStereoSecondaryChannel.Right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }
        
        /// <summary>
        /// Returns a localized text for SpeakerLinkChannel enum.
        /// Throws exception when channel is center or any.
        /// </summary>
        /// <param name="channel">An instance of SpeakerLinkChannel.</param>
        /// <returns>A string for appropriate channel name.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when speaker channel is outside of expected.</exception>
        public static string ToLocalizedText(this SpeakerLinkChannel channel)
        {
            switch (channel)
            {
                case SpeakerLinkChannel.Left:
                    return FeatureResources.GenericLeft;
                case SpeakerLinkChannel.Right:
                    return FeatureResources.GenericRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }

        /// <summary>
        /// Builds the Mozart request model field by field. SerialNumber and Primary are assigned as
        /// they are, while Channel, Desired and Role go through the converters above. As a result,
        /// a Center channel is sent as All and an unlisted role is sent as None.
        /// </summary>
        public static MozartNewSpeakerLinkRole Convert(this SpeakerLinkNewRole role)
        {
            return new MozartNewSpeakerLinkRole
            {
                SerialNumber = role.SerialNumber, Primary = role.Primary,
                Channel = role.Channel.ToNewMozartSpeakerLinkRoleChannel(), Desired = role.Desired.ToMozartNewDesiredSpeakerLinkRole(), Role = role.Role.ToMozartNewSpeakerLinkRole()
            };
        }

        public static OneApp.Core.Models.Product.Sound.AudioQualityEnum Convert(this MozartSpeakerLinkFormat format)
        {
            // Matches the text form of the format against AudioQualityEnum member names, ignoring
            // letter case. The TryParse result is discarded, so when no name matches, type keeps
            // the default AudioQualityEnum value and that default is returned instead of an error.
            Enum.TryParse(format.Format.ToString(), ignoreCase: true, out OneApp.Core.Models.Product.Sound.AudioQualityEnum type);
            return type;
        }
    }
}
