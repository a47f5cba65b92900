/*
 * Builds a lookup from event codes to event names out of the per-component dictionaries of a
 * specification, then translates a component and hex event code into a name. Unknown pairs fall
 * back to the combined key itself.
 */
using OneApp.Syrotec.Models;
using OneApp.Utilities.Extensions;
using System.Collections.Generic;

namespace OneApp.Syrotec.Api.Health;

public class BaldwinEventMapper
{
    private readonly Dictionary<string, string> _eventMap = new Dictionary<string, string>();
    
    public BaldwinEventMapper(BaldwinEventMapSpecification eventMapSpecification)
    {
        // A null specification leaves the map empty, so Mappings is 0 and every lookup falls back
        // to the combined key.
        if (eventMapSpecification != null)
        {
            MapType("UE", eventMapSpecification.UE);
            MapType("A2DP", eventMapSpecification.A2DP);
            MapType("AGHFP", eventMapSpecification.AGHFP);
            MapType("AVRCP", eventMapSpecification.AVRCP);
            MapType("CL", eventMapSpecification.CL);
            MapType("GATT", eventMapSpecification.GATT);
            MapType("HFP", eventMapSpecification.HFP);
            MapType("HID", eventMapSpecification.HID);
        }
    }

    public int Mappings => _eventMap.Count;

    private void MapType(string typeName, Dictionary<string, string>? mappingDictionary)
    {
        if (mappingDictionary != null)
        {
            foreach (var kvp in mappingDictionary)
            {
                // Keys are the component name plus the code with every "0x" removed, so "HFP" and
                // "0x1A" become "HFP1A", matching what MapEvent builds from a bare hex capture. A
                // repeated key overwrites the earlier value, and the match is case-sensitive.
                var key = typeName + kvp.Key.Replace("0x", string.Empty);
                _eventMap[key] = kvp.Value;
            }
        }
    }

    public string MapEvent(string component, string eventHex)
    {
        var combinedKey = component + eventHex;

        // The combined key is passed as the fallback value, so "GATT" with an unmapped "FF" comes
        // back as "GATTFF".
        return _eventMap.GetOrDefaultValue(combinedKey, combinedKey);
    }
}
