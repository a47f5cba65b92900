/*
 * Groups the material entries that belong to one product type number.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Content.Color;

public class MaterialInformationList
{
    public int ProductTypeNumber { get; set; }
    public List<MaterialInformation> Materials { get; set; }
}
