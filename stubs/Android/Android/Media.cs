// Stand-in for Android.Media of the Android host (Mono.Android): the host's codecs and audio effects are the
// lists it is given (empty unless set).
using System.Collections.Generic;

namespace Android.Media
{
    public enum MediaCodecListKind
    {
        RegularCodecs = 0,
        AllCodecs = 1,
    }

    public class MediaCodecInfo : Java.Lang.Object
    {
        public MediaCodecInfo(string name, bool isEncoder, params string[] supportedTypes)
        {
            Name = name;
            IsEncoder = isEncoder;
            SupportedTypes = supportedTypes;
        }

        public string Name { get; }
        public bool IsEncoder { get; }
        public string[] SupportedTypes { get; }

        public string[] GetSupportedTypes() => SupportedTypes;
    }

    public class MediaCodecList : Java.Lang.Object
    {
        public static List<MediaCodecInfo> HostCodecs { get; } = new();

        public MediaCodecList(MediaCodecListKind kind)
        {
            Kind = kind;
        }

        public MediaCodecListKind Kind { get; }

        public MediaCodecInfo[] GetCodecInfos() => HostCodecs.ToArray();
    }
}

namespace Android.Media.Audiofx
{
    public class AudioEffect : Java.Lang.Object
    {
        public static List<Descriptor> HostEffects { get; } = new();

        public static Descriptor[] QueryEffects() => HostEffects.ToArray();

        public class Descriptor : Java.Lang.Object
        {
            public string Name { get; set; }
            public string Implementor { get; set; }
        }
    }
}
