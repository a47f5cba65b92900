/*
 * Linked product record: the updatable form plus a creation time, redeclaring three inherited
 * properties.
 */
using System;

namespace OneApp.Cloud.DTO.Product;

internal class LinkedProductDto : UpdatableLinkedProductDto
{
    public string ProductTypeName { get; set; }

    public DateTime? Created { get; set; }

    public Guid? ProductTypeId { get; set; }

    public string ConnectionType { get; set; }
}
