using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The notes and coins a cash payment is made up of, taking only the denominations the employer
    /// uses (a count is null for one not used); the summary of several payments adds their counts.
    /// </summary>
    public class CashRequirement
    {
        /// <summary>
        /// The summary of the statements' own cash requirements: the counts of each denomination
        /// added up (null where no statement uses it).
        /// </summary>
        public CashRequirement(IEnumerable<IStatement> statements)
        {
            List<CashRequirement> items = statements.Select(e => e.CashRequirement).ToList();
            OneHundredPoundNotes = Sum(items, e => e.OneHundredPoundNotes);
            FiftyPoundNotes = Sum(items, e => e.FiftyPoundNotes);
            TwentyPoundNotes = Sum(items, e => e.TwentyPoundNotes);
            TenPoundNotes = Sum(items, e => e.TenPoundNotes);
            FivePoundNotes = Sum(items, e => e.FivePoundNotes);
            TwoPoundCoins = Sum(items, e => e.TwoPoundCoins);
            OnePoundCoins = Sum(items, e => e.OnePoundCoins);
            FiftyPenceCoins = Sum(items, e => e.FiftyPenceCoins);
            TwentyPenceCoins = Sum(items, e => e.TwentyPenceCoins);
            TenPenceCoins = Sum(items, e => e.TenPenceCoins);
            FivePenceCoins = Sum(items, e => e.FivePenceCoins);
            TwoPenceCoins = Sum(items, e => e.TwoPenceCoins);
            OnePenceCoins = Sum(items, e => e.OnePenceCoins);
        }

        private static int? Sum(List<CashRequirement> items, Func<CashRequirement, int?> count)
        {
            return items.Any(e => count(e).HasValue) ? items.Sum(count) : null;
        }

        /// <summary>
        /// Builds the breakdown of an amount in pounds. A denomination whose flag is false is left
        /// null rather than set to zero, which lets callers tell a denomination that was not
        /// allowed apart from one that was allowed but not needed.
        /// </summary>
        public CashRequirement(decimal value, bool useOneHundredPoundNotes, bool useFiftyPoundNotes, bool useTwentyPoundNotes, bool useTenPoundNotes, bool useFivePoundNotes, bool useTwoPoundCoins, bool useOnePoundCoins, bool useFiftyPenceCoins, bool useTwentyPenceCoins, bool useTenPenceCoins, bool useFivePenceCoins, bool useTwoPenceCoins, bool useOnePenceCoins)
        {
            if (useOneHundredPoundNotes)
            {
                // Counts are taken greedily from the largest denomination down. Each step sees
                // only the remainder left by the earlier steps, so reordering the blocks changes
                // the result. A negative value floors to a negative count, and the remainder then
                // moves away from zero rather than towards it.
                OneHundredPoundNotes = (int)Math.Floor(value / 100.0M);
                // The remainder is reduced by the value of the count just set, so this line must
                // follow the assignment above it. This .Value cannot fail here, because the count
                // was assigned a non-null number on the line before.
                value -= ValueOfOneHundredPoundNotes.Value;
            }
            else
                OneHundredPoundNotes = null;

            if (useFiftyPoundNotes)
            {
                FiftyPoundNotes = (int)Math.Floor(value / 50.0M);
                value -= ValueOfFiftyPoundNotes.Value;
            }
            else
                FiftyPoundNotes = null;

            if (useTwentyPoundNotes)
            {
                TwentyPoundNotes = (int)Math.Floor(value / 20.0M);
                value -= ValueOfTwentyPoundNotes.Value;
            }
            else
                TwentyPoundNotes = null;

            if (useTenPoundNotes)
            {
                TenPoundNotes = (int)Math.Floor(value / 10.0M);
                value -= ValueOfTenPoundNotes.Value;
            }
            else
                TenPoundNotes = null;

            if (useFivePoundNotes)
            {
                FivePoundNotes = (int)Math.Floor(value / 5.0M);
                value -= ValueOfFivePoundNotes.Value;
            }
            else
                FivePoundNotes = null;

            if (useTwoPoundCoins)
            {
                TwoPoundCoins = (int)Math.Floor(value / 2.0M);
                value -= ValueOfTwoPoundCoins.Value;
            }
            else
                TwoPoundCoins = null;

            if (useOnePoundCoins)
            {
                // One pound is the unit, so no division is needed here.
                OnePoundCoins = (int)Math.Floor(value);
                value -= ValueOfOnePoundCoins.Value;
            }
            else
                OnePoundCoins = null;

            if (useFiftyPenceCoins)
            {
                FiftyPenceCoins = (int)Math.Floor(value / 0.5M);
                value -= ValueOfFiftyPenceCoins.Value;
            }
            else
                FiftyPenceCoins = null;

            if (useTwentyPenceCoins)
            {
                TwentyPenceCoins = (int)Math.Floor(value / 0.2M);
                value -= ValueOfTwentyPenceCoins.Value;
            }
            else
                TwentyPenceCoins = null;

            if (useTenPenceCoins)
            {
                TenPenceCoins = (int)Math.Floor(value / 0.1M);
                value -= ValueOfTenPenceCoins.Value;
            }
            else
                TenPenceCoins = null;

            if (useFivePenceCoins)
            {
                FivePenceCoins = (int)Math.Floor(value / 0.05M);
                value -= ValueOfFivePenceCoins.Value;
            }
            else
                FivePenceCoins = null;

            if (useTwoPenceCoins)
            {
                TwoPenceCoins = (int)Math.Floor(value / 0.02M);
                value -= ValueOfTwoPenceCoins.Value;
            }
            else
                TwoPenceCoins = null;

            if (useOnePenceCoins)
            {
                OnePenceCoins = (int)Math.Floor(value / 0.01M);
                value -= ValueOfOnePenceCoins.Value;
            }
            else
                OnePenceCoins = null;

            // Whatever is left after the greedy pass is below one unit of the smallest
            // denomination used, or is the whole amount when all flags are false. It is paid by
            // rounding up with the smallest allowed denomination, so TotalValue can exceed the
            // requested amount. For example, 7.03 with only 5 pound notes and 2 pound coins gives
            // one 5 and one 2, then 0.03 left over, which becomes one more 2 pound coin, for a
            // total of 9.00.
            if (value > 0)
            {
                // This chain runs from the smallest denomination up to the largest, the reverse of
                // the greedy pass. The first allowed denomination wins, and its count is already
                // non-null because its flag was true. If every flag is false, nothing is assigned
                // and all counts stay null.
                if (useOnePenceCoins)
                    OnePenceCoins = OnePenceCoins + (int)Math.Ceiling(value / 0.01M);
                else if (useTwoPenceCoins)
                    TwoPenceCoins = TwoPenceCoins + (int)Math.Ceiling(value / 0.02M);
                else if (useFivePenceCoins)
                    FivePenceCoins = FivePenceCoins + (int)Math.Ceiling(value / 0.05M);
                else if (useTenPenceCoins)
                    TenPenceCoins = TenPenceCoins + (int)Math.Ceiling(value / 0.10M);
                else if (useTwentyPenceCoins)
                    TwentyPenceCoins = TwentyPenceCoins + (int)Math.Ceiling(value / 0.20M);
                else if (useFiftyPenceCoins)
                    FiftyPenceCoins = FiftyPenceCoins + (int)Math.Ceiling(value / 0.50M);
                else if (useOnePoundCoins)
                    OnePoundCoins = OnePoundCoins + (int)Math.Ceiling(value);
                else if (useTwoPoundCoins)
                    TwoPoundCoins = TwoPoundCoins + (int)Math.Ceiling(value / 2.0M);
                else if (useFivePoundNotes)
                    FivePoundNotes = FivePoundNotes + (int)Math.Ceiling(value / 5.0M);
                else if (useTenPoundNotes)
                    TenPoundNotes = TenPoundNotes + (int)Math.Ceiling(value / 10.0M);
                else if (useTwentyPoundNotes)
                    TwentyPoundNotes = TwentyPoundNotes + (int)Math.Ceiling(value / 20.0M);
                else if (useFiftyPoundNotes)
                    FiftyPoundNotes = FiftyPoundNotes + (int)Math.Ceiling(value / 50.0M);
                else if (useOneHundredPoundNotes)
                    OneHundredPoundNotes = OneHundredPoundNotes + (int)Math.Ceiling(value / 100.0M);
            }
        }

        public int? OneHundredPoundNotes { get; set; }
        /// <summary>
        /// Each value is null whenever its count is null, because lifted decimal multiplication
        /// propagates null.
        /// </summary>
        public decimal? ValueOfOneHundredPoundNotes { get { return OneHundredPoundNotes * 100M; } }

        public int? FiftyPoundNotes { get; set; }
        public decimal? ValueOfFiftyPoundNotes { get { return FiftyPoundNotes * 50M; } }

        public int? TwentyPoundNotes { get; set; }
        public decimal? ValueOfTwentyPoundNotes { get { return TwentyPoundNotes * 20M; } }

        public int? TenPoundNotes { get; set; }
        public decimal? ValueOfTenPoundNotes { get { return TenPoundNotes * 10M; } }

        public int? FivePoundNotes { get; set; }
        public decimal? ValueOfFivePoundNotes { get { return FivePoundNotes * 5M; } }

        public int? TwoPoundCoins { get; set; }
        public decimal? ValueOfTwoPoundCoins { get { return TwoPoundCoins * 2M; } }

        public int? OnePoundCoins { get; set; }
        public decimal? ValueOfOnePoundCoins { get { return OnePoundCoins; } }

        public int? FiftyPenceCoins { get; set; }
        public decimal? ValueOfFiftyPenceCoins { get { return FiftyPenceCoins * 0.50M; } }

        public int? TwentyPenceCoins { get; set; }
        public decimal? ValueOfTwentyPenceCoins { get { return TwentyPenceCoins * 0.20M; } }

        public int? TenPenceCoins { get; set; }
        public decimal? ValueOfTenPenceCoins { get { return TenPenceCoins * 0.10M; } }

        public int? FivePenceCoins { get; set; }
        public decimal? ValueOfFivePenceCoins { get { return FivePenceCoins * 0.05M; } }

        public int? TwoPenceCoins { get; set; }
        public decimal? ValueOfTwoPenceCoins { get { return TwoPenceCoins * 0.02M; } }

        public int? OnePenceCoins { get; set; }
        public decimal? ValueOfOnePenceCoins { get { return OnePenceCoins * 0.01M; } }

        /// <summary>
        /// Null values count as zero here. This is the amount actually handed over, which may be
        /// above the requested amount because of the round-up step in the constructor.
        /// </summary>
        public decimal TotalValue => ValueOfOneHundredPoundNotes.GetValueOrDefault() + ValueOfFiftyPoundNotes.GetValueOrDefault() + ValueOfTwentyPoundNotes.GetValueOrDefault() + ValueOfTenPoundNotes.GetValueOrDefault() + ValueOfFivePoundNotes.GetValueOrDefault() + ValueOfTwoPoundCoins.GetValueOrDefault() + ValueOfOnePoundCoins.GetValueOrDefault() + ValueOfFiftyPenceCoins.GetValueOrDefault() + ValueOfTwentyPenceCoins.GetValueOrDefault() + ValueOfTenPenceCoins.GetValueOrDefault() + ValueOfFivePenceCoins.GetValueOrDefault() + ValueOfTwoPenceCoins.GetValueOrDefault() + ValueOfOnePenceCoins.GetValueOrDefault();

    }
}
