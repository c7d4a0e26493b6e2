using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Shared parental leave is taken in blocks, by the employee or by the partner: BlockAdded and
    /// BlockRemoved follow the leave's blocks, and ValidateEditOperation checks them before a save.
    /// </summary>
    public partial class SharedParentalLeave
    {
        public SharedParentalLeave()
        {
            Blocks.AssociationChanged += (sender, args) => SharedParentalLeaveBlocks.Raise(this, args, BlockAdded, BlockRemoved);
        }

        public event EventHandler<ItemEventArgs<SharedParentalLeaveBlock>> BlockAdded;

        public event EventHandler<ItemEventArgs<SharedParentalLeaveBlock>> BlockRemoved;

        public bool ValidateEditOperation(ref string message)
        {
            return SharedParentalLeaveBlocks.Validate(Blocks.Select(e => Tuple.Create(e.StartDate, e.EndDate, e.IsPartner)), ActualBirthDate ?? ExpectedBirthDate, "birth", ref message);
        }
    }

    public partial class SharedParentalLeaveForAdoption
    {
        public SharedParentalLeaveForAdoption()
        {
            Blocks.AssociationChanged += (sender, args) => SharedParentalLeaveBlocks.Raise(this, args, BlockAdded, BlockRemoved);
        }

        public event EventHandler<ItemEventArgs<SharedParentalLeaveForAdoptionBlock>> BlockAdded;

        public event EventHandler<ItemEventArgs<SharedParentalLeaveForAdoptionBlock>> BlockRemoved;

        public bool ValidateEditOperation(ref string message)
        {
            return SharedParentalLeaveBlocks.Validate(Blocks.Select(e => Tuple.Create(e.StartDate, e.EndDate, e.IsPartner)), PlacementDate ?? MatchingDate, "placement", ref message);
        }
    }

    internal static class SharedParentalLeaveBlocks
    {
        internal static void Raise<T>(object sender, CollectionChangeEventArgs args, EventHandler<ItemEventArgs<T>> added, EventHandler<ItemEventArgs<T>> removed)
        {
            if (args.Action == CollectionChangeAction.Add)
            {
                added?.Invoke(sender, new ItemEventArgs<T>((T)args.Element));
            }
            else if (args.Action == CollectionChangeAction.Remove)
            {
                removed?.Invoke(sender, new ItemEventArgs<T>((T)args.Element));
            }
        }

        /// <summary>
        /// The blocks (start, end, taken by the partner) must each end on or after their start,
        /// fall within the year after the birth or placement, and not overlap another block of the
        /// same parent.
        /// </summary>
        internal static bool Validate(IEnumerable<Tuple<DateTime, DateTime, bool>> blocks, DateTime eventDate, string eventName, ref string message)
        {
            List<Tuple<DateTime, DateTime, bool>> list = blocks.OrderBy(e => e.Item1).ToList();
            if (list.Any(e => e.Item2 < e.Item1))
            {
                message = "A block of shared parental leave cannot end before it starts.";
                return false;
            }

            if (list.Any(e => e.Item1 < eventDate || e.Item2 >= eventDate.AddYears(1)))
            {
                message = string.Format("Shared parental leave must be taken in the year after the {0} ({1:d MMMM yyyy}).", eventName, eventDate);
                return false;
            }

            if (list.Any(e => list.Any(f => f != e && f.Item3 == e.Item3 && f.Item1 <= e.Item2 && f.Item2 >= e.Item1)))
            {
                message = "Blocks of shared parental leave taken by the same parent cannot overlap.";
                return false;
            }

            return true;
        }
    }
}
