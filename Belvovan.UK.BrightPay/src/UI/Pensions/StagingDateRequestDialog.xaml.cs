using System;
using System.ComponentModel;
using System.Windows;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Tpr;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Implements a dialog box that requests the staging date and displays the result.
    /// </summary>
    public partial class StagingDateRequestDialog
    {
        /// <summary>
        /// This stays false while the request is outstanding. Either the Completed or the Error
        /// handler sets it to true.
        /// </summary>
        public static readonly DependencyProperty IsResponseReceivedProperty =
            DependencyProperty.Register(
                    "IsResponseReceived",
                    typeof(bool),
                    typeof(StagingDateRequestDialog)
            );

        /// <summary>
        /// This default text is shown until one of the request handlers replaces it.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                    "Message",
                    typeof(String),
                    typeof(StagingDateRequestDialog),
                    new FrameworkPropertyMetadata("Connecting to the Pensions Regulator...")
            );

        /// <summary>
        /// This stays null when a failed response carries no message.
        /// </summary>
        public static readonly DependencyProperty AdditionalInformationProperty =
            DependencyProperty.Register(
                    "AdditionalInformation",
                    typeof(String),
                    typeof(StagingDateRequestDialog)
            );

        private readonly Employer _employer;
        private readonly StagingDateRequest _request;

        /// <summary>
        /// Initialises a new <see cref="StagingDateRequestDialog"/> object. 
        /// </summary>
        /// <param name="employer">Employer under scrutiny</param>
        public StagingDateRequestDialog(Employer employer)
        {
            // Copy the reference to the employer object
            _employer = employer;

            // Initialise the request object which will perform the task
            _request = new StagingDateRequest(_employer);

            // Subscribe to completed and error events
            _request.Completed += Request_Completed;
            // Both handlers are attached here, before Send runs from Loaded, so the request cannot
            // finish before they are attached.
            _request.Error += Request_Error;

            // Load the XAML layout
            lock (Locks.LoadComponentLock)
            {
                // This uses the same shared lock as other components that load XAML.
                InitializeComponent();
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the request response has been received.
        /// This is a dependency property for which changes are signalled, so WPF will react 
        /// to changes in the value.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the response was received; otherwise, <c>false</c>.
        /// </value>
        public bool IsResponseReceived
        {
            get { return (bool) GetValue(IsResponseReceivedProperty); }
            set { SetValue(IsResponseReceivedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text message that will be displayed on the control
        /// to inform the user of the status of the connection or the result of the request.
        /// This is a dependency property for which changes are signalled, so WPF will react 
        /// to changes in the value.
        /// </summary>
        /// <value>The message to display.</value>
        public string Message
        {
            get { return (string) GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Gets or sets additional information about the request response that will be displayed
        /// on the control.
        /// This is a dependency property for which changes are signalled, so WPF will react 
        /// to changes in the value.
        /// </summary>
        /// <value>The additional information.</value>
        public string AdditionalInformation
        {
            get { return (string)GetValue(AdditionalInformationProperty); }
            set { SetValue(AdditionalInformationProperty, value); }
        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Called when the Window is loaded - start the request to retrieve the staging date.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Remove the event handler as only needs to be called once
            Loaded -= Window_Loaded;

            // Send the request
            _request.Send();
        }

        /// <summary>
        /// Called when the window is closing.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Window_Closing(object sender, CancelEventArgs args)
        {
            // A response that arrives after closing neither updates this dialog nor writes a
            // staging date into the employer.
            _request.Completed -= Request_Completed;
            _request.Error -= Request_Error;
        }

        /// <summary>
        /// Called when the Request method has completed - write the results to the UI.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Request_Completed(object sender, Utilities.ItemEventArgs<StagingDateResponse> args)
        {
            // The response is dereferenced without a null check.
            var response = args.Item;

            // If the response was successful, check if a staging date was returned
            if (response.IsSuccess && response.StagingDate != null)
            {
                // Success requires both the IsSuccess flag and a date. A successful response
                // without a date goes to the failure branch.
                _employer.AeIsExempt = false;
                _employer.AeStagingDate = response.StagingDate;

                // Value is safe here because a non-null date was just assigned. The "d MMMM yyyy"
                // format uses current-culture month names, for example "1 March 2014".
                Message = String.Format(
                        "The Auto Enrolment staging date for {0} (PAYE reference {1}) is {2}.",
                        _employer.Name,
                        _employer.FullPayeReference,
                        _employer.AeStagingDate.Value.ToString("d MMMM yyyy")
                );
                AdditionalInformation = "Your employer details have been updated.";
            }
            else
            {
                // On this path the employer is left as it was before the request.
                Message = String.Format(
                        "The Auto Enrolment staging date for {0} (PAYE reference {1}) could not be determined.",
                        _employer.Name,
                        _employer.FullPayeReference
                );

                // Check if the response contained a message
                if (!String.IsNullOrEmpty(response.Message))
                {
                    // An unknown PAYE reference gets a specific message
                    if (response.Message == "PAYE not found")
                    {
                        // Only an exact, case-sensitive match of the message gets this advice. Any
                        // other text is shown verbatim after "Error: ".
                        AdditionalInformation = "Please check that the employer PAYE reference is correct.";
                    }
                    else
                    {
                        // Set the message
                        AdditionalInformation = String.Format("Error: {0}", response.Message);
                    }
                }
            }

            // Flag that the response has been received
            IsResponseReceived = true;
        }

        /// <summary>
        /// Called when the request method has completed with an error - write the details to the UI.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="args">The event arguments.</param>
        void Request_Error(object sender, Utilities.ItemEventArgs<string> args)
        {
            // The error path never changes the employer.
            Message = "An error occurred connecting to the Pensions Regulator. " +
                      "Please ensure your internet connection is active.";
            // The error text is shown as received, after a fixed prefix.
            AdditionalInformation = String.Format("Error details: {0}", args.Item);

            // Flag that the response has been received
            IsResponseReceived = true;
        }

        #endregion
    }
}
