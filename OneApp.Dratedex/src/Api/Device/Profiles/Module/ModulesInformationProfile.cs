using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Module;

/// <summary>
/// The modules information profile: the version and hardware data of each module in the product.
/// </summary>
public class ModulesInformationProfile : BaseProfile
{
    [JsonPropertyName("modules")]
    public List<Module>? Modules { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
