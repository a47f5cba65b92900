/*
 * Models one product linked to another and tracks whether that link needs synchronizing. A link
 * with no Id counts as new, and SetAsDeleted marks it as deleted. MergeInto copies the stored
 * values back and clears the deleted and updated flags. Two links are equal by Id when both have
 * one, and otherwise by serial, type, item and MAC values. Static helpers build a link that
 * carries one fixed type number and test whether a list holds such a link.
 */
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models.Product
{
    /// <summary>
    /// Response from product on the structure of each linked product.
    /// </summary>
    public class LinkedProductInfo : IEquatable<LinkedProductInfo>
    {
        /// <summary>
        /// CreateJalnoRoShapeLinkedProduct and IsJalnoRoShapeLinkedProduct share this type number,
        /// so changing it changes both what is created and what is recognized.
        /// </summary>
        private const string JalnoRoShapeTypeNumber = "6307";
        
        public string Id { get; set; }

        public string SerialNumber { get; set; }

        public string TypeNumber { get; set; }

        public string TypeName { get; set; }

        public Guid? TypeId { get; set; }

        public string ItemNumber { get; set; }

        public string MacAddresses { get; set; }

        public string ConnectionType { get; set; }

        public bool IsDeleted { get; private set; }

        public bool IsUpdated { get; private set; }

        /// <summary>
        /// A null or empty Id means the link has not been stored yet, which alone makes
        /// SynchronizationRequired true.
        /// </summary>
        public bool IsNew => string.IsNullOrEmpty(Id);

        public bool SynchronizationRequired => IsNew || IsDeleted || IsUpdated;

        public bool Equals(LinkedProductInfo other)
        {
            if (other == null)
            {
                return false;
            }

            // Ids decide only when both sides have one. If either is empty, as when a new link is
            // compared with a stored one, the field comparison is used instead, so a new link
            // equals a stored one with the same serial, type, item and MAC values.
            if (!string.IsNullOrEmpty(Id) && !string.IsNullOrEmpty(other.Id))
            {
                return Id == other.Id;
            }

            return PropertiesMatch(other);
        }

        /// <summary>
        /// Copies the stored values, Id included, over this instance; TypeName, TypeId and
        /// ConnectionType are left as they were. A null argument changes nothing, and the flags
        /// stay set.
        /// </summary>
        public void MergeInto(LinkedProductInfo linkedProduct)
        {
            if (linkedProduct != null)
            {
                Id = linkedProduct.Id;
                ItemNumber = linkedProduct.ItemNumber;
                MacAddresses = linkedProduct.MacAddresses;
                SerialNumber = linkedProduct.SerialNumber;
                TypeNumber = linkedProduct.TypeNumber;
            
                // Set flags back to false
                IsDeleted = false;
                IsUpdated = false;
            }
        }

        public void SetAsDeleted()
        {
            IsDeleted = true;
        }


        public static LinkedProductInfo CreateJalnoRoShapeLinkedProduct()
        {
            return new()
            {
                TypeNumber = JalnoRoShapeTypeNumber
            };
        }
        
        public static bool JalnoRoShapeLinkedProductsMatch(List<LinkedProductInfo> linkedProducts)
        {
            if (linkedProducts == null)
            {
                return false;
            }
            
            // A null list or an empty list gives false. Null entries are skipped, because the
            // check below reads TypeNumber through a null-conditional access.
            return linkedProducts.Any(IsJalnoRoShapeLinkedProduct);
        }
        
        private static bool IsJalnoRoShapeLinkedProduct(LinkedProductInfo linkedProduct)
        {
            return linkedProduct?.TypeNumber == JalnoRoShapeTypeNumber;
        }

        private bool PropertiesMatch(LinkedProductInfo other)
        {
            // Ordinal, case-sensitive string comparison, in which two nulls count as equal.
            return SerialNumber == other?.SerialNumber &&
                   TypeNumber == other?.TypeNumber && 
                   ItemNumber == other?.ItemNumber && 
                   MacAddresses == other?.MacAddresses;
        }
    }
}
