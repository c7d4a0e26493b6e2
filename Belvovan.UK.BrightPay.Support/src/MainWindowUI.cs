using System.Collections.Generic; // For List
using System.Linq;                // For LINQ operations

namespace Belvovan.UK.BrightPay.Support
{
    /// <summary>
    /// Holds no state or members; instances carry no data or behaviour.
    /// </summary>
    public class MainWindowUI
    {
    }
}
