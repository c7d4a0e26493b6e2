using System;
using Quartz;
using Quartz.Impl;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A request to a pension provider's web service. It is sent at once (Send) or queued (SendAsync), in which case
    /// the scheduler's AeSendWebServiceRequestJob sends it in the background; either way the answer is processed into
    /// the records it concerns, then ResponseReceived and the owner's WebServiceResponseProcessed are raised.
    /// </summary>
    public abstract class AeWebServiceRequest : AeWebServiceMessageWrapper
    {
        private static readonly object SchedulerLock = new object();
        private static IScheduler _scheduler;

        protected AeWebServiceRequest(AeWebServiceMessage message)
            : base(message)
        {
        }

        protected AeWebServiceRequest(AeWebServiceThread thread)
            : base(thread)
        {
            if (IsStartOfThreadRequest)
            {
                thread.StartRequest = this;
            }
        }

        protected AeWebServiceRequest(AeAccount account, AeWebServiceThreadType type)
            : this(new AeWebServiceThread { Account = account, Type = type })
        {
        }

        protected AeWebServiceRequest(AeContributionsSubmission submission)
            : this(new AeWebServiceThread { Account = submission.Account, Submission = submission, Type = AeWebServiceThreadType.ContributionsSubmission })
        {
        }

        public override bool IsRequest => true;

        public AeWebServiceRequestStatus Status
        {
            get => (AeWebServiceRequestStatus)Convert.ToInt32(GetAttribute("Status") ?? 0);
            set => SetAttribute("Status", value);
        }

        /// <summary>
        /// Whether the status the last answer gave may still change before the exchange is over.
        /// </summary>
        public bool IsStatusChangeProvisional { get; protected set; }

        /// <summary>
        /// The key of the job that sends the request, and of the request in the scheduler's context.
        /// </summary>
        public JobKey JobKey { get; } = new JobKey(Guid.NewGuid().ToString("N"));

        public event EventHandler ResponseReceived;

        /// <summary>
        /// Sends the request and processes the answer.
        /// </summary>
        public abstract void Send();

        /// <summary>
        /// Queues the request to be sent by the scheduler, which is made and started on first use.
        /// </summary>
        public void SendAsync()
        {
            Status = AeWebServiceRequestStatus.Sent;
            lock (SchedulerLock)
            {
                if (_scheduler == null)
                {
                    _scheduler = new StdSchedulerFactory().GetScheduler().GetAwaiter().GetResult();
                    _scheduler.Start().GetAwaiter().GetResult();
                }
            }

            _scheduler.Context.Put(JobKey.Name, this);
            // A request sent again (a poll) may find its last job not yet cleared from the scheduler: it is replaced.
            _scheduler.ScheduleJob(JobBuilder.Create<AeSendWebServiceRequestJob>().WithIdentity(JobKey).Build(), new[] { TriggerBuilder.Create().StartNow().Build() }, true).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Whether the provider can be asked again for the answer of the request (a provider whose web service the
        /// project names no such call for cannot).
        /// </summary>
        public virtual bool IsPollable => false;

        /// <summary>
        /// Asks the provider again for the answer of the request.
        /// </summary>
        public virtual void Poll()
        {
            throw new NotSupportedException();
        }

        protected virtual void InitialiseAttributes()
        {
        }

        /// <summary>
        /// Called by a request once its content is made.
        /// </summary>
        protected void OnInitialised()
        {
            InitialiseAttributes();
        }

        /// <summary>
        /// Makes the request ready to be sent again.
        /// </summary>
        internal virtual void Reset()
        {
            Status = AeWebServiceRequestStatus.Unknown;
        }

        /// <summary>
        /// Tells the request's listeners, and the account or submission that made the exchange, that an answer was
        /// processed.
        /// </summary>
        protected void OnResponseReceived()
        {
            ResponseReceived?.Invoke(this, EventArgs.Empty);
            AeWebServiceResponseProcessedEventArgs args = new AeWebServiceResponseProcessedEventArgs(Thread.StartRequest ?? this, this);
            Thread.Account?.OnWebServiceResponseProcessed(args);
            Thread.Submission?.OnWebServiceResponseProcessed(args);
        }
    }
}
