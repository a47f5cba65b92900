/*
 * Fields for linking a product. With no JsonPropertyName attributes, the wire names come from
 * whatever serializer options the caller uses.
 */
using System;

namespace OneApp.Cloud.DTO.Product;

internal class PostLinkedProductDto
{
    public string SerialNumber { get; set; }
    public string ProductTypeName { get; set; }
    public string ConnectionType { get; set; }
    public Guid? ProductTypeId { get; set; }
    public string TypeNumber { get; set; }
    public string ItemNumber { get; set; }
    public string MacAddresses { get; set; }
    public string FriendlyName { get; set; }
}
