/*
 * Holds a count of each euro note and coin from one hundred euro down to one cent, and can break a
 * decimal amount into those counts. One constructor takes the counts as given. The other works
 * from the largest denomination to the smallest, taking as many of each allowed denomination as
 * fit into what remains. Any remainder is then covered by rounding up with the smallest allowed
 * denomination. Each count has a matching value property, and TotalValue adds these together,
 * counting a null denomination as zero.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A null count means the denomination is not in use. This is different from zero, which means
    /// it is in use but none are needed.
    /// </summary>
    public class CashRequirement
    {
        /// <summary>
        /// Stores each count exactly as passed, nulls included, with no checks and no link between
        /// the counts.
        /// </summary>
        public CashRequirement(int? oneHundredEuroNotes, int? fiftyEuroNotes, int? twentyEuroNotes, int? tenEuroNotes, int? fiveEuroNotes, int? twoEuroCoins, int? oneEuroCoins, int? fiftyCentCoins, int? twentyCentCoins, int? tenCentCoins, int? fiveCentCoins, int? twoCentCoins, int? oneCentCoins)
        {
            OneHundredEuroNotes = oneHundredEuroNotes;
            FiftyEuroNotes = fiftyEuroNotes;
            TwentyEuroNotes = twentyEuroNotes;
            TenEuroNotes = tenEuroNotes;
            FiveEuroNotes = fiveEuroNotes;
            TwoEuroCoins = twoEuroCoins;
            OneEuroCoins = oneEuroCoins;
            FiftyCentCoins = fiftyCentCoins;
            TwentyCentCoins = twentyCentCoins;
            TenCentCoins = tenCentCoins;
            FiveCentCoins = fiveCentCoins;
            TwoCentCoins = twoCentCoins;
            OneCentCoins = oneCentCoins;
        }

        /// <summary>
        /// Breaks the amount down largest first, so each step only sees what the larger
        /// denominations left over. For example, 187.37 with every flag set gives one each of 100,
        /// 50, 20, 10, 5 and 2, then none of 1 or 50c, then one each of 20c, 10c, 5c and 2c,
        /// leaving zero. Disabled denominations are set to null and the amount passes by them
        /// untouched. If no flag is set, every count is null and TotalValue is zero.
        /// </summary>
        public CashRequirement(decimal value, bool useOneHundredEuroNotes, bool useFiftyEuroNotes, bool useTwentyEuroNotes, bool useTenEuroNotes, bool useFiveEuroNotes, bool useTwoEuroCoins, bool useOneEuroCoins, bool useFiftyCentCoins, bool useTwentyCentCoins, bool useTenCentCoins, bool useFiveCentCoins, bool useTwoCentCoins, bool useOneCentCoins)
        {
            if (useOneHundredEuroNotes)
            {
                // Decimal division keeps the cents, so Floor gives the whole number of notes that
                // fit. The explicit cast to int throws OverflowException if the result is outside
                // the int range.
                OneHundredEuroNotes = (int)Math.Floor(value / 100.0M);
                // The count is set before this line, so the value property is non-null here.
                // Subtracting it leaves the remainder for the next denomination.
                value -= ValueOfOneHundredEuroNotes.Value;
            }
            else
                OneHundredEuroNotes = null;

            if (useFiftyEuroNotes)
            {
                FiftyEuroNotes = (int)Math.Floor(value / 50.0M);
                value -= ValueOfFiftyEuroNotes.Value;
            }
            else
                FiftyEuroNotes = null;

            if (useTwentyEuroNotes)
            {
                TwentyEuroNotes = (int)Math.Floor(value / 20.0M);
                value -= ValueOfTwentyEuroNotes.Value;
            }
            else
                TwentyEuroNotes = null;

            if (useTenEuroNotes)
            {
                TenEuroNotes = (int)Math.Floor(value / 10.0M);
                value -= ValueOfTenEuroNotes.Value;
            }
            else
                TenEuroNotes = null;

            if (useFiveEuroNotes)
            {
                FiveEuroNotes = (int)Math.Floor(value / 5.0M);
                value -= ValueOfFiveEuroNotes.Value;
            }
            else
                FiveEuroNotes = null;

            if (useTwoEuroCoins)
            {
                TwoEuroCoins = (int)Math.Floor(value / 2.0M);
                value -= ValueOfTwoEuroCoins.Value;
            }
            else
                TwoEuroCoins = null;

            if (useOneEuroCoins)
            {
                // Dividing by one is not needed, so the floor is taken of the amount directly.
                OneEuroCoins = (int)Math.Floor(value);
                value -= ValueOfOneEuroCoins.Value;
            }
            else
                OneEuroCoins = null;

            if (useFiftyCentCoins)
            {
                FiftyCentCoins = (int)Math.Floor(value / 0.5M);
                value -= ValueOfFiftyCentCoins.Value;
            }
            else
                FiftyCentCoins = null;

            if (useTwentyCentCoins)
            {
                TwentyCentCoins = (int)Math.Floor(value / 0.2M);
                value -= ValueOfTwentyCentCoins.Value;
            }
            else
                TwentyCentCoins = null;

            if (useTenCentCoins)
            {
                TenCentCoins = (int)Math.Floor(value / 0.1M);
                value -= ValueOfTenCentCoins.Value;
            }
            else
                TenCentCoins = null;

            if (useFiveCentCoins)
            {
                FiveCentCoins = (int)Math.Floor(value / 0.05M);
                value -= ValueOfFiveCentCoins.Value;
            }
            else
                FiveCentCoins = null;

            if (useTwoCentCoins)
            {
                TwoCentCoins = (int)Math.Floor(value / 0.02M);
                value -= ValueOfTwoCentCoins.Value;
            }
            else
                TwoCentCoins = null;

            if (useOneCentCoins)
            {
                OneCentCoins = (int)Math.Floor(value / 0.01M);
                value -= ValueOfOneCentCoins.Value;
            }
            else
                OneCentCoins = null;

            // Any amount still left here is one that the allowed denominations could not match
            // exactly. It is rounded up rather than dropped, so TotalValue can be more than the
            // amount asked for, but never less.
            if (value > 0)
            {
                // The checks run from smallest to largest, so the first denomination found enabled
                // is the smallest allowed one. That keeps the overpayment as small as possible.
                // For example, 12.37 with only the ten and five euro notes enabled leaves 2.37
                // after one ten. Ceiling(2.37 / 5) is 1, so one five is added and the total
                // becomes 15. With one-cent coins enabled, a leftover of 0.005 becomes one extra
                // cent. The chosen denomination's flag is set, so its count is non-null and the
                // addition does not give null.
                if (useOneCentCoins)
                    OneCentCoins = OneCentCoins + (int)Math.Ceiling(value / 0.01M);
                else if (useTwoCentCoins)
                    TwoCentCoins = TwoCentCoins + (int)Math.Ceiling(value / 0.02M);
                else if (useFiveCentCoins)
                    FiveCentCoins = FiveCentCoins + (int)Math.Ceiling(value / 0.05M);
                else if (useTenCentCoins)
                    TenCentCoins = TenCentCoins + (int)Math.Ceiling(value / 0.10M);
                else if (useTwentyCentCoins)
                    TwentyCentCoins = TwentyCentCoins + (int)Math.Ceiling(value / 0.20M);
                else if (useFiftyCentCoins)
                    FiftyCentCoins = FiftyCentCoins + (int)Math.Ceiling(value / 0.50M);
                else if (useOneEuroCoins)
                    OneEuroCoins = OneEuroCoins + (int)Math.Ceiling(value);
                else if (useTwoEuroCoins)
                    TwoEuroCoins = TwoEuroCoins + (int)Math.Ceiling(value / 2.0M);
                else if (useFiveEuroNotes)
                    FiveEuroNotes = FiveEuroNotes + (int)Math.Ceiling(value / 5.0M);
                else if (useTenEuroNotes)
                    TenEuroNotes = TenEuroNotes + (int)Math.Ceiling(value / 10.0M);
                else if (useTwentyEuroNotes)
                    TwentyEuroNotes = TwentyEuroNotes + (int)Math.Ceiling(value / 20.0M);
                else if (useFiftyEuroNotes)
                    FiftyEuroNotes = FiftyEuroNotes + (int)Math.Ceiling(value / 50.0M);
                else if (useOneHundredEuroNotes)
                    OneHundredEuroNotes = OneHundredEuroNotes + (int)Math.Ceiling(value / 100.0M);
            }
        }

        /// <summary>
        /// Each count has a setter, so it can be changed after construction. The value properties
        /// and TotalValue are worked out again on each read, so they follow any such change.
        /// </summary>
        public int? OneHundredEuroNotes { get; set; }
        /// <summary>
        /// Lifted nullable multiplication gives null when the count is null, so a denomination that
        /// is not in use has no value rather than zero.
        /// </summary>
        public decimal? ValueOfOneHundredEuroNotes { get { return OneHundredEuroNotes * 100M; } }

        public int? FiftyEuroNotes { get; set; }
        public decimal? ValueOfFiftyEuroNotes { get { return FiftyEuroNotes * 50M; } }

        public int? TwentyEuroNotes { get; set; }
        public decimal? ValueOfTwentyEuroNotes { get { return TwentyEuroNotes * 20M; } }

        public int? TenEuroNotes { get; set; }
        public decimal? ValueOfTenEuroNotes { get { return TenEuroNotes * 10M; } }

        public int? FiveEuroNotes { get; set; }
        public decimal? ValueOfFiveEuroNotes { get { return FiveEuroNotes * 5M; } }

        public int? TwoEuroCoins { get; set; }
        public decimal? ValueOfTwoEuroCoins { get { return TwoEuroCoins * 2M; } }

        public int? OneEuroCoins { get; set; }
        /// <summary>
        /// A one-euro coin is worth one, so the count itself is the value, converted to decimal.
        /// </summary>
        public decimal? ValueOfOneEuroCoins { get { return OneEuroCoins; } }

        public int? FiftyCentCoins { get; set; }
        public decimal? ValueOfFiftyCentCoins { get { return FiftyCentCoins * 0.50M; } }

        public int? TwentyCentCoins { get; set; }
        public decimal? ValueOfTwentyCentCoins { get { return TwentyCentCoins * 0.20M; } }

        public int? TenCentCoins { get; set; }
        public decimal? ValueOfTenCentCoins { get { return TenCentCoins * 0.10M; } }

        public int? FiveCentCoins { get; set; }
        public decimal? ValueOfFiveCentCoins { get { return FiveCentCoins * 0.05M; } }

        public int? TwoCentCoins { get; set; }
        public decimal? ValueOfTwoCentCoins { get { return TwoCentCoins * 0.02M; } }

        public int? OneCentCoins { get; set; }
        public decimal? ValueOfOneCentCoins { get { return OneCentCoins * 0.01M; } }

        /// <summary>
        /// GetValueOrDefault treats each null denomination as zero, so the sum is always a plain
        /// decimal.
        /// </summary>
        public decimal TotalValue => ValueOfOneHundredEuroNotes.GetValueOrDefault() + ValueOfFiftyEuroNotes.GetValueOrDefault() + ValueOfTwentyEuroNotes.GetValueOrDefault() + ValueOfTenEuroNotes.GetValueOrDefault() + ValueOfFiveEuroNotes.GetValueOrDefault() + ValueOfTwoEuroCoins.GetValueOrDefault() + ValueOfOneEuroCoins.GetValueOrDefault() + ValueOfFiftyCentCoins.GetValueOrDefault() + ValueOfTwentyCentCoins.GetValueOrDefault() + ValueOfTenCentCoins.GetValueOrDefault() + ValueOfFiveCentCoins.GetValueOrDefault() + ValueOfTwoCentCoins.GetValueOrDefault() + ValueOfOneCentCoins.GetValueOrDefault();

    }
}
