using System;

namespace OneApp.Utilities
{
    /// <summary>
    /// Represents a point in 2D space. Can be used for coordinates and vectors.
    /// </summary>
    public struct RalvinexPoint
    {
        /// <summary>
        /// Constructor of RalvinexPoint
        /// </summary>
        /// <param name="x">The X coordinate</param>
        /// <param name="y">The Y coordinate</param>
        public RalvinexPoint(float x, float y)
        {
            // Both get-only properties must be assigned here. A default RalvinexPoint that skips this
            // constructor is (0, 0), whose Length is 0, so Normalized divides 0 by 0 and gives NaN
            // for both coordinates rather than throwing.
            X = x;
            // X and Y have no setters, so a RalvinexPoint never changes after construction, and every
            // operator returns a new value.
            Y = y;
        }

        /// <summary>
        /// The x-coordinate of the point
        /// </summary>
        public float X { get; }

        /// <summary>
        /// The y-coordinate of the point
        /// </summary>
        public float Y { get; }

        /// <summary>
        /// The length of the vector
        /// </summary>
        public float Length
            => (float)Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2));
        
        /// <summary>
        /// Returns a new RalvinexPoint with the same direction, but with length 1
        /// </summary>
        public RalvinexPoint Normalized
            => new RalvinexPoint(X / Length, Y / Length);

        /// <summary>
        /// Subtract the X and Y coordinates of two RalvinexPoints
        /// </summary>
        /// <param name="p1">First point</param>
        /// <param name="p2">Second point. Will be subtracted from the first point</param>
        /// <returns>A new RalvinexPoint where the respective coordinates of the two input points have been subtracted</returns>
        public static RalvinexPoint operator -(RalvinexPoint p1, RalvinexPoint p2)
            => new RalvinexPoint(p1.X - p2.X, p1.Y - p2.Y);

        /// <summary>
        /// Add the X and Y coordinates of two RalvinexPoints
        /// </summary>
        /// <param name="p1">First point</param>
        /// <param name="p2">Second point. Will be added to the first point</param>
        /// <returns>A new RalvinexPoint where the respective coordinates of the two input points have been added</returns>
        public static RalvinexPoint operator +(RalvinexPoint p1, RalvinexPoint p2)
            => new RalvinexPoint(p1.X + p2.X, p1.Y + p2.Y);

        /// <summary>
        /// Multiply the coordinates X and Y with a factor
        /// </summary>
        /// <param name="p">The point</param>
        /// <param name="f">The factor</param>
        /// <returns>A new RalvinexPoint where the X and Y coordinates of point have been multiplied with a factor f</returns>
        public static RalvinexPoint operator *(RalvinexPoint p, float f)
            => new RalvinexPoint(p.X * f, p.Y * f);

        /// <summary>
        /// Returns a string representation of the point
        /// </summary>
        /// <returns>A string representation of the point</returns>
        public override string ToString()
        {
            // Interpolation formats X and Y with the current culture, so where the decimal
            // separator is a comma, 1.5 and 2 print as "(1,5, 2)".
            return $"({X}, {Y})";
        }
    }
}
