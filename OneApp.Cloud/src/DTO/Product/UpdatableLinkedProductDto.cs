/*
 * Holds the linking fields of PostLinkedProductDto plus a string Id.
 */
namespace OneApp.Cloud.DTO.Product;

internal class UpdatableLinkedProductDto : PostLinkedProductDto
{
    public string Id { get; set; }
}
