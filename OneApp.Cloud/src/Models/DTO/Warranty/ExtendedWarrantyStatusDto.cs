/*
 * Extended warranty status; None is 0, the default, and EnumMember fixes each serialized string.
 */
using System.Runtime.Serialization;

namespace OneApp.Cloud.Models.DTO.Warranty
{
    internal enum ExtendedWarrantyStatusDto
    {
        [EnumMember(Value = "None")]
        None,
        [EnumMember(Value = "Pending")]
        Pending,
        [EnumMember(Value = "Active")]
        Active
    }
}
