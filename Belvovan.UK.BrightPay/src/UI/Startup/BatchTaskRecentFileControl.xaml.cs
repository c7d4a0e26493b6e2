/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Startup
{
   /// <summary>
   /// Interaction logic for BatchTaskRecentFileControl.xaml
   /// </summary>
   public partial class BatchTaskRecentFileControl : UserControl
   {
      public BatchTaskRecentFileControl ()
      {
         InitializeComponent ();
      }
   }
}
