using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Belvovan.Utilities.Documents;
using Belvovan.Utilities.Documents.Email;
using Xunit;

namespace Belvovan.Utilities.Tests
{
	public class EmailDispatchTests
	{
		private class Settings : IPersistableDocumentSettings
		{
			public bool IsIgnorePageSettings => false;
			public double PrintPageWidth => 842;
			public double PrintPageHeight => 595;
			public double PrintLeftMargin => 10;
			public double PrintTopMargin => 20;
			public double PrintRightMargin => 30;
			public double PrintBottomMargin => 40;
			public string EmailReplyTo { get; set; } = "office@example.com";
			public bool IsPasswordRequired { get; set; }
			public string Password { get; set; }
			public bool IsPasswordRemembered => false;
			public string EmailDomain => "example.com";
			public string EmailDispatcherUrl { get; set; }
			public string EmailDefaultBody => "Please find attached.";
			public string EmailSignature => null;
			public bool StoreRecentEmailRecipient(string address) => false;
			public bool StoreRecentEmailContent(string content) => false;
			public IEnumerable<RecentEmailRecipient> GetRecentEmailRecipients() => null;
			public List<RecentEmailContent> GetRecentEmailContents() => new List<RecentEmailContent>();
			public void Save() { }
		}

		private static int GetFreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public async Task ADocumentIsPostedToTheDispatcherAndAFailureIsReported()
		{
			var url = $"http://127.0.0.1:{GetFreePort()}/";
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			try
			{
				var info = new DocumentInfo(new Settings { EmailDispatcherUrl = url + "send" }, PageOrientation.Portrait)
				{
					Title = "Payslip",
					EmailTo = "ann@example.com, bob@example.com",
					EmailAttachmentContent = "<FD />"
				};
				Assert.Equal(595, info.PageWidth);

				var receiving = Task.Run(() =>
				{
					var context = listener.GetContext();
					string body;
					using (var reader = new StreamReader(context.Request.InputStream))
					{
						body = reader.ReadToEnd();
					}
					context.Response.StatusCode = 200;
					context.Response.Close();
					return new { context.Request.HttpMethod, context.Request.RawUrl, Body = body };
				});
				Assert.True(await info.SendEmail());
				var request = await receiving;

				Assert.Equal("POST", request.HttpMethod);
				Assert.Equal("/send", request.RawUrl);
				Assert.Contains("\"To\":[\"ann@example.com\",\"bob@example.com\"]", request.Body);
				Assert.Contains("\"Subject\":\"Payslip\"", request.Body);
				Assert.Contains("\"Filename\":\"Payslip.pdf\"", request.Body);
				Assert.Contains("\"Content\":\"<FD />\"", request.Body);
				Assert.Contains("\"FlowDocumentPageWidth\":595.0", request.Body);

				var failing = Task.Run(() =>
				{
					var context = listener.GetContext();
					context.Response.StatusCode = 500;
					context.Response.Close();
				});
				Assert.False(await info.SendEmail());
				await failing;
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
