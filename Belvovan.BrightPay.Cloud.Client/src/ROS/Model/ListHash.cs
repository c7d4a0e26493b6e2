using System.Collections.Generic;
using System.Linq;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// A list's hash from its members, so that lists Equals finds equal (SequenceEqual) hash alike.
    /// </summary>
    internal static class ListHash
    {
        internal static int Of<T>(IEnumerable<T> items)
        {
            return items.Aggregate(0, (h, e) => unchecked((h * 31) + (e != null ? e.GetHashCode() : 0)));
        }
    }
}
