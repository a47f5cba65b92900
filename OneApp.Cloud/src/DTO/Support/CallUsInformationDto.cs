/*
 * Dictionary from a string key to lists of per-country contact entries.
 */
using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Support;

public class CallUsInformationDto : Dictionary<string, List<CallUsCountryInformationDto>>
{
    public CallUsInformationDto() : base()
    {
    }

    /// <summary>
    /// Copies the entries of dic, which must not be null, while the lists themselves stay shared.
    /// </summary>
    public CallUsInformationDto(Dictionary<string, List<CallUsCountryInformationDto>> dic) : base(dic)
    {
    }
}
