using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Product;

/// <summary>
/// A product type of the metadata list (api/v1/productmetadata/producttypes) with the type
/// numbers that belong to it.
/// </summary>
public class ProductTypeDto
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string AssetPackageName { get; set; }

    public bool IsPublic { get; set; }

    public List<int> TypeNumbers { get; set; }
}
