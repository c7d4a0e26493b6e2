using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Belvovan.Utilities.DispatcherClient
{
	/// <summary>
	/// Sends email parts to the dispatch service: one HTTP POST of the parts as JSON to the URL.
	/// Send blocks until the service answers, then raises exactly one of Sent (a 2xx answer) or
	/// Error (any other answer, or no answer).
	/// </summary>
	public class Request
	{
		public string Url { get; private set; }

		public string UserAgent { get; set; }

		public List<EmailPart> Parts { get; } = new List<EmailPart>();

		/// <summary>
		/// Raised when the parts go to the service; from then on the request can no longer be
		/// cancelled.
		/// </summary>
		public event EventHandler Sending;

		public event EventHandler Sent;

		public event EventHandler<ErrorEventArgs> Error;

		private volatile bool _isCancelled;

		private volatile HttpWebRequest _request;

		/// <summary>
		/// Stops a request not yet sent, or drops the answer of one being sent: neither Sent nor
		/// Error is raised.
		/// </summary>
		public void Cancel()
		{
			_isCancelled = true;
			_request?.Abort();
		}

		public Request(string url)
		{
			Url = url;
		}

		public virtual void Send()
		{
			Exception error = null;
			try
			{
				var body = JsonConvert.SerializeObject(new
				{
					Parts = Parts.Select(e => new
					{
						e.Domain,
						e.DomainUser,
						e.ReplyTo,
						e.Subject,
						e.Body,
						e.IsBodyHtml,
						To = e.To.Select(f => f.ToString()).ToList(),
						Cc = e.Cc.Select(f => f.ToString()).ToList(),
						Attachments = e.Attachments.Select(f => new
						{
							Type = f.Type.ToString(),
							f.Filename,
							f.Password,
							f.Content,
							f.Convert,
							f.FlowDocumentPageWidth,
							f.FlowDocumentPageHeight,
							f.FlowDocumentLeftMargin,
							f.FlowDocumentTopMargin,
							f.FlowDocumentRightMargin,
							f.FlowDocumentBottomMargin
						}).ToList()
					}).ToList()
				});
				var bytes = Encoding.UTF8.GetBytes(body);

				if (_isCancelled)
				{
					return;
				}
				var request = _request = (HttpWebRequest) WebRequest.Create(Url);
				request.Method = "POST";
				request.ContentType = "application/json; charset=utf-8";
				request.ContentLength = bytes.Length;
				if (!string.IsNullOrEmpty(UserAgent)) request.UserAgent = UserAgent;
				Sending?.Invoke(this, EventArgs.Empty);
				using (var stream = request.GetRequestStream())
				{
					stream.Write(bytes, 0, bytes.Length);
				}
				// A status other than 2xx makes GetResponse throw a WebException.
				using (request.GetResponse())
				{
				}
			}
			catch (Exception ex)
			{
				error = ex;
			}

			if (_isCancelled)
			{
				return;
			}

			if (error == null)
			{
				Sent?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				Error?.Invoke(this, new ErrorEventArgs(error));
			}
		}
	}
}
