/*
 * Keeps integrated setup infos with at most one entry per MasterJid, because Add replaces any
 * entry with the same MasterJid, and finds the info that contains a given product id.
 */
using OneApp.Core.Models.IntegratedSetup;

namespace OneApp.Application.Models.IntegratedSetup;

public class IntegratedSetupData
{
    public List<IntegratedSetupInfo> InternalInfos { get; set; } = new();

    public void Add(IntegratedSetupInfo integratedSetupInfo)
    {
        InternalInfos.RemoveAll(p => p.MasterJid == integratedSetupInfo.MasterJid);
        InternalInfos.Add(integratedSetupInfo);
    }

    public IntegratedSetupInfo GetOrDefaultValue(string productJabberId)
    {
        // Returns null when no entry contains the id; if several entries do, the earliest one in
        // the list wins.
        return InternalInfos.FirstOrDefault(v => v.Contains(productJabberId));
    }
}
