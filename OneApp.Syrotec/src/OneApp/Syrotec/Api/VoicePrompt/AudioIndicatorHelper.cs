/*
 * Supplies the tables used to present audio indicator choices: which events appear, grouped under
 * headings; which ways each event can be signalled (voice, tone or none); and the display strings
 * for events and methods. There are two parallel sets, a base set and a Play set. The Play groups
 * add connection events and, from a set software version on, a mute reminder and a surroundings
 * group. The Play method lookup overrides a few events and hands every other event to the base
 * lookup. Each method builds new lists on every call, and the only shared state is one version
 * constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Strings;
using static OneApp.Core.Models.Product.VoicePrompt.AudioIndicatorEventsEnum;
using static OneApp.Core.Models.Product.VoicePrompt.AudioIndicatorMethodsEnum;


namespace OneApp.Syrotec.Api.VoicePrompt
{
    public static class AudioIndicatorHelper
    {
        /// <summary>
        /// Flattens the base groups from GetAudioIndicatorGroups, not the Play groups, so
        /// Connected, Disconnected, MuteReminder and the surroundings events never appear here.
        /// With the current groups the result is eight events: Battery, CallHangup, CallIncoming,
        /// CallReject, HeadsetOff, HeadsetOn, Mute, Unmute.
        /// </summary>
        public static List<AudioIndicatorEventsEnum> GetValidEvents()
        {
            // The headset's events: those its settings list (the enum also holds other products'
            // events, which the headset does not know). Sorted by name rather than numeric value.
            var eventValues = GetAudioIndicatorGroups().SelectMany(group => group).Distinct().OrderBy(x => x.ToString()).ToList();

            // None is never shown as a selectable event. List.Remove drops only the first match,
            // which is enough because Distinct has already left at most one. If None is absent,
            // the call changes nothing.
            eventValues.Remove(AudioIndicatorEventsEnum.None);

            return eventValues;
        }

        /// <summary>
        /// Base grouping of events under heading strings from FeatureResources: general, calls and
        /// mute. The result is a fresh list on each call, so callers may change it without
        /// affecting later calls. GetValidEvents depends on these groups to decide which events are
        /// valid.
        /// </summary>
        public static List<GroupList<AudioIndicatorEventsEnum>> GetAudioIndicatorGroups()
        {
            var audioIndicatorItems = new List<GroupList<AudioIndicatorEventsEnum>>();
            audioIndicatorItems.Add(new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralGeneral)
                    {
                        AudioIndicatorEventsEnum.Battery,
                        AudioIndicatorEventsEnum.HeadsetOn,
                        AudioIndicatorEventsEnum.HeadsetOff
                    });
            audioIndicatorItems.Add(new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralCalls)
                    {
                        AudioIndicatorEventsEnum.CallHangup,
                        AudioIndicatorEventsEnum.CallIncoming,
                        AudioIndicatorEventsEnum.CallReject
                    });
            audioIndicatorItems.Add(new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralMute)
                    {
                        AudioIndicatorEventsEnum.Mute,
                        AudioIndicatorEventsEnum.Unmute
                    });
				return audioIndicatorItems;
        }

        /// <summary>
        /// Software version threshold shared by both checks in GetPlayAudioIndicatorGroups.
        /// Changing it moves the mute reminder and the surroundings group together.
        /// </summary>
        private static readonly Version _versionForSoundDrop5 = new Version(5, 2, 1);
        /// <summary>
        /// With productInfo null, the result is the three base headings, with Connected and
        /// Disconnected added to the general group. There is no MuteReminder and no surroundings
        /// group. Groups are appended in display order: general, calls, mute, then surroundings
        /// when present.
        /// </summary>
        public static List<GroupList<AudioIndicatorEventsEnum>> GetPlayAudioIndicatorGroups(ProductInfo productInfo=null)
        {
            var audioIndicatorItems = new List<GroupList<AudioIndicatorEventsEnum>>();
            audioIndicatorItems.Add(new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralGeneral)
                    {
                        AudioIndicatorEventsEnum.Battery,
                        AudioIndicatorEventsEnum.HeadsetOn,
                        AudioIndicatorEventsEnum.HeadsetOff,
                        AudioIndicatorEventsEnum.Connected,
                        AudioIndicatorEventsEnum.Disconnected
                    });
            audioIndicatorItems.Add(new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralCalls)
                    {
                        AudioIndicatorEventsEnum.CallHangup,
                        AudioIndicatorEventsEnum.CallIncoming,
                        AudioIndicatorEventsEnum.CallReject
                    });

            var muteGroup = new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralMute)
                    {
                        AudioIndicatorEventsEnum.Mute,
                        AudioIndicatorEventsEnum.Unmute
                    };
            // Version comparison is numeric per component. For example, 5.2.0 falls below 5.2.1
            // and gets no reminder, while 5.10.0 and 6.0 meet the threshold. The reminder is added
            // before the group is appended, so it is listed last within the mute group.
            if (productInfo != null && productInfo.ProductSoftwareVersion() >= _versionForSoundDrop5)
            {
                muteGroup.Add(AudioIndicatorEventsEnum.MuteReminder);
            }
            audioIndicatorItems.Add(muteGroup);

            // Repeats the same version test so that the surroundings group is added only after the
            // mute group. That keeps it at the end of the list.
            if (productInfo != null && productInfo.ProductSoftwareVersion()>=_versionForSoundDrop5)
            {
                var anc = new GroupList<AudioIndicatorEventsEnum>(FeatureResources.GeneralSurroundings)
                        {
                            AudioIndicatorEventsEnum.NCOn,
                            AudioIndicatorEventsEnum.NCNeutral,
                            AudioIndicatorEventsEnum.TransparencyOn,
                            AudioIndicatorEventsEnum.OwnVoiceANC,
                        };
                audioIndicatorItems.Add(anc);
            }
           

            return audioIndicatorItems;
        }

        /// <summary>
        /// Maps an event to its display string. Events missing from the switch get an empty string
        /// rather than null, so callers can test for string.Empty to spot an unnamed event.
        /// </summary>
        public static string GetEventFriendlyName(AudioIndicatorEventsEnum indicatorEvent)
        {
            Unfinished.MAUITransition.TODO("Remove the comments if not needed anymore; chek below");
            string eventName;

            switch (indicatorEvent)
            {
                case CallHangup:
                    eventName = FeatureResources.AudioIndicator_CallEnded;
                    break;
                case CallReject:
                    eventName = FeatureResources.AudioIndicator_CallRejected;
                    break;
                case CallIncoming:
                    eventName = FeatureResources.AudioIndicator_CallIncoming;
                    break;
                case HeadsetOff:
                    eventName = FeatureResources.AudioIndicator_HeadsetOff;
                    break;
                case HeadsetOn:
                    eventName = FeatureResources.AudioIndicator_HeadsetOn;
                    break;
                case AudioIndicatorEventsEnum.Battery:
                    eventName = FeatureResources.AudioIndicator_BatteryLow;
                    break;
                case Unmute:
                    eventName = FeatureResources.AudioIndicator_Unmute;
                    break;
                case Mute:
                    eventName = FeatureResources.AudioIndicator_Mute;
                    break;
                case MuteReminder:
                    eventName = FeatureResources.AudioIndicator_MuteReminder;
                    break;
                case MaxVolume:
                    eventName = FeatureResources.GeneralMaxVolume;
                    break;
                case MinVolume:
                    eventName = FeatureResources.GeneralMinVolume;
                    break;
                case Connected:
                    eventName = FeatureResources.GeneralConnected;
                    break;
                case Disconnected:
                    eventName = FeatureResources.GeneralDisconnected;
                    break;
                case MeetingJoin:
                    eventName = FeatureResources.AudioIndicator_JoinMeeting;
                    break;
                case MultipleMeetingAlert:
                    eventName = FeatureResources.AudioIndicator_MultipleMeetingWarning;
                    break;
                // NCOn and NCOn2 share one label, as do TransparencyOn and TransparencyOn2. Two
                // different events can therefore display identically.
                case NCOn:
                    eventName = FeatureResources.ProductControlNoiseCancellation;
                    break;
                case NCOff:
                    eventName = FeatureResources.AudioIndicator_NCOff;
                    break;
                case NCOn2:
                    eventName = FeatureResources.ProductControlNoiseCancellation;
                    break;
                case NCNeutral:
                    eventName = FeatureResources.GeneralNeutralANC;
                    break;
                case TransparencyOn:
                    eventName = FeatureResources.GeneralTransparencyANC;
                    break;
                case TransparencyOff:
                    eventName = FeatureResources.AudioIndicator_TransparencyOff;
                    break;
                case TransparencyOn2:
                    eventName = FeatureResources.GeneralTransparencyANC;
                    break;
                case OwnVoiceOn:
                    eventName = FeatureResources.AudioIndicator_OwnVoiceOn;
                    break;
                case OwnVoiceOff:
                    eventName = FeatureResources.AudioIndicator_OwnVoiceOff;
                    break;
                case OwnVoiceANC:
                    eventName = FeatureResources.GeneralOwnVoiceANC;
                    break;


                // Catches None and any other event not listed above.
                default:
                    eventName = string.Empty;
                    break;
            }

            return eventName;
        }

        /// <summary>
        /// None maps to the "no indicator" label rather than to an empty string. Only values
        /// outside Voice, Tone and None yield string.Empty.
        /// </summary>
        public static string GetMethodFriendlyName(AudioIndicatorMethodsEnum method)
        {
            string methodName;

            switch (method)
            {
                case Voice:
                    methodName = FeatureResources.GeneralVoice;
                    break;
                case Tone:
                    methodName = FeatureResources.GeneralTone;
                    break;
                case AudioIndicatorMethodsEnum.None:
                    methodName = FeatureResources.GeneralNoIndicator;
                    break;
                default:
                    methodName = string.Empty;
                    break;
            }

            return methodName;
        }

        /// <summary>
        /// Base list of allowed methods per event, always in the order Voice, Tone, None for
        /// whichever are present. An event offered without None cannot be switched off. HeadsetOn,
        /// HeadsetOff, CallIncoming, Mute and Unmute, for instance, get only Voice and Tone.
        /// </summary>
        public static List<AudioIndicatorMethodsEnum> GetSupportedAudioIndicatorMethods(AudioIndicatorEventsEnum indicatorEvent)
        {
            var supportedMethods = new List<AudioIndicatorMethodsEnum>();

            switch (indicatorEvent)
            {
                case AudioIndicatorEventsEnum.Battery:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(Tone);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;

                case HeadsetOn:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;

                case HeadsetOff:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;

                // CallHangup offers no Voice here, only Tone or None. The Play lookup overrides
                // this case.
                case CallHangup:
                        supportedMethods.Add(Tone);
                        supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;

                case CallReject:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;

                case CallIncoming:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                        break;

                case Mute:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;

                case Unmute:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;
                // Unlisted events allow all three methods. For example, NCOn or MuteReminder
                // yields Voice, Tone, None.
                default:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(Tone);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;
            }

            return supportedMethods;
        }

        /// <summary>
        /// Play variant of the method lookup. It defines only the events whose options differ for
        /// Play and delegates the rest to GetSupportedAudioIndicatorMethods.
        /// </summary>
        public static List<AudioIndicatorMethodsEnum> GetPlaySupportedAudioIndicatorMethods(AudioIndicatorEventsEnum indicatorEvent)
        {
            var supportedMethods = new List<AudioIndicatorMethodsEnum>();

            switch (indicatorEvent)
            {

                case CallReject:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;
                // Unlike the base lookup, which gives only Tone and None, Play allows all three
                // methods for CallHangup.
                case CallHangup:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(Tone);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;
                // Connected and Disconnected would fall to the base default and get None as well.
                // Listing them here limits them to Voice and Tone, so they cannot be turned off.
                case Connected:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;

                case Disconnected:
                        supportedMethods.Add(Voice);
                        supportedMethods.Add(Tone);
                    break;

                case MeetingJoin:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;
                case MultipleMeetingAlert:
                    supportedMethods.Add(Voice);
                    supportedMethods.Add(AudioIndicatorMethodsEnum.None);
                    break;
                // Replaces the empty list created above with the base lookup's result. For
                // example, Mute yields Voice, Tone, and CallIncoming yields Voice, Tone.
                default:
                    supportedMethods = GetSupportedAudioIndicatorMethods(indicatorEvent);
                    break;
            }

            return supportedMethods;
        }
    }
}
