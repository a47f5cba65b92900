/*
 * Immutable pair of left and right float values with value equality. It has two shared sentinels,
 * Default at (1, 1) and Error at (-1, -1).
 */
using OneApp.Core.Models.Common;

namespace OneApp.Core.Models.Product.SweetSpot
{
    public class SweetSpot(float left, float right) : Equatable<SweetSpot>
    {
        public static SweetSpot Default { get; } = new(1,1);
        
        public static SweetSpot Error { get; } = new(-1,-1);
        
        public float Left { get; } = left;

        public float Right { get; } = right;
        
        /// <summary>
        /// Tests the given value against the shared Default instance through the == operator.
        /// </summary>
        public static bool IsDefault(SweetSpot sweetSpot)
        {
            return sweetSpot == Default;
        }

        public static bool IsError(SweetSpot sweetSpot)
        {
            return sweetSpot == Error;
        }
        
        public override bool Equals(SweetSpot other) =>
            Equals(other, o => Equals(Left, o.Left) && 
                               Equals(Right, o.Right));
        
        public override int GetHashCode() =>
            GetHashCode(Left, Right);
        
        /// <summary>
        /// Left 2 and Right 3, for example, format as "L:2, R:3".
        /// </summary>
        public override string ToString() => $"L:{Left}, R:{Right}";
    }
}
