using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Batch
{
    /// <summary>
    /// One operation run over the selected targets (the recent files) one after another, in their
    /// Order: for ISendGatewaySubmissionsTaskTarget (the Type by default) each file's submissions
    /// that are ready to send are sent to the gateway; for ITestTaskTarget each target waits its
    /// test delays. Cancel stops the target under way (a submission being sent is cancelled and
    /// stays ready to send) and leaves the rest cancelled; Reset makes it ready to run again.
    /// </summary>
    public class BatchOperation : INotifyPropertyChanged, IDisposable
    {
        private readonly List<IBatchTaskTarget> _targets;
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;
        private Type _type = typeof(ISendGatewaySubmissionsTaskTarget);
        private BatchOperationState _state;
        private CancellationTokenSource _cancellation;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The targets are ready (which of them can be selected is known); raised through the
        /// synchronisation context of the thread that made the operation, once it is free.
        /// </summary>
        public event EventHandler Initialised;

        public event EventHandler<ItemEventArgs<IBatchTaskTarget>> TargetCompleted;

        public BatchOperation(IEnumerable<IBatchTaskTarget> targets)
        {
            _targets = targets.ToList();
            foreach (IBatchTaskTarget target in _targets)
            {
                target.IsSelectedChanged += Target_IsSelectedChanged;
            }

            Initialise();
            Post(() => Initialised?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// The target interface the operation's task needs.
        /// </summary>
        public Type Type
        {
            get => _type;
            set
            {
                _type = value;
                Initialise();
                OnPropertyChanged(nameof(Type));
            }
        }

        public BatchOperationState State
        {
            get => _state;
            private set
            {
                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        public int SelectableTargetCount => _targets.Count(e => e.IsSelectable);

        public int SelectedTargetCount => _targets.Count(e => e.IsSelectable && e.IsSelected);

        public bool HasSelectedTargets => SelectedTargetCount > 0;

        public async Task Execute()
        {
            _cancellation = new CancellationTokenSource();
            CancellationToken token = _cancellation.Token;
            State = BatchOperationState.Executing;

            foreach (IBatchTaskTarget target in _targets.Where(e => !e.IsSelectable || !e.IsSelected))
            {
                target.Status = BatchTaskStatus.Skip;
            }

            List<IBatchTaskTarget> selected = _targets.Where(e => e.IsSelectable && e.IsSelected).OrderBy(e => e.Order).ToList();
            foreach (IBatchTaskTarget target in selected)
            {
                target.Status = BatchTaskStatus.Waiting;
            }

            foreach (IBatchTaskTarget target in selected)
            {
                if (token.IsCancellationRequested)
                {
                    target.Status = BatchTaskStatus.Cancelled;
                    continue;
                }

                target.Status = BatchTaskStatus.IndeterminateProcessing;
                try
                {
                    await Task.Run(() => Run(target, token));
                    target.Status = token.IsCancellationRequested ? BatchTaskStatus.Cancelled : BatchTaskStatus.Complete;
                }
                catch (Exception exception)
                {
                    target.Status = BatchTaskStatus.Error;
                    target.AdditionalInformation = exception.Message;
                }

                if (target.Status == BatchTaskStatus.Complete)
                {
                    TargetCompleted?.Invoke(this, new ItemEventArgs<IBatchTaskTarget>(target));
                }
            }

            State = token.IsCancellationRequested ? BatchOperationState.Cancelled : BatchOperationState.Complete;
        }

        public void Cancel()
        {
            _cancellation?.Cancel();
        }

        public void Reset()
        {
            Initialise();
            State = BatchOperationState.Ready;
        }

        public void Dispose()
        {
            Cancel();
            foreach (IBatchTaskTarget target in _targets)
            {
                target.IsSelectedChanged -= Target_IsSelectedChanged;
            }
        }

        /// <summary>
        /// A target can be selected when it is of the operation's type and its file is there.
        /// </summary>
        private void Initialise()
        {
            foreach (IBatchTaskTarget target in _targets)
            {
                target.IsSelectable = _type.IsInstanceOfType(target) && (!(target is IFileTaskTarget fileTarget) || File.Exists(fileTarget.FilePath));
                target.Reset();
            }
        }

        private void Run(IBatchTaskTarget target, CancellationToken token)
        {
            if (_type == typeof(ITestTaskTarget))
            {
                ITestTaskTarget testTarget = (ITestTaskTarget)target;
                target.Status = BatchTaskStatus.DeterminateProcessing;
                for (; testTarget.TestDelayIndex < (testTarget.TestDelay?.Length ?? 0) && !token.IsCancellationRequested; testTarget.TestDelayIndex++)
                {
                    token.WaitHandle.WaitOne(testTarget.TestDelay[testTarget.TestDelayIndex]);
                    target.Progress = 100.0 * (testTarget.TestDelayIndex + 1) / testTarget.TestDelay.Length;
                }

                return;
            }

            SendGatewaySubmissions((ISendGatewaySubmissionsTaskTarget)target, token);
        }

        /// <summary>
        /// Sends the file's submissions that are ready to send, oldest first, each waiting for the
        /// gateway's answer, and saves the file after each.
        /// </summary>
        private static void SendGatewaySubmissions(ISendGatewaySubmissionsTaskTarget target, CancellationToken token)
        {
            using (Entities entities = Entities.FromFile(target.FilePath))
            {
                List<GatewaySubmission> submissions = entities.GatewaySubmissions.Where(e => e.Status == GatewaySubmissionStatus.ReadyToSend).OrderBy(e => e.DateCreated).ToList();
                target.Status = BatchTaskStatus.DeterminateProcessing;
                foreach (GatewaySubmission submission in submissions)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    target.Description = "Sending " + submission.Description;
                    using (ManualResetEventSlim finished = new ManualResetEventSlim())
                    {
                        EventHandler<FinishedSendingGatewaySubmissionEventArgs> handler = (sender, args) => finished.Set();
                        entities.FinishedSendingGatewaySubmission += handler;
                        using (token.Register(submission.Cancel))
                        {
                            submission.Send();
                            finished.Wait();
                        }

                        entities.FinishedSendingGatewaySubmission -= handler;
                    }

                    if (submission.Status == GatewaySubmissionStatus.Accepted)
                    {
                        target.NumberOfSubmissionsSent++;
                    }

                    entities.SaveChanges();
                    target.Progress = 100.0 * (submissions.IndexOf(submission) + 1) / submissions.Count;
                }
            }

            target.OnComplete();
        }

        private void Target_IsSelectedChanged(object sender, EventArgs args)
        {
            OnPropertyChanged(nameof(HasSelectedTargets));
        }

        private void Post(Action action)
        {
            if (_synchronizationContext != null)
            {
                _synchronizationContext.Post(state => action(), null);
            }
            else
            {
                action();
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
