/*
 * Models a decimal range whose two ends can each be inclusive or exclusive, defaulting to zero up
 * to decimal.MaxValue with both ends inclusive. Contains tests whether a value lies in the range.
 * GetQuantity returns how much of a value falls inside it, capped at Size. MultipliedBy scales the
 * limits but leaves the decimal.MinValue and decimal.MaxValue limits unchanged, so an open-ended
 * band stays open-ended. The static factories name the common limit and exclusivity combinations.
 */
namespace Belvovan.IE.Workings
{
	public class Band
  {
    private static readonly decimal MinValue = decimal.Zero;
    private static readonly decimal MaxValue = decimal.MaxValue;



    public static Band All = new Band();



    public decimal  LowerLimit               { get; set; }
    public decimal  UpperLimit               { get; set; }
    public bool     IsLowerLimitExclusive    { get; set; }
    public bool     IsUpperLimitExclusive    { get; set; }
    /// <summary>
    /// Plain difference, ignoring exclusivity; for the default band it is decimal.MaxValue.
    /// </summary>
    public decimal  Size
    {
      get
      {
        return UpperLimit - LowerLimit;
      }
    }



    public Band() : this(decimal.Zero, decimal.MaxValue, false, false)
    {
    }

    public Band(decimal lowerLimit) : this(lowerLimit, decimal.MaxValue, false, false)
    {
    }

    public Band(decimal lowerLimit, decimal upperLimit) : this(lowerLimit, upperLimit, false, false)
    {
    }

    public Band(decimal lowerLimit, decimal upperLimit, bool isLowerLimitExclusive, bool isUpperLimitExclusive)
    {
      this.LowerLimit            = lowerLimit;
      this.UpperLimit            = upperLimit;
      this.IsLowerLimitExclusive = isLowerLimitExclusive;
      this.IsUpperLimitExclusive = isUpperLimitExclusive;
    }



    /// <summary>
    /// The inclusive/exclusive flag on each end switches between a strict and a non-strict
    /// comparison.
    /// </summary>
    public bool Contains(decimal value)
    {
      if (IsLowerLimitExclusive ? value > LowerLimit : value >= LowerLimit)
        if (IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit) return true;
      return false;
    }

    /// <summary>
    /// Returns the part of value between LowerLimit and UpperLimit: for 100–200, 50 gives 0, 150
    /// gives 50 and 250 gives Size, 100. A value equal to an exclusive limit lands on the branch
    /// that gives the same number anyway.
    /// </summary>
    public decimal GetQuantity(decimal value)
    {
      if (IsLowerLimitExclusive ? value <= LowerLimit : value < LowerLimit) return 0m;
      if (IsUpperLimitExclusive ? value < UpperLimit : value <= UpperLimit) return value - LowerLimit;
      return Size;
    }

    /// <summary>
    /// A limit equal to decimal.MinValue or decimal.MaxValue is carried over unchanged rather than
    /// multiplied. When n is 1 this same instance is returned, so changing the result also changes
    /// this band.
    /// </summary>
    public Band MultipliedBy(decimal n)
    {
      if (n == 1m) return this;

      return new Band(
        LowerLimit == decimal.MinValue ? decimal.MinValue : LowerLimit == decimal.MaxValue ? decimal.MaxValue : LowerLimit * n,
        UpperLimit == decimal.MinValue ? decimal.MinValue : UpperLimit == decimal.MaxValue ? decimal.MaxValue : UpperLimit * n,
        IsLowerLimitExclusive,
        IsUpperLimitExclusive
      );
    }



    /// <summary>
    /// Compares all four fields; a null band throws NullReferenceException.
    /// </summary>
    public bool Equals(Band band)
    {
      return
        this.LowerLimit            == band.LowerLimit &&
        this.UpperLimit            == band.UpperLimit &&
        this.IsLowerLimitExclusive == band.IsLowerLimitExclusive &&
        this.IsUpperLimitExclusive == band.IsUpperLimitExclusive
      ;
    }

    public Band Clone()
    {
      return new Band(LowerLimit, UpperLimit, IsLowerLimitExclusive, IsUpperLimitExclusive);
    }



    public static Band From(decimal from)
    {
      return new Band(from, decimal.MaxValue, false, false);
    }

    public static Band FromEx(decimal from)
    {
      return new Band(from, decimal.MaxValue, true, false);
    }

    public static Band To(decimal to)
    {
      return new Band(decimal.Zero, to, false, false);
    }

    public static Band ToEx(decimal to)
    {
      return new Band(decimal.Zero, to, false, true);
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
  }
}
