using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.PayrollRequests
{
	/// <summary>
	/// Handles the polling of BrightPay Cloud for incoming requests.
	/// </summary>
	public class PayrollRequestService
	{
		private PayrollRequestServiceMode Mode = PayrollRequestServiceMode.WindowsService;
		/// <summary>
		/// Set by Stop on the caller's thread and read by the worker loop, and passed by reference
		/// to ThreadService.Pause so a stop can end the wait between polls.
		/// </summary>
		private bool bIsStopped = false;
		private const int loopPeriodSeconds = 10;

		/// <summary>
		/// Shared between the polling thread, which adds downloaded requests, and the application
		/// thread calling ProcessRequests, which takes them out, so every access must hold a lock
		/// on this list.
		/// </summary>
		private List<ClientPayrollRequestItem> pendingRequests = new List<ClientPayrollRequestItem>();

		private Thread workerThread = null;

		public PayrollRequestService (PayrollRequestServiceMode mode)
		{
			Mode = mode;
		}

		/// <summary>
		/// Start the asynchronous polling thread
		/// </summary>
		public void Start()
		{
			// A second call to Start does nothing while a worker exists, so only one polling
			// thread ever runs for this instance.
			if (workerThread == null)
			{
				workerThread = new Thread(new ThreadStart (ProcessPayrollWorker));
				workerThread.Start();
			}
		}

		/// <summary>
		/// Stop the asynchronous polling thread
		/// </summary>
		public void Stop()
		{
			bIsStopped = true;
			if (workerThread != null)
            {
                // Blocks until the current poll or pause returns, so a download in progress
                // finishes before Stop returns.
                workerThread.Join();
            }
        }

		/// <summary>
		/// Retrieve a list of the currently stored requests that are pending for the specified payroll
		/// </summary>
		/// <param name="sCloudPayrollID"></param>
		/// <returns></returns>
		List<ClientPayrollRequestItem> GetPendingRequests (string sCloudPayrollID)
		{
			List<ClientPayrollRequestItem> list = null;

			lock (pendingRequests)
			{
				if (pendingRequests.Count > 0)
				{
					// Retrieve the requests for the payroll
					list = pendingRequests.Where (r => r.PayrollID == sCloudPayrollID).ToList();

					// Manually remove all the entries we have retrieved, so we will not process them again
					foreach (ClientPayrollRequestItem entry in list)
					{
						// Removal happens under the same lock as the selection, so a request is
						// handed out at most once even if the poller adds more meanwhile.
						pendingRequests.Remove (entry);
					}
				}
				else
				{
					list = new List<ClientPayrollRequestItem>();
				}
			}
			return list;
		}

		/// <summary>
		/// Add a request to the end of the pending request list
		/// </summary>
		/// <param name="request"></param>
		void QueuePendingRequest (ClientPayrollRequestItem request)
		{
			lock (pendingRequests)
			{
				// Do not add duplicates
				if (pendingRequests.Where (r => r.RequestID == request.RequestID).Count() == 0)
				{
					pendingRequests.Add (request);
				}
			}
		}

		/// <summary>
		/// Update the sequence number of the most recently downloaded pending request
		/// </summary>
		/// <param name="sCloudPayrollID"></param>
		/// <param name="sequence"></param>
		void SetCurrentPendingRequestSequence (string sCloudPayrollID, long sequence)
		{
			// When the payroll has no open context the sequence is not saved, and the next poll
			// starts from the old sequence and downloads the same batch again.
			IContext context = CloudService.GetContextForPayroll (sCloudPayrollID);
			if (context != null)
			{
				// Assigns only on a real change, so an unchanged sequence leaves the employer
				// record untouched.
				if (context.Employer.CloudRequestSequence != sequence)
					context.Employer.CloudRequestSequence = sequence;
			}
		}

		/// <summary>
		/// Retrieve the sequence number of the most recently download pending request for the specified payroll
		/// </summary>
		/// <param name="sCloudPayrollID"></param>
		/// <returns></returns>
		long GetCurrentPendingRequestSequence (string sCloudPayrollID)
		{
			// Zero is the starting point when the payroll has no open context, so the download
			// then asks for requests from the beginning.
			long sequence = 0;
			IContext context = CloudService.GetContextForPayroll (sCloudPayrollID);
			if (context != null)
				sequence = context.Employer.CloudRequestSequence;
			return sequence;
		}
		
		/// <summary>
		/// Retrieve a list of the payrolls present in the open payrolls folder.
		/// </summary>
		/// <returns></returns>
		List<CloudPayrollInfo> GetCloudPayrolls()
		{
			List<CloudPayrollInfo> list = new List<CloudPayrollInfo>();

			if (FileService.FolderExists (FolderConstants.CloudPayrollsFolderPath))
			{
				string[] payrollFiles = Directory.GetFiles (FolderConstants.CloudPayrollsFolderPath, "*.cloudinfo");
				foreach (string sInfoFilePath in payrollFiles)
				{
					// A single unreadable info file is reported and skipped, leaving the remaining
					// payrolls in the list.
					try
					{
						list.Add (BrightPayCloudHelper.LoadCloudPayrollInfoFromPath (sInfoFilePath));
					}
					catch (Exception ex)
					{
						HandleException (ex, "Error opening payroll information file", sInfoFilePath);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Thread worker method. Every 10 seconds, the list of open payrolls is retrieved and all those connected to Cloud are processed.
		/// </summary>
		void ProcessPayrollWorker()
		{
			try
			{
				while (!bIsStopped)
				{
					// An error on one pass is reported and the loop carries on, so one failing
					// poll does not stop the service.
					try
					{
						if (CloudApplicationInfo.Exists)
							ProcessPayrolls();
					}
					catch (Exception ex)
					{
						HandleException (ex, "An error occurred in PayrollRequestService when processing a payroll");
					}
					// 10 seconds times 1000 gives a 10000 ms wait between passes.
					ThreadService.Pause (loopPeriodSeconds * 1000, ref bIsStopped);
				}
			}
			catch (Exception ex)
			{
				HandleException (ex, "An error occurred in the PayrollRequestService");
			}
		}

		/// <summary>
		/// Process all the payroll files contained in the open payrolls folder
		/// </summary>
		void ProcessPayrolls ()
		{
			List<CloudPayrollInfo> list = GetPayrollsToProcess();
			foreach (CloudPayrollInfo info in list)
			{
				ProcessPayroll (info);
			}
		}

		/// <summary>
		/// Carry out the polling operation for the specified payroll.
		/// </summary>
		/// <param name="cloudPayrollInfo"></param>
		void ProcessPayroll (CloudPayrollInfo cloudPayrollInfo)
		{
			try
			{
				switch (Mode)
				{
					// In Windows service mode the payrolls are found but nothing is downloaded for
					// them.
					case PayrollRequestServiceMode.WindowsService:
						break;
					case PayrollRequestServiceMode.BrightPay:
						ProcessPayroll_RunningInBrightPay (cloudPayrollInfo);
						break;
				}
			}
			catch (Exception ex)
			{
				HandleException (ex, "An error occurred when processing requests for a payroll", cloudPayrollInfo);
			}
		}

		/// <summary>
		/// Download the pending requests for a payroll that is open in BrightPay.
		/// </summary>
		/// <param name="cloudPayrollInfo"></param>
		void ProcessPayroll_RunningInBrightPay (CloudPayrollInfo cloudPayrollInfo)
		{
			// Caps one payroll at 5 batches per pass so a long backlog does not hold up the other
			// payrolls; what is left is fetched on the next pass.
			int iMaxDownloads = 5;
			int iDownloadLoopCount = 0;
			PayrollRequestProcessor processor = null;

			// Poll until the download is finished or 5 batches have been downloaded
			while (bIsStopped == false && iDownloadLoopCount < iMaxDownloads)
            {
                iDownloadLoopCount++;
                processor = new PayrollRequestProcessor();
				processor.SetProperties (cloudPayrollInfo);

				// Retrieve the sequence number for the most recently downloaded request
				long sequence = GetCurrentPendingRequestSequence (cloudPayrollInfo.CloudPayrollID);

				// Download the next batch of requests, including completed requests
				ClientGetPayrollRequestsInput input = new ClientGetPayrollRequestsInput()
				{
					CurrentSequence = sequence,
					IncludeCompleted = true
				};

				// Retrieve all requests with sequence greater than sequence number specified.
                ClientGetPayrollRequestsOutput output = processor.DownloadRequests (input);
				if (output.Result == CloudResult.Success)
				{
					// If there were no new requests, the download is complete
					if (output.Requests.Count == 0)
					{
						// Update the sequence anyway, in case some requests were all completed
						if (output.CurrentSequence != 0)
						{
							SetCurrentPendingRequestSequence (cloudPayrollInfo.CloudPayrollID, output.CurrentSequence);
						}
						return;
					}

					// Queue the newly downloaded requests for processing
					foreach (ClientPayrollRequestItem request in output.Requests)
					{
						// Queuing comes before the sequence is advanced, so a failure in between
						// causes requests to be downloaded again, where the duplicate check skips
						// them, rather than lost.
						QueuePendingRequest (request);
					}

					// Update the sequence number once dowloads are complete
					if (output.Requests.Count > 0)
					{
						// Retrieve the largest sequence number amongst the downloaded requests
						long iMaxSequence = output.Requests.Max (r => r.Sequence);
						SetCurrentPendingRequestSequence (cloudPayrollInfo.CloudPayrollID, iMaxSequence);
					}
				}
                else
                {
                    // Any result other than Success ends polling for this payroll until the next
                    // pass, and the sequence stays where it was.
                    return;
                }
			}
		}

		/// <summary>
		/// Called from BrightPay when processing is required.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public ProcessRequestsOutput ProcessRequests (IContext context)
		{
			ProcessRequestsOutput output = new ProcessRequestsOutput()
			{
				Result = CloudResult.InternalError
			};

			string cloudPayrollID = context.Employer.CloudId;

			// A payroll with no cloud info file gets PayrollNotFound, and its queued requests stay
			// in the list.
			CloudPayrollInfo payrollInfo = CloudPayrollInfo.Load (cloudPayrollID);
            if (payrollInfo != null)
            {
                PayrollRequestProcessor processor = new PayrollRequestProcessor();
				processor.SetProperties (payrollInfo);

				// The requests are removed from the queue before they are processed, so if
				// processing throws they are not queued again.
				List<ClientPayrollRequestItem> pendingRequests = GetPendingRequests (cloudPayrollID);

				processor.ProcessRequests (pendingRequests, context);

				output.Requests = pendingRequests;
				output.Result = CloudResult.None;
			}
			else
			{
				output.Result = CloudResult.PayrollNotFound;
			}

			return output;
		}

		/// <summary>
		/// Get the list of payroll files to process.
		/// </summary>
		/// <returns></returns>
		List<CloudPayrollInfo> GetPayrollsToProcess()
		{
			// Stays null for any mode not listed, and ProcessPayrolls would then fail when it
			// loops over the result.
			List<CloudPayrollInfo> list = null;

			switch (Mode)
			{
				case PayrollRequestServiceMode.WindowsService:
					list = GetPayrollsToProcessForWindowsService();
					break;
				case PayrollRequestServiceMode.BrightPay:
					list = GetPayrollsToProcessForBrightPay();
					break;
			}

			return list;
		}

		/// <summary>
		/// Retrieve the list of payrolls to process, when running from a standalone app
		/// We retrieve the list of open payrolls in Openpayroll, then we retrieve the list of payroll cloud applications
		/// We remove the open payrolls from the cloud applications, leaving the list to be processed.
		/// </summary>
		/// <returns></returns>
		List<CloudPayrollInfo> GetPayrollsToProcessForWindowsService()
		{
			// Retrieve the list of payrolls being used in Open Payroll
			List<string> openPayrolls = OpenPayrollClient.GetOpenPayrollDbPaths();

			List<CloudPayrollInfo> list = GetCloudPayrolls();

			// Exclude all the payrolls already open in Open Payroll
			foreach (string sOpenPayrollDbPath in openPayrolls)
			{
				// Paths are matched with TextService.StringsEqual, and every entry with a matching
				// path is dropped.
				list.RemoveAll (p => TextService.StringsEqual (p.DbPath, sOpenPayrollDbPath));
			}

			return list;
		}

		/// <summary>
		/// Retrieve the list of payrolls to process, when running from the BrightPay app.
		/// </summary>
		/// <returns></returns>
		List<CloudPayrollInfo> GetPayrollsToProcessForBrightPay()
		{
			// Retrieve the list of payrolls currently open
			List<IContext> openPayrolls = CloudService.GetOpenPayrolls();

			List<CloudPayrollInfo> list = GetCloudPayrolls();

			// Include only the payrolls with cloud payroll that is currently open in BrightPay
			List<CloudPayrollInfo> updateList = new List<CloudPayrollInfo>();
			foreach (CloudPayrollInfo payrollInfo in list)
			{
				// Only payrolls open in this application are polled, matched on the employer's
				// CloudId.
				if (openPayrolls.Any (e => TextService.StringsEqual (e.Employer.CloudId, payrollInfo.CloudPayrollID)))
				{
					updateList.Add (payrollInfo);
				}
			}
			return updateList;
		}

		/// <summary>
		/// Raise the exception event in the client program
		/// </summary>
		/// <param name="ex"></param>
		/// <param name="sMessage"></param>
		void HandleException (Exception ex, string sMessage, object input = null)
		{
			// Errors are not rethrown; they are passed to listeners through the cloud client
			// exception event.
			CloudService.RaiseCloudClientExceptionEvent (this, ex, sMessage, input);
		}
	}

	/// <summary>
	/// The host in which the payroll request service is running
	/// </summary>
	public enum PayrollRequestServiceMode
	{
		WindowsService,
		BrightPay
	}
}
