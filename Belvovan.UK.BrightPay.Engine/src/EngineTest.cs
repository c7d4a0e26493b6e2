/*
 * Drives one gateway submission from the console. Run calls SendTestRTISubmission, which opens the
 * data file through Mechanic.LoadEntities and sets the employer's sender ID and password. It then
 * loads the submission XML from a fixed file, hooks the progress handlers, attaches the submission
 * to the context and calls Send. The handlers only write what they receive to the console.
 */
namespace Belvovan.UK.BrightPay.Engine
{
    using System;
    using System.Data.Entity;
    using System.IO;
    using System.Text;
    using Belvovan.UK.BrightPay.Data;
    using Belvovan.Utilities;

    public class EngineTest
    {
        public EngineTest(string inputFile)
        {
            this.InputFile = inputFile;
            Console.WriteLine("EngineTest object created");
        }

        public string InputFile { get; set; }

        public void Run()
        {
            this.SendTestRTISubmission();
        }

        public void SendTestRTISubmission()
        {
            Console.WriteLine("Running SendTestRTISubmission");

            Entities BPData = Mechanic.LoadEntities(this.InputFile);
            BPData.Employer.HmrcSenderId = "YOUR_SENDER_ID";
            BPData.Employer.HmrcPassword = "YOUR_PASSWORD";

            GatewaySubmission submission = new GatewaySubmission();

            string data = string.Empty;

            // The path is resolved against the process's working directory, not against InputFile.
            // If the file is missing, StreamReader throws, and when launched from Launcher the
            // exception lands in its catch.
            using (StreamReader reader = new StreamReader("./SubmissionTest.bpuk14.xml", System.Text.Encoding.UTF8))
            {
                data = reader.ReadToEnd();
            }

            submission.Xml = data;

            // The handler is attached after Xml is set, so any change event from that assignment
            // is not seen here.
            submission.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.submission_PropertyChanged);

            BPData.SendingGatewaySubmission += new EventHandler<ItemEventArgs<GatewaySubmission>>(this.entities_SendingRtiSubmission);
            BPData.FinishedSendingGatewaySubmission += new EventHandler<FinishedSendingGatewaySubmissionEventArgs>(this.entities_FinishedSendingRtiSubmission);

            // The submission is sent from the data file's context, which raises the events above
            // and gives the employer's credentials.
            BPData.GatewaySubmissions.AddObject(submission);

            submission.Send();

            // Nothing here waits for a reply, and later progress shows up only through the
            // handlers.
            Console.WriteLine("Waiting for response to SendTestRTISubmission request...");
        }

        private void entities_FinishedSendingRtiSubmission(object sender, FinishedSendingGatewaySubmissionEventArgs e)
        {
            Console.WriteLine("Finished sending RTI submission : {0}", e.Submission);
        }

        private void entities_SendingRtiSubmission(object sender, ItemEventArgs<GatewaySubmission> e)
        {
            Console.WriteLine("Sending RTI submission : {0}", e.Item);
        }

        private void submission_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property named in the event is looked up by reflection on the sender so that its
            // current value can be printed.
            Console.WriteLine("Submission property changed {0} : {1}", e.PropertyName, sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null));
        }
    }
}
