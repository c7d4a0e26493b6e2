// Stands in, over HTTP on 127.0.0.1, for the pension web services that Belvovan.UK.BrightPay.Data talks to:
//   GET   /stagingdate/payereference/{office}/{reference}   the Pensions Regulator's staging date lookup (Tpr.cs);
//   POST  /sper/wsg/v1/pensionBusinessProcesses/newMembers  Aviva's new members (Aviva.cs);
//   PATCH /smartpension/companies/{id}                      Smart Pension's company update (SmartPension.cs);
//   GET   /nest/employers/{reference}/setupdetails          NEST's setup details (Nest.cs).
// Each checks what the data layer sends and answers what it reads; anything else gets 404.
namespace PensionServices
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public sealed class Services : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public TprService Tpr { get; } = new TprService();

        public AvivaService Aviva { get; } = new AvivaService();

        public SmartPensionService SmartPension { get; } = new SmartPensionService();

        public NestService Nest { get; } = new NestService();

        public string Url { get; private set; }

        public string TprUrl => Url + "stagingdate/payereference";

        public string AvivaUrl => Url + "sper/wsg/v1";

        public string SmartPensionUrl => Url + "smartpension/";

        public string NestUrl => Url + "nest";

        /// <summary>
        /// Listens on 127.0.0.1 at the given port, or at a free one when port is 0.
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                var tcpListener = new TcpListener(IPAddress.Loopback, 0);
                tcpListener.Start();
                port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
            }

            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                int statusCode;
                JObject reply;
                try
                {
                    reply = Answer(context.Request, body, out statusCode);
                }
                catch (JsonException exception)
                {
                    statusCode = 400;
                    reply = new JObject { ["message"] = exception.Message };
                }

                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = statusCode;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(HttpListenerRequest request, string body, out int statusCode)
        {
            string path = request.Url.AbsolutePath;
            if (path.StartsWith("/stagingdate/payereference/"))
            {
                return Tpr.Answer(request, path.Substring("/stagingdate/payereference/".Length), out statusCode);
            }

            if (path == "/sper/wsg/v1/pensionBusinessProcesses/newMembers")
            {
                return Aviva.Answer(request, body, out statusCode);
            }

            if (path.StartsWith("/smartpension/companies/"))
            {
                return SmartPension.Answer(request, Uri.UnescapeDataString(path.Substring("/smartpension/companies/".Length)), body, out statusCode);
            }

            if (path.StartsWith("/nest/employers/") && path.EndsWith("/setupdetails"))
            {
                return Nest.Answer(request, Uri.UnescapeDataString(path.Substring("/nest/employers/".Length, path.Length - "/nest/employers/".Length - "/setupdetails".Length)), out statusCode);
            }

            statusCode = 404;
            return new JObject { ["message"] = "Resource not found" };
        }
    }
}
