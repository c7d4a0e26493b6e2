namespace Belvovan.UK.GovTalk.UI
{
    using System;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Belvovan.UK.GovTalk.Definitions.Hmrc;
    using Belvovan.Windows;

    /// <summary>
    /// Takes the sender's credentials and sends the Message to the gateway on a worker thread,
    /// showing each step. Started is raised on the UI thread; CredentialsChanged, Completed and
    /// CompletedWithErrors may be raised from the worker thread.
    /// </summary>
    public partial class SubmissionControl : UserControl
    {
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register(
                "State", typeof(SubmissionState), typeof(SubmissionControl), new PropertyMetadata(SubmissionState.Uninitialised, (d, e) => ((SubmissionControl)d).UpdateSteps()));

        private readonly StringBuilder _log = new StringBuilder();
        private Message _message;

        public event EventHandler<CredentialsChangedEventArgs> CredentialsChanged;
        public event EventHandler Started;
        public event EventHandler Completed;
        public event EventHandler CompletedWithErrors;

        public SubmissionControl()
        {
            InitializeComponent();
        }

        public SubmissionState State
        {
            get { return (SubmissionState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Everything sent and received for the current message, with any errors.
        /// </summary>
        public string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        /// <summary>
        /// Setting another message (or null) cancels any exchange still running for the last one.
        /// </summary>
        public Message Message
        {
            get
            {
                return _message;
            }

            set
            {
                if (_message != null)
                {
                    _message.Cancel();
                    _message.DataTransferred -= Message_DataTransferred;
                    _message.Error -= Message_Error;
                }

                _message = value;

                lock (_log)
                {
                    _log.Clear();
                }

                ErrorTextBlock.Text = null;

                if (_message != null)
                {
                    _message.DataTransferred += Message_DataTransferred;
                    _message.Error += Message_Error;

                    SenderTypeComboBox.ItemsSource = _message.GetAllowedSenderTypes();
                    SenderTypeComboBox.SelectedItem = _message.GetSenderType();
                    SenderIdTextBox.Text = _message.GovTalkMessage.Header.SenderDetails.IDAuthentication.SenderID;
                    PasswordBox.Password = _message.GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Value;
                }

                State = _message == null ? SubmissionState.Uninitialised : SubmissionState.Idle;
            }
        }

        private void UpdateSteps()
        {
            var state = State;
            var step = state == SubmissionState.Sending || state == SubmissionState.ErrorSending ? 0
                : state == SubmissionState.Receiving || state == SubmissionState.ErrorReceiving ? 1
                : state == SubmissionState.Confirming || state == SubmissionState.ErrorConfirming ? 2
                : state == SubmissionState.Completed ? 3 : -1;
            var isError = state == SubmissionState.ErrorSending || state == SubmissionState.ErrorReceiving || state == SubmissionState.ErrorConfirming;
            var stepControls = new[] { SendingStepControl, ReceivingStepControl, ConfirmingStepControl };

            for (var i = 0; i < stepControls.Length; i++)
            {
                stepControls[i].State = step < 0 || i > step ? StepState.Idle : i < step ? StepState.Success : isError ? StepState.Error : StepState.Active;
            }
        }

        #region Message

        private void Message_DataTransferred(object sender, DataTransferEventArgs args)
        {
            lock (_log)
            {
                _log.AppendLine(String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", args.DateTime, args.IsSend ? "Sent" : "Received"));
                _log.AppendLine(args.Message.XmlDocument.OuterXml);
                _log.AppendLine();
            }

            if (args.IsSend)
            {
                var function = args.Message.GovTalkMessage.Header.MessageDetails.Function;
                var qualifier = args.Message.GovTalkMessage.Header.MessageDetails.Qualifier;
                var state = function == Definitions.Function.delete ? SubmissionState.Confirming
                    : qualifier == Definitions.Qualifier.poll ? SubmissionState.Receiving : SubmissionState.Sending;
                Dispatcher.BeginInvoke(new Action(() => State = state));
            }
        }

        /// <summary>
        /// Errors the gateway reports leave the last step failed; a communication error fails the
        /// step in progress.
        /// </summary>
        private void Message_Error(object sender, ErrorEventArgs args)
        {
            var information = args.Information ?? (args.Exception != null ? args.Exception.Message : null);

            if (args.ErrorType == ErrorType.MissingCredentials)
            {
                information = "Enter the sender type, user ID and password.";
            }

            lock (_log)
            {
                _log.AppendLine(String.Format("{0:yyyy-MM-dd HH:mm:ss} Error {1}", DateTime.Now, args.ErrorType));
                _log.AppendLine(information);
                _log.AppendLine();
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                ErrorTextBlock.Text = information;

                if (args.ErrorType == ErrorType.MissingCredentials)
                    State = SubmissionState.Idle;
                else if (args.ErrorType != null)
                    State = SubmissionState.ErrorConfirming;
                else
                    State = State == SubmissionState.Receiving ? SubmissionState.ErrorReceiving : State == SubmissionState.Confirming ? SubmissionState.ErrorConfirming : SubmissionState.ErrorSending;
            }));
        }

        #endregion

        #region Commands

        private void Start_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _message != null && State == SubmissionState.Idle;
        }

        private void Retry_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _message != null && (State == SubmissionState.ErrorSending || State == SubmissionState.ErrorReceiving || State == SubmissionState.ErrorConfirming);
        }

        /// <summary>
        /// Credentials edited here are given to the message, and CredentialsChanged lets the owner
        /// keep them.
        /// </summary>
        private void Start_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var message = _message;
            var senderType = SenderTypeComboBox.SelectedItem as SenderType?;
            var authentication = message.GovTalkMessage.Header.SenderDetails.IDAuthentication;

            if (senderType != null && (senderType != message.GetSenderType() || SenderIdTextBox.Text != authentication.SenderID || PasswordBox.Password != authentication.Authentication.Value))
            {
                message.SetCredentials(senderType.Value, SenderIdTextBox.Text, PasswordBox.Password);
                CredentialsChanged?.Invoke(this, new CredentialsChangedEventArgs(senderType.Value, SenderIdTextBox.Text, PasswordBox.Password));
            }

            ErrorTextBlock.Text = null;
            State = SubmissionState.Sending;
            Started?.Invoke(this, EventArgs.Empty);

            ThreadPool.QueueUserWorkItem(state =>
            {
                if (message.Send())
                {
                    Dispatcher.Invoke(new Action(() => State = SubmissionState.Completed));
                    Completed?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    CompletedWithErrors?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _message != null && (State == SubmissionState.Sending || State == SubmissionState.Receiving || State == SubmissionState.Confirming);
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            _message.Cancel();
            State = SubmissionState.Idle;
        }

        private void ShowLog_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _message != null && Log.Length > 0;
        }

        private void ShowLog_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            new MessageWithLogDialog { Title = "Log", Message = "Messages exchanged with HMRC.", Log = Log, Owner = Window.GetWindow(this) }.ShowDialog();
        }

        #endregion
    }
}
