/*
 * Relation to a device; Owner, not Unknown, is 0 and so the default.
 */
namespace OneApp.Cloud.DTO.Product
{
    internal enum DeviceRelationDto
    {
        Owner,
        User,
        Unknown
    }
}
