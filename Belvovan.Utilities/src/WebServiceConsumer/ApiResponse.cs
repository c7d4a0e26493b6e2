using System;
using System.IO;
using System.Net;

namespace Belvovan.Utilities.WebServiceConsumer
{
	/// <summary>
	/// A service's answer to a request. The status comes from the HTTP status code (2xx accepted,
	/// 400 rejected, 401/403 unauthorised, anything else, or no answer at all, a failure); the
	/// content is read while the web response is still open, by the derived class's constructor.
	/// </summary>
	public class ApiResponse
	{
		private readonly HttpWebResponse _webResponse;

		public ApiResponse(ApiRequest request, HttpWebResponse webResponse)
		{
			Request_ = request;
			_webResponse = webResponse;
			Status = ApiRequestStatus.Failure;
			if (webResponse == null) return;

			int code = (int)webResponse.StatusCode;
			if (code >= 200 && code < 300) Status = ApiRequestStatus.Accepted;
			else if (code == 400) Status = ApiRequestStatus.Rejected;
			else if (code == 401 || code == 403) Status = ApiRequestStatus.Unauthorised;
			if (Status != ApiRequestStatus.Accepted) Error = code + " " + webResponse.StatusDescription;
		}

		protected ApiRequest Request_ { get; }

		public ApiRequest Request => Request_;

		public ApiRequestStatus Status { get; set; }

		public string Error { get; set; }

		public string ErrorAdditionalInfo { get; set; }

		public string Content { get; private set; }

		/// <summary>
		/// Runs a read of the content; a read that fails makes the response a failure with its message.
		/// </summary>
		public void InvokeRead(Action read)
		{
			try
			{
				read();
			}
			catch (Exception exception)
			{
				Status = ApiRequestStatus.Failure;
				Error = exception.Message;
			}
		}

		/// <summary>
		/// Reads the body as text into Content (null when there is none).
		/// </summary>
		public void ReadContent(ContentType contentType)
		{
			if (_webResponse == null) return;
			using (var reader = new StreamReader(_webResponse.GetResponseStream()))
			{
				string content = reader.ReadToEnd();
				Content = content.Length == 0 ? null : content;
			}
			Request_.ApiClient?.TraceLine(string.Format("{0} {1} content, {2} characters", (int)_webResponse.StatusCode, contentType, Content?.Length ?? 0));
		}
	}
}
