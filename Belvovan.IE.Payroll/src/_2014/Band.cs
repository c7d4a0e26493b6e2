/*
 * Defines a numeric interval whose lower and upper ends are each inclusive or exclusive,
 * defaulting to the range from 0 to decimal.MaxValue. Contains tests membership. GetQuantity
 * measures how much of an amount falls within the band, which lets one amount be split across
 * consecutive bands. MultipliedBy scales the limits while leaving decimal.MinValue and
 * decimal.MaxValue limits as they are, and the static factories name each combination of end
 * types.
 */
namespace Belvovan.IE.Payroll._2014
{
    public class Band
    {
        private const decimal MinValue = 0;

        private const decimal MaxValue = decimal.MaxValue;

        public decimal LowerLimit { get; set; }

        public decimal UpperLimit { get; set; }

        public bool IsLowerLimitExclusive { get; set; }

        public bool IsUpperLimitExclusive { get; set; }

        public decimal Size
        {
            get
            {
                return UpperLimit - LowerLimit;
            }
        }

        public Band()
            : this (MinValue, MaxValue, false, false)
        {
        }

        public Band(decimal lowerLimit)
            : this (lowerLimit, MaxValue, false, false)
        {
        }

        public Band(decimal lowerLimit, decimal upperLimit)
            : this(lowerLimit, upperLimit, false, false)
        {
        }
        public Band(decimal lowerLimit, decimal upperLimit, bool isLowerLimitExclusive, bool isUpperLimitExclusive)
        {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
            IsLowerLimitExclusive = isLowerLimitExclusive;
            IsUpperLimitExclusive = isUpperLimitExclusive;
        }

        public bool Contains(decimal value)
        {
            // With FromExTo(100, 200), 100 is outside and 200 is inside.
            return (IsLowerLimitExclusive ? value > LowerLimit : value >= LowerLimit) &&
                   (IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit);
        }

        /// <summary>
        /// Below the lower limit it returns 0, inside the band it returns the amount above
        /// LowerLimit, and beyond the upper limit it returns the full Size. With FromTo(100, 300),
        /// 50 gives 0, 250 gives 150, and 400 gives 200. For an exclusive upper limit, a value
        /// equal to UpperLimit also takes the Size branch, which is the same number.
        /// </summary>
        public decimal GetQuantity(decimal value)
        {
            if (IsLowerLimitExclusive && value <= LowerLimit || !IsLowerLimitExclusive && value < LowerLimit)
            {
                return 0;
            }

            return IsUpperLimitExclusive && value < UpperLimit || !IsUpperLimitExclusive && value <= UpperLimit ? value - LowerLimit : Size;
        }

        public Band MultipliedBy(decimal n)
        {
            // A factor of 1 returns this same instance, so changing the result changes the
            // original. Limits at decimal.MinValue or decimal.MaxValue stay as they are, which
            // keeps open-ended bands open and avoids overflow, so From(100) doubled becomes a band
            // from 200 to decimal.MaxValue.
            return n == 1 ? this : new Band(
                (LowerLimit == decimal.MinValue ? decimal.MinValue : LowerLimit == decimal.MaxValue ? decimal.MaxValue : LowerLimit * n),
                (UpperLimit == decimal.MinValue ? decimal.MinValue : UpperLimit == decimal.MaxValue ? decimal.MaxValue : UpperLimit * n),
                IsLowerLimitExclusive,
                IsUpperLimitExclusive);
        }

        /// <summary>
        /// Compares all four fields. This is an overload rather than an override of object.Equals,
        /// and a null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(Band band)
        {
            return LowerLimit == band.LowerLimit && UpperLimit == band.UpperLimit && IsLowerLimitExclusive == band.IsLowerLimitExclusive && IsUpperLimitExclusive == band.IsUpperLimitExclusive;
        }

        public Band Clone()
        {
            return new Band(LowerLimit, UpperLimit, IsLowerLimitExclusive, IsUpperLimitExclusive);
        }

        public static Band From(decimal from)
        {
            return new Band(from, MaxValue, false, false);
        }

        public static Band FromEx(decimal from)
        {
            return new Band(from, MaxValue, true, false);
        }

        public static Band To(decimal to)
        {
            return new Band(0, to, false, false);
        }

        public static Band ToEx(decimal to)
        {
            return new Band(0, to, false, true);
        }

        public static Band FromTo(decimal from, decimal to)
        {
            return new Band(from, to, false, false);
        }

        public static Band FromExTo(decimal from, decimal to)
        {
            return new Band(from, to, true, false);
        }

        public static Band FromToEx(decimal from, decimal to)
        {
            return new Band(from, to, false, true);
        }

        public static Band FromExToEx(decimal from, decimal to)
        {
            return new Band(from, to, true, true);
        }

        /// <summary>
        /// A single shared instance with public setters, so changing its limits changes them for
        /// every user of All.
        /// </summary>
        public static Band All = new Band();
    }
}
