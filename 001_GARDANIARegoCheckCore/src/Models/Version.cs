using System;


namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// Compares versions by weighting Major by 100, Minor by 10 and Build by 1.
    /// </summary>
    public class Version
    {
        public Version()
        {

        }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }

        public static Boolean operator >=(Version c1, Version c2)
        {
            // The weights only keep order while Minor and Build stay below 10; 1.10.0 scores 200,
            // the same as 2.0.0.
            double v1 = (c1.Major * 100) + (c1.Minor * 10) + c1.Build;
            double v2 = (c2.Major * 100) + (c2.Minor * 10) + c2.Build;
            return v1 >= v2;
        }

        public static Boolean operator <=(Version c1, Version c2)
        {
            double v1 = (c1.Major * 100) + (c1.Minor * 10) + c1.Build;
            double v2 = (c2.Major * 100) + (c2.Minor * 10) + c2.Build;
            return v1 <= v2;
        }

        public static Boolean operator >(Version c1, Version c2)
        {
            double v1 = (c1.Major * 100) + (c1.Minor * 10) + c1.Build;
            double v2 = (c2.Major * 100) + (c2.Minor * 10) + c2.Build;
            return v1 > v2;
        }

        public static Boolean operator <(Version c1, Version c2)
        {
            double v1 = (c1.Major * 100) + (c1.Minor * 10) + c1.Build;
            double v2 = (c2.Major * 100) + (c2.Minor * 10) + c2.Build;
            return v1 < v2;
        }
    }
}
