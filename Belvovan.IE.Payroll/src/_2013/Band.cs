namespace Belvovan.IE.Payroll._2013 {
    /// <summary>Represents a period, range or band.</summary>
    public class Band {
        /// <summary>
        /// Lower bound used by the parameterless constructor and the To factories, so an open-ended
        /// band starts at zero rather than at decimal.MinValue.
        /// </summary>
        private static readonly decimal MinValue = 0M;
        /// <summary>
        /// Sentinel for an unbounded upper limit; MultipliedBy leaves a limit equal to this
        /// untouched so that scaling cannot overflow.
        /// </summary>
        private static readonly decimal MaxValue = decimal.MaxValue;

        public decimal LowerLimit { get; set; }
        public decimal UpperLimit { get; set; }
        public bool IsLowerLimitExclusive { get; set; }
        public bool IsUpperLimitExclusive { get; set; }

        /// <summary>
        /// Shared mutable instance covering zero to decimal.MaxValue; changing its limits changes
        /// it for every caller that uses it.
        /// </summary>
        public static Band All = new Band();
        /// <summary>
        /// For an unbounded band this is decimal.MaxValue minus the lower limit, e.g. 100 gives
        /// decimal.MaxValue - 100.
        /// </summary>
        public decimal Size => UpperLimit - LowerLimit;

        public Band() : this(MinValue, MaxValue, false, false) { }
        public Band(decimal lowerLimit) : this(lowerLimit, MaxValue, false, false) { }
        public Band(decimal lowerLimit, decimal upperLimit) : this(lowerLimit, upperLimit, false, false) { }
        public Band(decimal lowerLimit, decimal upperLimit, bool isLowerLimitExclusive, bool isUpperLimitExclusive) {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
            IsLowerLimitExclusive = isLowerLimitExclusive;
            IsUpperLimitExclusive = isUpperLimitExclusive;
        }

        /// <summary>Determines whether the band contains a given value.</summary>
        /// <param name="value">The value.</param>
        /// <returns>Whether the set contains the given value.</returns>
        public bool Contains(decimal value) =>
            (IsLowerLimitExclusive ? value > LowerLimit : value >= LowerLimit) &&
            (IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit);

        /// <summary>Gets the quantity of a given number within this range or band.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The quantitiy of the given value within this band.</returns>
        public decimal GetQuantity(decimal value) {
            // Values at or below the lower limit give nothing; with an exclusive lower limit the
            // limit itself also gives zero.
            if ((IsLowerLimitExclusive && value <= LowerLimit) || (!IsLowerLimitExclusive && value < LowerLimit))
                return 0M;

            // Inside the band the quantity is the distance from the lower limit, e.g. band 100 to
            // 300 with value 250 gives 150.
            if ((IsUpperLimitExclusive && value < UpperLimit) || (!IsUpperLimitExclusive && value <= UpperLimit))
                return value - LowerLimit;

            // Values at or past the upper limit give the full band width, e.g. band 100 to 300
            // with value 500 gives 200.
            return Size;
        }

        /// <summary>Multiplies the limits of the band by a given amount.</summary>
        /// <param name="n">The amount to multiply the band by.</param>
        /// <returns>A new Band with its limits multipled by a given amount.</returns>
        public Band MultipliedBy(decimal n) {
            // Returns the same instance when n is 1, so callers that mutate the result also mutate
            // this band. Limits equal to decimal.MinValue or MaxValue are kept so that scaling
            // cannot overflow; e.g. a weekly band from 0 to 352 multiplied by 4 gives 0 to 1408.
            return n == 1M ? this : new Band(
                LowerLimit == decimal.MinValue ? decimal.MinValue : LowerLimit == MaxValue ? MaxValue : LowerLimit * n,
                UpperLimit == decimal.MinValue ? decimal.MinValue : UpperLimit == MaxValue ? MaxValue : UpperLimit * n, IsLowerLimitExclusive, IsUpperLimitExclusive);
        }

        /// <summary>Determines whether the band has the same values as another.</summary>
        /// <param name="band">The other band.</param>
        /// <returns><c>True</c> if the values are the same; otherwise, <c>false</c>.</returns>
        public bool Equals(Band band) {
            // Compares values rather than references; throws if band is null.
            return LowerLimit == band.LowerLimit && UpperLimit == band.UpperLimit && IsLowerLimitExclusive == band.IsLowerLimitExclusive && IsUpperLimitExclusive == band.IsUpperLimitExclusive;
        }

        /// <summary>
        /// Returns an independent copy, so changing its limits leaves the source band as it was.
        /// </summary>
        public Band Clone() {
            return new Band(LowerLimit, UpperLimit, IsLowerLimitExclusive, IsUpperLimitExclusive);
        }

        #region Factory methods.

        public static Band From(decimal from) => new Band(from);
        public static Band FromEx(decimal from) => new Band(from, MaxValue, true, false);
        public static Band To(decimal to) => new Band(MinValue, to);
        public static Band ToEx(decimal to) => new Band(MinValue, to, false, true);
        public static Band FromTo(decimal from, decimal to) => new Band(from, to, false, false);
        public static Band FromExTo(decimal from, decimal to) => new Band(from, to, true, false);
        public static Band FromToEx(decimal from, decimal to) => new Band(from, to, false, true);
        public static Band FromExToEx(decimal from, decimal to) => new Band(from, to, true, true);

        #endregion
    }
}
