#nullable enable

using System.Linq;

namespace Belvovan.IE.Payroll._2012
{
    /// <summary>
    /// Represents a band.
    /// </summary>
    public class Band
    {
        public decimal LowerLimit { get; set; }
        public decimal UpperLimit { get; set; }
        public bool IsLowerLimitExclusive { get; set; }
        public bool IsUpperLimitExclusive { get; set; }
        /// <summary>
        /// Size ignores the exclusivity flags and is the plain difference. No check ensures
        /// UpperLimit &gt;= LowerLimit, so a reversed band gives a negative size.
        /// </summary>
        public decimal Size => UpperLimit - LowerLimit;

        /// <summary>
        /// The lowest limit a band can take from the helpers is 0, not decimal.MinValue, so To and
        /// ToEx start at zero.
        /// </summary>
        private static readonly decimal MinValue = 0M;
        private static readonly decimal MaxValue = decimal.MaxValue;

        /// <summary>
        /// A Band covering all values from MinValue to MaxValue.
        /// </summary>
        public static Band All = new Band();

        /// <summary>
        /// Gives an inclusive band from 0 to decimal.MaxValue, the same range as All.
        /// </summary>
        public Band() : this(MinValue, MaxValue, false, false)
        {
        }

        public Band(decimal lowerLimit)
            : this(lowerLimit, MaxValue, false, false)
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

        /// <summary>
        /// Whether this Band contains the specified value. The value must be
        /// greater than (if exclusive) or greater or equal to (if inclusive)
        /// <see cref="LowerLimit"/> and less than (if exclusive) or less than
        /// or equal to (if inclusive) <see cref="UpperLimit"/>.
        /// </summary>
        public bool Contains(decimal value)
        {
            if ((IsLowerLimitExclusive ? value > LowerLimit : value >= LowerLimit) &&
                (IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the quantity of the specified value that falls within this Band.
        /// This is zero if value is less than or equal to (if exclusive) or
        /// less than (if inclusive) this Band's <see cref="LowerLimit"/>,
        /// value - <see cref="LowerLimit"/> if value is less than (if
        /// exclusive) or less than or equal to (if inclusive) this Band's
        /// <see cref="UpperLimit"/>, and <see cref="Size"/> otherwise.
        /// </summary>
        public decimal GetQuantity(decimal value)
        {
            // An amount at or below the lower limit contributes nothing. With an inclusive lower
            // limit, an amount equal to it also yields zero, because value - LowerLimit is 0.
            if (IsLowerLimitExclusive ? value <= LowerLimit : value < LowerLimit)
                return 0M;

            // Within the band, the quantity is the distance above the lower limit. For example,
            // FromTo(100, 200) with 150 gives 50.
            if ((IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit))
                return value - LowerLimit;

            // At or above the upper limit, the full width is counted whatever the exclusivity
            // flags. For example, FromTo(100, 200) with 500 gives 100.
            return Size;
        }

        /// <summary>
        /// Creates a clone of this Band that has all the values from
        /// this Band multiplied by the specified value. If a limit equals
        /// MinValue or MaxValue, it is untouched to avoid arithmetic
        /// overflow.
        /// </summary>
        public Band MultipliedBy(decimal n)
        {
            // Returns this same instance rather than a copy, so a caller that changes the result's
            // properties also changes the original; the other paths always return a new Band.
            if (n == 1) return this;

            // Limits at 0 or decimal.MaxValue keep their value. For example, Band.FromTo(100,
            // 200).MultipliedBy(1.5M) gives 150 to 300, while Band.From(100).MultipliedBy(2) gives
            // 200 to decimal.MaxValue.
            return new Band(
                LowerLimit == MinValue ? MinValue : LowerLimit == MaxValue ? MaxValue : LowerLimit * n,
                UpperLimit == MinValue ? MinValue : UpperLimit == MaxValue ? MaxValue : UpperLimit * n,
                IsLowerLimitExclusive, IsUpperLimitExclusive);
        }

        /// <summary>
        /// Whether this instance has the same values for its
        /// <see cref="LowerLimit"/>, <see cref="UpperLimit"/>,
        /// <see cref="IsLowerLimitExclusive"/>, and <see cref="IsUpperLimitExclusive"/>
        /// properties as the specified Band.
        /// </summary>
        public bool Equals(Band band)
        {
            // Throws NullReferenceException when band is null. It does not override object.Equals,
            // so collections and == still compare by reference.
            return LowerLimit == band.LowerLimit &&
                UpperLimit == band.UpperLimit &&
                IsLowerLimitExclusive == band.IsLowerLimitExclusive &&
                IsUpperLimitExclusive == band.IsUpperLimitExclusive;
        }

        /// <summary>
        /// Creates and returns a clone of this Band.
        /// </summary>
        public Band Clone()
        {
            // The copy is independent, so changing its settable limits does not affect this
            // instance.
            return new Band(LowerLimit, UpperLimit, IsLowerLimitExclusive, IsUpperLimitExclusive);
        }

        /// <summary>
        /// Gets a Band from the specified lower limit (inclusive) to the
        /// highest possible value that could be represented by a Band.
        /// </summary>
        public static Band From(decimal from)
        {
            return new Band(from, MaxValue, false, false);
        }

        /// <summary>
        /// Gets a Band from the specified lower limit (exclusive) to the
        /// highest possible value that could be represented by a Band.
        /// </summary>
        public static Band FromEx(decimal from)
        {
            return new Band(from, MaxValue, true, false);
        }

        /// <summary>
        /// Gets a Band from the lowest possible value that could be
        /// represented by a Band to the specified upper limit (inclusive).
        /// </summary>
        public static Band To(decimal to)
        {
            return new Band(MinValue, to, false, false);
        }

        /// <summary>
        /// Gets a Band from the lowest possible value that could be
        /// represented by a Band to the specified upper limit (exclusive).
        /// </summary>
        public static Band ToEx(decimal to)
        {
            return new Band(MinValue, to, false, true);
        }

        /// <summary>
        /// Gets a Band between the specified lower limit (inclusive) and
        /// upper limit (inclusive).
        /// </summary>
        public static Band FromTo(decimal from, decimal to)
        {
            return new Band(from, to, false, false);
        }

        /// <summary>
        /// Gets a Band between the specified lower limit (exclusive) and
        /// upper limit (inclusive).
        /// </summary>
        public static Band FromExTo(decimal from, decimal to)
        {
            return new Band(from, to, true, false);
        }

        /// <summary>
        /// Gets a Band between the specified lower limit (inclusive) and
        /// upper limit (exclusive).
        /// </summary>
        public static Band FromToEx(decimal from, decimal to)
        {
            return new Band(from, to, false, true);
        }

        /// <summary>
        /// Gets a Band between the specified lower limit (exclusive) and
        /// upper limit (exclusive).
        /// </summary>
        public static Band FromExToEx(decimal from, decimal to)
        {
            return new Band(from, to, true, true);
        }
    }
}
