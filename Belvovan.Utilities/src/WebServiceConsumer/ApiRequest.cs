using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;

namespace Belvovan.Utilities.WebServiceConsumer
{
	/// <summary>
	/// One request to a web service. Its Method and Url are kept in its attributes; Send runs the
	/// derived class's DoSend, which sends the Content on a background worker (or on the calling
	/// thread) and hands the response to ProcessResponse when the worker completes; Completed is
	/// raised after that.
	/// </summary>
	public abstract class ApiRequest : IWithAttributes
	{
		private bool _isAsync;

		public ApiClient ApiClient { get; set; }

		public ApiClient Client => ApiClient;

		public string Description { get; set; }

		public string ProcessingDescription { get; set; }

		public string RootUrl { get; set; }

		public string Content { get; set; }

		public string Method => this.GetAttribute(nameof(Method)) as string;

		public string Url => this.GetAttribute(nameof(Url)) as string;

		/// <summary>
		/// Called with the response made by the derived class; not called when no answer came.
		/// </summary>
		public Action<ApiResponse> ProcessResponse { get; set; }

		public ApiResponse Response => Response_;

		protected ApiResponse Response_ { get; set; }

		public event EventHandler Completed;

		string IWithAttributes.Attributes { get; set; }

		Dictionary<string, object> IWithAttributes.AttributesDictionary { get; set; }

		protected BackgroundWorker BackgroundWorker { get; private set; }

		protected HttpWebRequest WebRequest { get; private set; }

		/// <summary>
		/// Sends the request: on a background worker when isAsync, else before returning.
		/// </summary>
		public void Send(bool isAsync)
		{
			Response_ = null;
			ApiClient?.TraceLine(Description);
			DoSend(isAsync);
		}

		public void Cancel()
		{
			BackgroundWorker?.CancelAsync();
		}

		protected abstract void DoSend(bool isAsync);

		protected virtual void EstablishSecurity(SecurityProtocolType protocolType = SecurityProtocolType.Tls12)
		{
			ServicePointManager.SecurityProtocol |= protocolType;
		}

		protected void CreateBackgroundWorker(bool isAsync)
		{
			_isAsync = isAsync;
			BackgroundWorker = new Worker { WorkerSupportsCancellation = true };
		}

		protected void RunBackgroundWorker()
		{
			if (_isAsync) BackgroundWorker.RunWorkerAsync();
			else ((Worker)BackgroundWorker).Run();
		}

		/// <summary>
		/// True (and the work marked cancelled) when Cancel was called before the request went out.
		/// </summary>
		protected bool SendCancelledDuringTimeout(DoWorkEventArgs args)
		{
			if (!BackgroundWorker.CancellationPending) return false;
			args.Cancel = true;
			return true;
		}

		/// <summary>
		/// Creates the web request for Url and Method; false (traced) when Url is not a web address.
		/// </summary>
		protected bool CreateWebRequest(string contentType, SecurityProtocolType protocolType = SecurityProtocolType.Tls12)
		{
			EstablishSecurity(protocolType);
			Uri uri;
			if (!Uri.TryCreate(Url, UriKind.Absolute, out uri))
			{
				ApiClient?.TraceLine("Not a web address: " + Url);
				return false;
			}
			WebRequest = (HttpWebRequest)System.Net.WebRequest.Create(uri);
			WebRequest.Method = Method ?? "GET";
			WebRequest.ContentType = contentType;
			return true;
		}

		/// <summary>
		/// Writes the Content, waits for the answer (an HTTP error status is an answer too) and puts the
		/// response made of it in the work's result; with no answer, a response made of none, with the
		/// reason as its error.
		/// </summary>
		protected void SendWebRequest(DoWorkEventArgs args, Func<HttpWebResponse, ApiResponse> createResponse)
		{
			ApiClient?.TraceLine(WebRequest.Method + " " + WebRequest.RequestUri);
			HttpWebResponse webResponse;
			try
			{
				if (Content != null)
				{
					byte[] bytes = Encoding.UTF8.GetBytes(Content);
					WebRequest.ContentLength = bytes.Length;
					using (Stream stream = WebRequest.GetRequestStream())
					{
						stream.Write(bytes, 0, bytes.Length);
					}
				}
				webResponse = (HttpWebResponse)WebRequest.GetResponse();
			}
			catch (WebException exception) when (exception.Response is HttpWebResponse)
			{
				webResponse = (HttpWebResponse)exception.Response;
			}
			catch (WebException exception)
			{
				ApiResponse response = createResponse(null);
				response.Error = exception.Message;
				args.Result = response;
				return;
			}
			using (webResponse)
			{
				args.Result = createResponse(webResponse);
			}
		}

		/// <summary>
		/// Takes the worker's result as the response and processes it; a cancelled or failed send, or
		/// one that made no response, leaves a failure response with the reason.
		/// </summary>
		protected void DoResponseProcessing(RunWorkerCompletedEventArgs args)
		{
			if (args.Cancelled || args.Error != null || args.Result == null)
			{
				Response_ = new ApiResponse(this, null) { Error = args.Cancelled ? "Cancelled." : args.Error?.Message ?? "The request could not be sent." };
			}
			else
			{
				Response_ = (ApiResponse)args.Result;
				ApiClient?.TraceLine(ProcessingDescription);
				try
				{
					ProcessResponse?.Invoke(Response_);
				}
				catch (Exception exception)
				{
					Response_.Status = ApiRequestStatus.Failure;
					Response_.Error = exception.Message;
				}
			}
			ApiClient?.TraceLine(Response_.Status + (Response_.Error == null ? string.Empty : ": " + Response_.Error));
			Completed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A worker that can also run its work and completion on the calling thread.
		/// </summary>
		private class Worker : BackgroundWorker
		{
			public void Run()
			{
				var args = new DoWorkEventArgs(null);
				Exception error = null;
				try
				{
					OnDoWork(args);
				}
				catch (Exception exception)
				{
					error = exception;
				}
				OnRunWorkerCompleted(new RunWorkerCompletedEventArgs(error == null && !args.Cancel ? args.Result : null, error, args.Cancel));
			}
		}
	}
}
