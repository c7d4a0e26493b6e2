/*
 * Adds the HMRC layer to a GovTalk message. The constructor addresses the message to organisation
 * IR, records the sender type and PAYE references, and appends an IRenvelope to the body.
 * PreProcess makes sure the GovTalk keys and the IRheader keys each carry TaxOfficeNumber and
 * TaxOfficeReference, switching them to fixed test references or back to the real ones according
 * to IsTest. PostProcess reads the built XmlDocument, hashes a canonical copy of its Body, and
 * inserts the result as an IRmark element in IRheader.
 */
namespace Belvovan.UK.GovTalk
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using System.Xml;
    using Belvovan.UK.GovTalk.Definitions;
    using Belvovan.UK.GovTalk.Definitions.Hmrc;

    public abstract class HmrcMessage : Message
    {
        /// <summary>
        /// These fixed references replace the real ones when IsTest is true. The else branch also
        /// looks for them so it can restore the real values.
        /// </summary>
        private const string TestSubmissionPayeOfficeNumber = "999";
        private const string TestSubmissionPayeReferenceNumber = "A182";

        /// <summary>
        /// Real PAYE references from the constructor. They are kept so keys switched to test values
        /// can be put back.
        /// </summary>
        private readonly string _payeOfficeNumber;
        private readonly string _payeReferenceNumber;

        /// <summary>
        /// Created here and added to the body in the constructor. Subclass constructors set its
        /// namespace and sections after the base constructor has run.
        /// </summary>
        public IRenvelope IRenvelope = new IRenvelope();

        protected HmrcMessage(
            SenderType? senderType,
            string senderId,
            string password,
            string payeOfficeNumber,
            string payeReferenceNumber)
            : base(senderId, password)
        {
            GovTalkMessage.GovTalkDetails.TargetDetails.OrganisationCollection.Add(new Organisation { Value = "IR" });

            // senderType may be null. SetCredentials can replace it later.
            IRenvelope.IRheader.Sender = senderType;
            
            _payeOfficeNumber = payeOfficeNumber;
            _payeReferenceNumber = payeReferenceNumber;

            // Every HMRC message defaults to GBP in its header.
            IRenvelope.IRheader.DefaultCurrency = Currency.GBP;

            GovTalkMessage.Body.Add(IRenvelope);
        }

        protected override void PreProcess()
        {
            // Base processing runs first. The checks below add a key only when no key of that Type
            // exists, so keys a caller set earlier are kept.
            base.PreProcess();

            // Matching uses an exact ordinal comparison on Type, so a repeated call finds the key
            // and adds no duplicate.
            if (!GovTalkMessage.GovTalkDetails.Keys.KeyCollection.Any(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0))
            {
                GovTalkMessage.GovTalkDetails.Keys.KeyCollection.Add(new Key { Type = "TaxOfficeNumber", Value = _payeOfficeNumber });
            }

            if (!GovTalkMessage.GovTalkDetails.Keys.KeyCollection.Any(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0))
            {
                GovTalkMessage.GovTalkDetails.Keys.KeyCollection.Add(new Key { Type = "TaxOfficeReference", Value = _payeReferenceNumber });
            }

            // The IRheader keeps its own key set, so the same two keys are ensured there as well.
            if (!IRenvelope.IRheader.Keys.KeyCollection.Any(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0))
            {
                IRenvelope.IRheader.Keys.KeyCollection.Add(new Key { Type = "TaxOfficeNumber", Value = _payeOfficeNumber });
            }

            if (!IRenvelope.IRheader.Keys.KeyCollection.Any(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0))
            {
                IRenvelope.IRheader.Keys.KeyCollection.Add(new Key { Type = "TaxOfficeReference", Value = _payeReferenceNumber });
            }

            // In test mode all four values are overwritten with the test references. The First
            // calls cannot throw, because the four checks above ensure that each key exists.
            if (IsTest)
            {
                GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value =
                    TestSubmissionPayeOfficeNumber;

                GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value =
                    TestSubmissionPayeReferenceNumber;

                IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value =
                    TestSubmissionPayeOfficeNumber;

                IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value =
                    TestSubmissionPayeReferenceNumber;
            }
            else
            {
                // Outside test mode a value is replaced only when it still equals the test
                // reference. For example, if an earlier test run left TaxOfficeNumber at 999, it
                // returns to _payeOfficeNumber. Any other value a caller set stays as it is.
                if (String.CompareOrdinal(GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value, TestSubmissionPayeOfficeNumber) == 0)
                {
                    GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value = _payeOfficeNumber;
                }

                if (String.CompareOrdinal(GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value, TestSubmissionPayeReferenceNumber) == 0)
                {
                    GovTalkMessage.GovTalkDetails.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value = _payeReferenceNumber;
                }

                if (String.CompareOrdinal(IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value, TestSubmissionPayeOfficeNumber) == 0)
                {
                    IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeNumber") == 0).Value = _payeOfficeNumber;
                }

                if (String.CompareOrdinal(IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value, TestSubmissionPayeReferenceNumber) == 0)
                {
                    IRenvelope.IRheader.Keys.KeyCollection.First(e => String.CompareOrdinal(e.Type, "TaxOfficeReference") == 0).Value = _payeReferenceNumber;
                }
            }
        }

        protected override void PostProcess()
        {
            base.PostProcess();

            // The IRmark is generated after base post-processing, so it hashes the Body as it
            // stands at that point.
            GenereateIRmark();
        }

        private void GenereateIRmark()
        {
            // create an XmlDocument with the details from the Body and copy over the xmlns attribute (if there is one)

            var xmlDocument = new XmlDocument();
            // Imports a deep copy of the Body element as the root of a new, separate document, so
            // the hash covers only the body.
            xmlDocument.AppendChild(xmlDocument.ImportNode(this.XmlDocument.SelectSingleNode("//Body"), true));

            // Copies the message root's default namespace onto the extracted Body, so it appears
            // in the canonical text that is hashed.
            if (this.XmlDocument.DocumentElement.HasAttribute("xmlns"))
            {
                xmlDocument.DocumentElement.SetAttribute("xmlns", this.XmlDocument.DocumentElement.GetAttribute("xmlns"));
            }

            // canonicalize

            var canonicalizedText = Canonicalize(xmlDocument);

            // calculate the hash

            var hashAlgorithm = new SHA1CryptoServiceProvider();
            // SHA-1 over the UTF-8 bytes of the canonical text gives 20 bytes. Base64 turns those
            // into a 28-character string.
            var hashValue = hashAlgorithm.ComputeHash(new UTF8Encoding().GetBytes(canonicalizedText));

            // base64 encode

            var base64Text = Convert.ToBase64String(hashValue);

            // insert the IRmark element and set the value

            var irHeaderNode = this.XmlDocument.SelectSingleNode("//IRheader");
            // Places IRmark just before the Sender child of IRheader. If FindNode returns null,
            // InsertBefore appends IRmark as the last child instead.
            var irMarkElement = (XmlElement)irHeaderNode.InsertBefore(this.XmlDocument.CreateElement("IRmark"), Structure.FindNode(irHeaderNode, "Sender"));
            // The element text is the Base64 hash, and the Type attribute is fixed to generic.
            irMarkElement.SetAttribute("Type", "generic");
            irMarkElement.AppendChild(this.XmlDocument.CreateTextNode(base64Text));
        }

        internal static string Canonicalize(XmlDocument xmlDocument)
        {
            // The URI selects inclusive Canonical XML without comments.
            var transform = new XmlDsigC14NTransform { Algorithm = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315" };

            var reparsedDocument = new XmlDocument();
            // Only the root element's markup is reparsed, so anything outside it, such as an XML
            // declaration, is left out of the transform input.
            reparsedDocument.LoadXml(xmlDocument.DocumentElement.OuterXml);

            transform.LoadInput(reparsedDocument);

            // When asked for a Stream, the C14N transform returns its canonical bytes as a
            // MemoryStream.
            var stream = (MemoryStream)transform.GetOutput(typeof(Stream));

            // StreamReader decodes as UTF-8 by default, which matches the encoding of canonical
            // XML.
            var streamReader = new StreamReader(stream);
            var result = streamReader.ReadToEnd();

            stream.Close();
            streamReader.Close();

            return result;
        }

        public override IEnumerable<SenderType> GetAllowedSenderTypes()
        {
            // Employer, Agent and Bureau are the three sender types offered for HMRC messages.
            return new[] { SenderType.Employer, SenderType.Agent, SenderType.Bureau };
        }

        public override SenderType? GetSenderType()
        {
            // Reads the field that the constructor and SetCredentials write.
            return IRenvelope.IRheader.Sender;
        }

        public override void SetCredentials(SenderType senderType, string userId, string password)
        {
            base.SetCredentials(senderType, userId, password);

            // Keeps IRheader.Sender in step with the credentials stored by the base class.
            IRenvelope.IRheader.Sender = senderType;
        }
    }
}
