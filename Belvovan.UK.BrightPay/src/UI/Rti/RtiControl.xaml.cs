using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Rti
{
    /// <summary>
    /// The RTI screen: the employer's FPS, EPS, NVR and EXB submissions, newest first, and the one
    /// selected.
    /// </summary>
    public partial class RtiControl : GatewaySubmissionsUserControl, INavigationPathHandler
    {
        public RtiControl()
        {
            InitializeComponent();
        }

        protected override bool IsAccepted(GatewaySubmission submission)
        {
            // The CIS submissions are listed on the CIS screen.
            return submission.Type != GatewaySubmissionType.Cis300 && submission.Type != GatewaySubmissionType.CisReq;
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Rti" alone leaves the screen as it is; "Rti/Submission[Id=5]" shows submission 5.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (!instruction.HasParameter("Id") || !long.TryParse(instruction["Id"], out long id))
                return;

            GatewaySubmission submission = ((ObservableCollection<GatewaySubmission>) ViewSource.Source).FirstOrDefault(e => e.Id == id);
            GatewaySubmissionControl.DataContext = submission;
            ListBox.SelectionChanged -= ListBox_SelectionChanged;
            ListBox.SelectedItem = submission;
            ListBox.SelectionChanged += ListBox_SelectionChanged;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (!(ListBox.SelectedItem is GatewaySubmission submission))
                return;

            // A navigation refused by an unsaved screen puts the previous selection back.
            this.FindNavigator().Navigate(Dispatcher, $"Rti/Submission[Id={submission.Id}]", args, ListBox_SelectionChanged);
        }
    }
}
