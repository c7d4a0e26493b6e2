// Stands in for the KashFlow accounting service's SOAP 1.2 API (service.asmx) that
// Belvovan.UK.BrightPay.Data.KashFlow talks to, over HTTP on 127.0.0.1. It takes POSTed SOAP 1.2
// envelopes whose body element (namespace "KashFlow") names the operation:
//   GetNominalCodes(UserName, Password)  the company's nominal codes (id, Code, Name);
//   GetProjects(UserName, Password)      its projects (ID, Name, Description, Value);
//   InsertJournal(UserName, Password, Jnl{DBID, JournalDate, Comment, Lines/anyType{NominalID,
//     Comment, Amount, JournalDate, ProjId?}})  keeps the journal when every line names a nominal
//     code id and project id it lists and the amounts add up to zero (debits positive, credits
//     negative), and answers its number.
// Each answer is the operation's Response element with Status "OK", or Status "NO" and the reason in
// StatusDetail (wrong user name or password, unknown nominal code or project, unbalanced journal).
// A body it does not know gets a SOAP fault (HTTP 500).
namespace KashFlowService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;

    public sealed class Service : IDisposable
    {
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace KashFlow = "KashFlow";

        private readonly HttpListener _listener = new HttpListener();

        public class NominalCode
        {
            public int Id;
            public string Code;
            public string Name;
        }

        public class Project
        {
            public int Id;
            public string Name;
            public string Description;
        }

        public class JournalLine
        {
            public int NominalId;
            public decimal Amount;
            public string Comment;
            public int? ProjectId;
        }

        public class Journal
        {
            public int Number;
            public DateTime Date;
            public List<JournalLine> Lines = new List<JournalLine>();
        }

        public string UserName { get; set; } = "user";

        public string Password { get; set; } = "password";

        public List<NominalCode> NominalCodes { get; } = new List<NominalCode>
        {
            new NominalCode { Id = 101, Code = "2210", Name = "PAYE and NI" },
            new NominalCode { Id = 102, Code = "2220", Name = "Net wages" },
            new NominalCode { Id = 103, Code = "2230", Name = "Pension fund" },
            new NominalCode { Id = 104, Code = "7000", Name = "Gross wages" },
            new NominalCode { Id = 105, Code = "7006", Name = "Employer's NI" },
            new NominalCode { Id = 106, Code = "7007", Name = "Employer's pensions" }
        };

        public List<Project> Projects { get; } = new List<Project>
        {
            new Project { Id = 1, Name = "Sales", Description = "Sales department" },
            new Project { Id = 2, Name = "Warehouse", Description = "Warehouse staff" }
        };

        /// <summary>
        /// The journals inserted, in order.
        /// </summary>
        public List<Journal> Journals { get; } = new List<Journal>();

        public string Url { get; private set; }

        public string ServiceUrl => Url + "api/service.asmx";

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

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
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

                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }

                XElement answer;
                int status = 200;
                try
                {
                    XElement operation = XDocument.Parse(text).Root.Element(Soap + "Body").Elements().First();
                    answer = Answer(operation);
                }
                catch (Exception exception)
                {
                    status = 500;
                    answer = new XElement(Soap + "Fault",
                        new XElement(Soap + "Code", new XElement(Soap + "Value", "soap:Sender")),
                        new XElement(Soap + "Reason", new XElement(Soap + "Text", exception.Message)));
                }

                byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", answer))).ToString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/soap+xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(XElement operation)
        {
            string name = operation.Name.LocalName;
            if (name != "GetNominalCodes" && name != "GetProjects" && name != "InsertJournal")
            {
                throw new InvalidOperationException("Unknown operation: " + name);
            }

            var response = new XElement(KashFlow + (name + "Response"));
            if (Value(operation, "UserName") != UserName || Value(operation, "Password") != Password)
            {
                return Status(response, "Incorrect username or password");
            }

            lock (Journals)
            {
                if (name == "GetNominalCodes")
                {
                    response.Add(new XElement(KashFlow + "GetNominalCodesResult", NominalCodes.Select(e => new XElement(KashFlow + "NominalCode",
                        new XElement(KashFlow + "id", e.Id), new XElement(KashFlow + "Code", e.Code), new XElement(KashFlow + "Name", e.Name)))));
                    return Status(response, null);
                }

                if (name == "GetProjects")
                {
                    response.Add(new XElement(KashFlow + "GetProjectsResult", Projects.Select(e => new XElement(KashFlow + "BasicDataset",
                        new XElement(KashFlow + "ID", e.Id), new XElement(KashFlow + "Name", e.Name), new XElement(KashFlow + "Description", e.Description), new XElement(KashFlow + "Value", 0)))));
                    return Status(response, null);
                }

                XElement jnl = operation.Elements().First(e => e.Name.LocalName == "Jnl");
                var journal = new Journal { Date = DateTime.Parse(Value(jnl, "JournalDate"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) };
                foreach (XElement line in jnl.Elements().First(e => e.Name.LocalName == "Lines").Elements())
                {
                    int nominalId;
                    if (!int.TryParse(Value(line, "NominalID"), out nominalId) || NominalCodes.All(e => e.Id != nominalId))
                    {
                        return Status(response, "Nominal code not found: " + Value(line, "NominalID"));
                    }

                    string projectId = Value(line, "ProjId");
                    if (projectId != null && Projects.All(e => e.Id.ToString() != projectId))
                    {
                        return Status(response, "Project not found: " + projectId);
                    }

                    journal.Lines.Add(new JournalLine
                    {
                        NominalId = nominalId,
                        Amount = decimal.Parse(Value(line, "Amount"), CultureInfo.InvariantCulture),
                        Comment = Value(line, "Comment"),
                        ProjectId = projectId == null ? (int?)null : int.Parse(projectId)
                    });
                }

                decimal total = journal.Lines.Sum(e => e.Amount);
                if (journal.Lines.Count == 0)
                {
                    return Status(response, "The journal has no lines");
                }

                if (total != 0m)
                {
                    return Status(response, string.Format(CultureInfo.InvariantCulture, "The journal does not balance: its lines add up to {0:0.00}", total));
                }

                journal.Number = Journals.Count + 1;
                Journals.Add(journal);
                response.Add(new XElement(KashFlow + "InsertJournalResult", journal.Number));
                return Status(response, null);
            }
        }

        private static string Value(XElement element, string name)
        {
            return element.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }

        private static XElement Status(XElement response, string failure)
        {
            response.Add(new XElement(KashFlow + "Status", failure == null ? "OK" : "NO"), new XElement(KashFlow + "StatusDetail", failure ?? string.Empty));
            return response;
        }
    }
}
