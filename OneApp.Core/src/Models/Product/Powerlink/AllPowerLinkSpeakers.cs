using System.Collections;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Powerlink;

/// <summary>
/// The catalogue of wired loudspeaker models, one property each; enumerating it yields every model
/// that is set, in declaration order.
/// </summary>
public class AllPowerLinkSpeakers : IEnumerable<PowerLinkSpeakerType>
{
    public PowerLinkSpeakerType Zaldelio90 { get; set; }
    public PowerLinkSpeakerType Zaldelio50 { get; set; }
    public PowerLinkSpeakerType Zaldelio28 { get; set; }
    public PowerLinkSpeakerType Zaldelio8 { get; set; }
    public PowerLinkSpeakerType JalnoroShape { get; set; }
    public PowerLinkSpeakerType Zaldelio1 { get; set; }
    public PowerLinkSpeakerType Zaldelio10 { get; set; }
    public PowerLinkSpeakerType Zaldelio11 { get; set; }
    public PowerLinkSpeakerType Zaldelio12_1 { get; set; }
    public PowerLinkSpeakerType Zaldelio12_2 { get; set; }
    public PowerLinkSpeakerType Zaldelio12_3 { get; set; }
    public PowerLinkSpeakerType Zaldelio142_1 { get; set; }
    public PowerLinkSpeakerType Zaldelio144_1 { get; set; }
    public PowerLinkSpeakerType Zaldelio145_1 { get; set; }
    public PowerLinkSpeakerType Zaldelio17 { get; set; }
    public PowerLinkSpeakerType Zaldelio20 { get; set; }
    public PowerLinkSpeakerType Zaldelio4 { get; set; }
    public PowerLinkSpeakerType Zaldelio15 { get; set; }
    public PowerLinkSpeakerType Zaldelio16 { get; set; }
    public PowerLinkSpeakerType Zaldelio18 { get; set; }
    public PowerLinkSpeakerType Zaldelio19 { get; set; }
    public PowerLinkSpeakerType Zaldelio2 { get; set; }
    public PowerLinkSpeakerType Zaldelio3 { get; set; }
    public PowerLinkSpeakerType Zaldelio4000 { get; set; }
    public PowerLinkSpeakerType Zaldelio5 { get; set; }
    public PowerLinkSpeakerType Zaldelio6000 { get; set; }
    public PowerLinkSpeakerType Zaldelio6002 { get; set; }
    public PowerLinkSpeakerType Zaldelio7_1 { get; set; }
    public PowerLinkSpeakerType Zaldelio7_2 { get; set; }
    public PowerLinkSpeakerType Zaldelio7_4 { get; set; }
    public PowerLinkSpeakerType Zaldelio7_6 { get; set; }
    public PowerLinkSpeakerType Zaldelio8000 { get; set; }
    public PowerLinkSpeakerType Zaldelio8002 { get; set; }
    public PowerLinkSpeakerType Zaldelio9 { get; set; }
    public PowerLinkSpeakerType ZaldelioPenta { get; set; }
    public PowerLinkSpeakerType Beovox1 { get; set; }
    public PowerLinkSpeakerType Beovox2 { get; set; }

    public IEnumerator<PowerLinkSpeakerType> GetEnumerator()
    {
        PowerLinkSpeakerType[] all =
        [
            Zaldelio90,
            Zaldelio50,
            Zaldelio28,
            Zaldelio8,
            JalnoroShape,
            Zaldelio1,
            Zaldelio10,
            Zaldelio11,
            Zaldelio12_1,
            Zaldelio12_2,
            Zaldelio12_3,
            Zaldelio142_1,
            Zaldelio144_1,
            Zaldelio145_1,
            Zaldelio17,
            Zaldelio20,
            Zaldelio4,
            Zaldelio15,
            Zaldelio16,
            Zaldelio18,
            Zaldelio19,
            Zaldelio2,
            Zaldelio3,
            Zaldelio4000,
            Zaldelio5,
            Zaldelio6000,
            Zaldelio6002,
            Zaldelio7_1,
            Zaldelio7_2,
            Zaldelio7_4,
            Zaldelio7_6,
            Zaldelio8000,
            Zaldelio8002,
            Zaldelio9,
            ZaldelioPenta,
            Beovox1,
            Beovox2,
        ];

        foreach (PowerLinkSpeakerType speakerType in all)
        {
            if (speakerType != null)
            {
                yield return speakerType;
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
