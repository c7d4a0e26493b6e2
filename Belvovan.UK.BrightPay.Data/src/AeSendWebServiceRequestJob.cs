using Quartz;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Belvovan.UK.BrightPay.Data
{
    #region Send Request Job

    /// <summary>
    /// Job to send and event web service request - used where a reference is needed to the request object and to be guaranteed
    /// that the same object is assigned to the response / error handling.
    /// </summary>
    /// <remarks>
    /// Note that the instance limitation assumes that Quartz is configured for in-process.
    /// </remarks>
    /// <seealso cref="Quartz.IJob" />
    internal class AeSendWebServiceRequestJob : IJob
    {
        /// <summary>
        /// Lock object to serialise access to requests.
        /// </summary>
        static readonly object Lock = new object();

        /// <summary>
        /// The job execution context.
        /// </summary>
        IJobExecutionContext _context;

        #region Job Execution

        /// <summary>
        /// Executes the job to send an event web service request.
        /// </summary>
        /// <param name="context">The job execution context.</param>
        public Task Execute(IJobExecutionContext context)
        {
            // The handler reads this field to find the scheduler entry to clear, so it must be set
            // before the request is sent.
            _context = context;
            // The lock is static, so only one request is sent at a time across every job instance
            // in the process.
            lock (Lock)
            {
                // Retrieve the request to send
                AeWebServiceRequest request = (AeWebServiceRequest)context.Scheduler.Context.Get(context.JobDetail.Key.Name);
                // The console trace runs only under a debugger and takes the first six characters
                // of the job key name, so a shorter name would throw here.
                if (System.Diagnostics.Debugger.IsAttached)
                    Console.WriteLine("\r\nExecuting send [{0}] ({1}) at {2}", request.GetType().Name, request.JobKey.Name.Substring(0, 6), DateTime.UtcNow.ToString("G"));
                // Subscribe to response/error events
                request.ResponseReceived += Request_ResponseReceived;
                // Send the request
                request.Send();
                // Unsubscribe to response/error events
                request.ResponseReceived -= Request_ResponseReceived;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles the request response/error events, ensuring the queued request is cleared from being tracked in the scheduler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">Any additional event argument.</param>
        private void Request_ResponseReceived(object sender, EventArgs args)
        {
            // The scheduler context entry is keyed by the job name, so removing it stops the
            // answered request from being tracked or fetched again.
            _context.Scheduler.Context.Remove(_context.JobDetail.Key.Name);
        }

        #endregion Job Execution
    }
    #endregion Send Request Job
}
