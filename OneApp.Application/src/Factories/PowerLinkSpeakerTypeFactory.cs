/*
 * Holds a single static catalog of PowerLink speaker types, built once by the static constructor
 * with empty type-number lists. AddCloudInformation later merges type numbers from a
 * cloud-supplied list into the matching catalog entries by CloudId, under a lock. Cloud entries
 * whose CloudId has no local match are ignored, and no entries are added or removed. Because the
 * static constructor runs before any member is used, AllPowerLinkSpeakers is already populated
 * when AddCloudInformation first reads it.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Logging;
using Lock = System.Threading.Lock;

namespace OneApp.Application.Factories;

public static class PowerLinkSpeakerTypeFactory
{
    /// <summary>
    /// Serializes AddCloudInformation calls, so two merges never interleave their reads and writes
    /// of TypeNumbers.
    /// </summary>
    private static readonly Lock _cloudInformationLock = new();
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PowerLinkSpeakerTypeFactory));
    /// <summary>
    /// Lookup from MozartTypeName strings to speaker types; with the default Dictionary comparer,
    /// keys are matched case-sensitively.
    /// </summary>
    private static readonly IDictionary<string, PowerLinkSpeakerType> _mozartTypeNameToPowerLinkSpeakerType = new Dictionary<string, PowerLinkSpeakerType>();
    /// <summary>
    /// Only this class can assign the catalog; outside code reads it and may change its entries'
    /// properties.
    /// </summary>
    public static AllPowerLinkSpeakers AllPowerLinkSpeakers { get; private set; }

    static PowerLinkSpeakerTypeFactory()
    {
        // The runtime runs this once per application domain, before the first access to any static
        // member, so the catalog exists before any caller can reach it.
        CreateAllPowerLinkSpeakerTypes();
    }

    /// <summary>
    /// Copies TypeNumbers from cloud entries onto local entries with the same CloudId; every other
    /// local field stays as built in CreateAllPowerLinkSpeakerTypes.
    /// </summary>
    public static void AddCloudInformation(IEnumerable<PowerLinkSpeakerType> allPowerLinkSpeakerTypes)
    {
        // A null argument is treated as "no cloud data" and leaves the catalog unchanged; an empty
        // sequence has the same effect through the loop below.
        if (allPowerLinkSpeakerTypes == null)
        {
            return;
        }

        using var lockScope = _cloudInformationLock.EnterScope();

        // Enumerates the catalog into a list so it can be indexed by CloudId; if the property were
        // null, the null-conditional leaves list null and the merge is skipped.
        var list = AllPowerLinkSpeakers?.ToList();

        if (list is not null)
        {
            // ToDictionary throws if two catalog entries share a CloudId, so each local entry must
            // have a distinct CloudId for the merge to run.
            var dictionary = list.ToDictionary(x => x.CloudId, x => x);

            // If the cloud list holds the same CloudId twice, both assignments run in order and
            // the later entry's TypeNumbers win.
            foreach (var cloudPowerLinkSpeakerType in allPowerLinkSpeakerTypes)
            {
                // Example: a cloud entry whose CloudId equals CloudIds.Beovox1 replaces the
                // Beovox1 entry's empty TypeNumbers with the cloud list; a cloud entry with an
                // unknown CloudId fails TryGetValue and is skipped.
                if (dictionary.TryGetValue(cloudPowerLinkSpeakerType.CloudId, out var localPowerlinkSpeakerType))
                {
                    // Update mapping to type numbers that the speaker supports
                    localPowerlinkSpeakerType.TypeNumbers = cloudPowerLinkSpeakerType.TypeNumbers;
                }
            }
        }
    }

    /// <summary>
    /// Builds the fixed catalog of speaker types, each starting with an empty TypeNumbers list that
    /// only AddCloudInformation fills.
    /// </summary>
    private static void CreateAllPowerLinkSpeakerTypes()
    {
        // The null-coalescing assignment only builds the catalog when it is still null, so a
        // second call keeps the existing instance and any merged TypeNumbers. In every entry Name
        // and MozartTypeName hold the same text, while AssetPackageName is a separate value that
        // in most entries is the lowercase, underscored form of the name but in some differs from
        // it. Each entry's CloudId is the key AddCloudInformation matches on, so a new entry needs
        // a CloudId distinct from all the others.
        AllPowerLinkSpeakers ??= new AllPowerLinkSpeakers()
        {
            Zaldelio90 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio90,
                AssetPackageName = "zaldelio_90",
                Name = "Zaldelio 90",
                MozartTypeName = "Zaldelio 90",
                TypeNumbers = []
            },
            Zaldelio50 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio50,
                AssetPackageName = "zaldelio_s50",
                Name = "Zaldelio 50",
                MozartTypeName = "Zaldelio 50",
                TypeNumbers = []
            },
            Zaldelio28 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.S58,
                AssetPackageName = "s58",
                Name = "Zaldelio 28",
                MozartTypeName = "Zaldelio 28",
                TypeNumbers = []
            },
            Zaldelio8 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio8,
                AssetPackageName = "seoul",
                Name = "Zaldelio 8",
                MozartTypeName = "Zaldelio 8",
                TypeNumbers = []
            },
            JalnoroShape = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.JalnoRoShape,
                AssetPackageName = "jalnoro_shape",
                Name = "Jalnoro Shape",
                MozartTypeName = "Jalnoro Shape",
                TypeNumbers = []
            },
            Zaldelio1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio1,
                AssetPackageName = "zaldelio_1",
                Name = "Zaldelio 1",
                MozartTypeName = "Zaldelio 1",
                TypeNumbers = []
            },
            Zaldelio10 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio10,
                AssetPackageName = "zaldelio_10",
                Name = "Zaldelio 10",
                MozartTypeName = "Zaldelio 10",
                TypeNumbers = []
            },
            Zaldelio11 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio11,
                AssetPackageName = "zaldelio_11",
                Name = "Zaldelio 11",
                MozartTypeName = "Zaldelio 11",
                TypeNumbers = []
            },
            Zaldelio12_1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio12_1,
                AssetPackageName = "zaldelio_12_1",
                Name = "Zaldelio 12-1",
                MozartTypeName = "Zaldelio 12-1",
                TypeNumbers = []
            },
            Zaldelio12_2 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio12_2,
                AssetPackageName = "zaldelio_12_2",
                Name = "Zaldelio 12-2",
                MozartTypeName = "Zaldelio 12-2",
                TypeNumbers = []
            },
            Zaldelio12_3 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio12_3,
                AssetPackageName = "zaldelio_12_3",
                Name = "Zaldelio 12-3",
                MozartTypeName = "Zaldelio 12-3",
                TypeNumbers = []
            },
            Zaldelio142_1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio142_1,
                AssetPackageName = "zaldelio_14_2_1",
                Name = "Zaldelio 14 2.1",
                MozartTypeName = "Zaldelio 14 2.1",
                TypeNumbers = []
            },
            Zaldelio144_1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio144_1,
                AssetPackageName = "zaldelio_14_4_1",
                Name = "Zaldelio 14 4.1",
                MozartTypeName = "Zaldelio 14 4.1",
                TypeNumbers = []
            },
            Zaldelio145_1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio145_1,
                AssetPackageName = "zaldelio_14_5_1",
                Name = "Zaldelio 14 5.1",
                MozartTypeName = "Zaldelio 14 5.1",
                TypeNumbers = []
            },
            Zaldelio17 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio17,
                AssetPackageName = "zaldelio_17",
                Name = "Zaldelio 17",
                MozartTypeName = "Zaldelio 17",
                TypeNumbers = []
            },
            Zaldelio20 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio20,
                AssetPackageName = "zaldelio_20",
                Name = "Zaldelio 20",
                MozartTypeName = "Zaldelio 20",
                TypeNumbers = []
            },
            Zaldelio4 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio4,
                AssetPackageName = "zaldelio_4",
                Name = "Zaldelio 4",
                MozartTypeName = "Zaldelio 4",
                TypeNumbers = []
            },
            Zaldelio15 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio15,
                AssetPackageName = "zaldelio_15",
                Name = "Zaldelio 15",
                MozartTypeName = "Zaldelio 15",
                TypeNumbers = []
            },
            Zaldelio16 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio16,
                AssetPackageName = "zaldelio_16",
                Name = "Zaldelio 16",
                MozartTypeName = "Zaldelio 16",
                TypeNumbers = []
            },
            Zaldelio18 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio18,
                AssetPackageName = "zaldelio_18",
                Name = "Zaldelio 18",
                MozartTypeName = "Zaldelio 18",
                TypeNumbers = []
            },
            Zaldelio19 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio19,
                AssetPackageName = "zaldelio_19",
                Name = "Zaldelio 19",
                MozartTypeName = "Zaldelio 19",
                TypeNumbers = []
            },
            Zaldelio2 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio2,
                AssetPackageName = "zaldelio_2",
                Name = "Zaldelio 2",
                MozartTypeName = "Zaldelio 2",
                TypeNumbers = []
            },
            Zaldelio3 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio3,
                AssetPackageName = "zaldelio_3",
                Name = "Zaldelio 3",
                MozartTypeName = "Zaldelio 3",
                TypeNumbers = []
            },
            Zaldelio4000 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio4000,
                AssetPackageName = "zaldelio_4000",
                Name = "Zaldelio 4000",
                MozartTypeName = "Zaldelio 4000",
                TypeNumbers = []
            },
            Zaldelio5 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio5,
                AssetPackageName = "zaldelio_5",
                Name = "Zaldelio 5",
                MozartTypeName = "Zaldelio 5",
                TypeNumbers = []
            },
            Zaldelio6000 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio6000,
                AssetPackageName = "zaldelio_6000",
                Name = "Zaldelio 6000",
                MozartTypeName = "Zaldelio 6000",
                TypeNumbers = []
            },
            Zaldelio6002 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio6002,
                AssetPackageName = "zaldelio_6002",
                Name = "Zaldelio 6002",
                MozartTypeName = "Zaldelio 6002",
                TypeNumbers = []
            },
            Zaldelio7_1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio7_1,
                AssetPackageName = "zaldelio_7_1",
                Name = "Zaldelio 7-1",
                MozartTypeName = "Zaldelio 7-1",
                TypeNumbers = []
            },
            Zaldelio7_2 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio7_2,
                AssetPackageName = "zaldelio_7_2",
                Name = "Zaldelio 7-2",
                MozartTypeName = "Zaldelio 7-2",
                TypeNumbers = []
            },
            Zaldelio7_4 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio7_4,
                AssetPackageName = "zaldelio_7_4",
                Name = "Zaldelio 7-4",
                MozartTypeName = "Zaldelio 7-4",
                TypeNumbers = []
            },
            Zaldelio7_6 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio7_6,
                AssetPackageName = "zaldelio_7_6",
                Name = "Zaldelio 7-6",
                MozartTypeName = "Zaldelio 7-6",
                TypeNumbers = []
            },
            Zaldelio8000 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio8000,
                AssetPackageName = "zaldelio_8000",
                Name = "Zaldelio 8000",
                MozartTypeName = "Zaldelio 8000",
                TypeNumbers = []
            },
            Zaldelio8002 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio8002,
                AssetPackageName = "zaldelio_8002",
                Name = "Zaldelio 8002",
                MozartTypeName = "Zaldelio 8002",
                TypeNumbers = []
            },
            Zaldelio9 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Zaldelio9,
                AssetPackageName = "zaldelio_9",
                Name = "Zaldelio 9",
                MozartTypeName = "Zaldelio 9",
                TypeNumbers = []
            },
            ZaldelioPenta = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.ZaldelioPenta,
                AssetPackageName = "zaldelio_penta",
                Name = "Zaldelio Penta",
                MozartTypeName = "Zaldelio Penta",
                TypeNumbers = []
            },
            Beovox1 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Beovox1,
                AssetPackageName = "beovox_1",
                Name = "Beovox 1",
                MozartTypeName = "Beovox 1",
                TypeNumbers = []
            },
            Beovox2 = new PowerLinkSpeakerType
            {
                CloudId = CloudIds.Beovox2,
                AssetPackageName = "beovox_2",
                Name = "Beovox 2",
                MozartTypeName = "Beovox 2",
                TypeNumbers = []
            }
        };
    }
}
