using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Belvovan.Utilities;
using Xunit;

namespace Belvovan.Windows.Tests
{
	public class OAuth2ClientTests
	{
		private class Store : IWithAttributes
		{
			public string Attributes { get; set; }
			public Dictionary<string, object> AttributesDictionary { get; set; }
		}

		private class TestClient : OAuth2Client
		{
			private readonly string _tokenUrl;
			public TestClient(IWithAttributes store, string tokenUrl) : base(store) { _tokenUrl = tokenUrl; }
			public override string AuthAttributeName => "TestAuth";
			protected override string AuthorizationUrl => "https://accounts.example/authorize";
			protected override string TokenUrl => _tokenUrl;
			protected override string RevocationUrl => null;
			protected override string RedirectUrl => "https://app.example/redirect";
			protected override string ClientId => "client";
			protected override string ClientSecret => "secret";
			protected override string Scope => "accounting";
			protected override OAuth2ClientRequestFormat RequestFormat => OAuth2ClientRequestFormat.JsonP;
			public string RealmId;
			protected override void ProcessAuthorisationResponseData(Dictionary<string, string> dict) { RealmId = dict["realmId"]; }
			protected override Dictionary<string, object> GetAdditionalDataForStore() => new Dictionary<string, object> { ["RealmId"] = RealmId };
		}

		[Fact]
		public void RedirectCodeIsExchangedForStoredTokens()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var httpListener = new HttpListener();
			httpListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			httpListener.Start();
			string requestBody = null;
			var server = new Thread(() =>
			{
				HttpListenerContext context = httpListener.GetContext();
				requestBody = new StreamReader(context.Request.InputStream).ReadToEnd();
				byte[] answer = Encoding.UTF8.GetBytes("{\"access_token\":\"AT1\",\"refresh_token\":\"RT1\",\"expires_in\":3600}");
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			});
			server.Start();
			try
			{
				var store = new Store();
				var client = new TestClient(store, "http://127.0.0.1:" + port + "/token");
				var done = new ManualResetEvent(false);
				Exception error = null;
				client.ProcessedUri += (s, a) => done.Set();
				client.Error += (s, a) => { error = a.GetException(); done.Set(); };
				string state = new Uri(client.GetInitialUrl()).Query.Split('&')[4].Split('=')[1];

				Assert.False(client.ProcessUri(new Uri("https://accounts.example/login")));
				Assert.True(client.ProcessUri(new Uri("https://app.example/redirect?code=C0DE&state=" + state + "&realmId=42")));
				Assert.True(done.WaitOne(10000));

				Assert.Null(error);
				Assert.Contains("grant_type=authorization_code", requestBody);
				Assert.Contains("code=C0DE", requestBody);
				Assert.Equal("Bearer AT1", client.GetAuthorizationHeader());
				var stored = (Dictionary<string, object>)CollectionUtilities.Deserialise(store.Attributes)["TestAuth"];
				Assert.Equal("RT1", stored["RefreshToken"]);
				Assert.Equal("42", stored["RealmId"]);
			}
			finally
			{
				httpListener.Close();
			}
		}
	}
}
