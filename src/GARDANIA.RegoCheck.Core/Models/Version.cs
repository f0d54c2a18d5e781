/*
 * Compares three-part versions with the ordering operators by building (Major, Minor, Build)
 * tuples. Tuple comparison is element by element, so 1.10.0 is greater than 1.9.5 because 10 > 9
 * decides before Build is looked at. A null operand throws a NullReferenceException. With no == or
 * Equals override, equality stays reference equality.
 */
using System;


namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// Compares versions by Major, then Minor, then Build.
    /// </summary>
    public class Version
    {
        public Version()
        {

        }
        /// <summary>
        /// Parts default to 0, so a new Version() compares as 0.0.0.
        /// </summary>
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }

        public static Boolean operator >=(Version c1, Version c2)
        {
            var v1 = (c1.Major, c1.Minor, c1.Build);
            var v2 = (c2.Major, c2.Minor, c2.Build);
            // CompareTo returns the first non-zero component comparison; for 2.0.1 against 2.0.3
            // it reaches Build and returns a negative value, so >= is false.
            return v1.CompareTo(v2) >= 0;
        }

        public static Boolean operator <=(Version c1, Version c2)
        {
            var v1 = (c1.Major, c1.Minor, c1.Build);
            var v2 = (c2.Major, c2.Minor, c2.Build);
            return v1.CompareTo(v2) <= 0;
        }

        public static Boolean operator >(Version c1, Version c2)
        {
            var v1 = (c1.Major, c1.Minor, c1.Build);
            var v2 = (c2.Major, c2.Minor, c2.Build);
            return v1.CompareTo(v2) > 0;
        }

        public static Boolean operator <(Version c1, Version c2)
        {
            var v1 = (c1.Major, c1.Minor, c1.Build);
            var v2 = (c2.Major, c2.Minor, c2.Build);
            return v1.CompareTo(v2) < 0;
        }
    }
}
