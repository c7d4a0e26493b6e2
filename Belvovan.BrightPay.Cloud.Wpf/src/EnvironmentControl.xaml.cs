/*
 * Makes the application's shared cloud client the data context of this user control, so its
 * bindings read from that client.
 */
using System.Net.NetworkInformation;


using System.Windows;
using System.Windows.Controls;

using Belvovan;
using Belvovan.BrightPay.Cloud.Client.Async;


namespace Belvovan.BrightPay.Cloud.Wpf
{
  public partial class EnvironmentControl : UserControl
  {
    public EnvironmentControl()
    {
      // This is set before InitializeComponent so bindings resolve against the client straight
      // away. The cast throws if the application does not implement IApplicationWithCloudClient.
      DataContext = ((IApplicationWithCloudClient)Application.Current).CloudClient;

      InitializeComponent();
    }
  }

}
