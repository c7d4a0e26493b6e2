using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Belvovan.UK.GovTalk;
using Belvovan.Utilities;

[assembly: EdmRelationship("BrightPayModel", "GatewaySubmissionGatewayMessage", "GatewaySubmission", RelationshipMultiplicity.One, typeof(Belvovan.UK.BrightPay.Data.GatewaySubmission), "GatewayMessage", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.GatewayMessage), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What the submissions screens show and do with a submission: its descriptions, the messages
    /// exchanged with the gateway and the errors of the last answer, the late reporting reason, pausing
    /// a send, deleting, and taking in the answer to a verification request.
    /// </summary>
    public partial class GatewaySubmission
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public LateReportingReason LateReportingReason
        {
            get
            {
                return _LateReportingReason;
            }
            set
            {
                if (_LateReportingReason != value)
                {
                    ReportPropertyChanging("LateReportingReason");
                    _LateReportingReason = (LateReportingReason)value;
                    ReportPropertyChanged("LateReportingReason");
                }
            }
        }
        private LateReportingReason _LateReportingReason = LateReportingReason.NotApplicable;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "GatewaySubmissionGatewayMessage", "GatewayMessage")]
        public EntityCollection<GatewayMessage> Messages
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GatewayMessage>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewayMessage");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GatewayMessage>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewayMessage", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Open while the send may go on; Pause closes it, and the send then waits before its next poll.
        /// </summary>
        private readonly ManualResetEventSlim _resumed = new ManualResetEventSlim(true);

        public bool IsCisSubmission()
        {
            return Type == GatewaySubmissionType.Cis300 || Type == GatewaySubmissionType.CisReq;
        }

        /// <summary>
        /// The period of the submission (its IRheader's PeriodEnd), else how many subcontractors or
        /// employees it names.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                XmlDocument document = GetDocument();
                string periodEnd = document?.SelectSingleNode("//*[local-name()='IRheader']/*[local-name()='PeriodEnd']")?.InnerText;
                if (DateTime.TryParse(periodEnd, out DateTime date))
                {
                    return string.Format("Period Ending {0:d MMMM yyyy}", date);
                }

                int subcontractors = document?.SelectNodes("//*[local-name()='Body']//*[local-name()='Subcontractor']").Count ?? 0;
                int employees = document?.SelectNodes("//*[local-name()='Body']//*[local-name()='Employee']").Count ?? 0;
                return subcontractors > 0 ? string.Format("{0} Subcontractor{1}", subcontractors, subcontractors == 1 ? null : "s")
                    : string.Format("{0} Employee{1}", employees, employees == 1 ? null : "s");
            }
        }

        public string Description => string.Format("{0} - {1}", Type.GetDescription(), ShortDescription);

        private XmlDocument GetDocument()
        {
            if (string.IsNullOrEmpty(Xml))
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(Xml);
            return document;
        }

        /// <summary>
        /// The errors of the gateway's last answer: the GovTalk errors and those of an error response
        /// in its body.
        /// </summary>
        public IEnumerable<GatewayError> GetLatestErrors()
        {
            if (string.IsNullOrEmpty(ResponseContent))
            {
                return Enumerable.Empty<GatewayError>();
            }

            GovTalk.Definitions.GovTalkMessage message = Message.Read(ResponseContent).GovTalkMessage;
            return message.GovTalkDetails.GovTalkErrors.ErrorCollection.Select(e => new GatewayError(e.Number.ToString(), e.Text))
                .Concat(message.Body.OfType<GovTalk.Definitions.ErrorResponse.ErrorResponse>().SelectMany(e => e.ErrorCollection).Select(e => new GatewayError(e.Number?.ToString(), e.Text)))
                .ToList();
        }

        /// <summary>
        /// Keeps each message sent to or received from the gateway (on the sending thread).
        /// </summary>
        private void OnDataTransferred(DataTransferEventArgs args)
        {
            XmlDocument document = args.Message.XmlDocument;
            GovTalk.Definitions.MessageDetails details = args.Message.GovTalkMessage.Header.MessageDetails;
            string name = args.IsSend
                ? (details.Qualifier == GovTalk.Definitions.Qualifier.poll ? "Poll" : details.Function == GovTalk.Definitions.Function.delete ? "Delete Request" : "Request")
                : details.Qualifier.ToString().Substring(0, 1).ToUpperInvariant() + details.Qualifier.ToString().Substring(1);
            Messages.Add(new GatewayMessage { Name = name, Date = args.DateTime, Xml = document?.OuterXml });
        }

        /// <summary>
        /// Holds a send before its next poll, until Resume.
        /// </summary>
        public void Pause()
        {
            _resumed.Reset();
        }

        public void Resume()
        {
            _resumed.Set();
        }

        private void OnPaused()
        {
            _resumed.Wait();
        }

        /// <summary>
        /// Deletes the submission and its messages from the file.
        /// </summary>
        public void Delete()
        {
            Entities context = Context;
            foreach (GatewayMessage message in Messages.ToList())
            {
                context.DeleteObject(message);
            }

            context.DeleteObject(this);
        }

        /// <summary>
        /// Brings a submission not yet sent in line with its settings: the late reporting reason is
        /// written into each employment of the body (or taken out) and the IRmark stamped again; with
        /// promote, it also moves to the end of the queue as if created now.
        /// </summary>
        public static void InvalidateUnsentSubmission(GatewaySubmission submission, bool promote)
        {
            if (submission.Status != GatewaySubmissionStatus.ReadyToSend)
            {
                return;
            }

            XmlDocument document = submission.GetDocument();
            if (document != null)
            {
                foreach (XmlElement employment in document.SelectNodes("//*[local-name()='Body']//*[local-name()='Employment']"))
                {
                    foreach (XmlNode lateReason in employment.SelectNodes("*[local-name()='LateReason']").Cast<XmlNode>().ToList())
                    {
                        employment.RemoveChild(lateReason);
                    }

                    if (submission.LateReportingReason != LateReportingReason.NotApplicable)
                    {
                        employment.PrependChild(document.CreateElement("LateReason", employment.NamespaceURI)).InnerText = submission.LateReportingReason.ToString();
                    }
                }

                Gateway.StampIRmark(document);
                submission.Xml = document.OuterXml;
            }

            if (promote)
            {
                submission.DateCreated = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Takes in the gateway's answer to an accepted verification request: each subcontractor it
        /// names (by UTR) gets the verification number, tax treatment and date of the answer, and the
        /// submission is marked answered.
        /// </summary>
        public void ProcessAnswer()
        {
            if (Type != GatewaySubmissionType.CisReq || Status != GatewaySubmissionStatus.Accepted || string.IsNullOrEmpty(ResponseContent))
            {
                return;
            }

            XmlDocument response = new XmlDocument();
            response.LoadXml(ResponseContent);
            foreach (XmlNode answer in response.SelectNodes("//*[local-name()='Body']//*[local-name()='Subcontractor']"))
            {
                string utr = answer.SelectSingleNode("*[local-name()='UTR']")?.InnerText;
                Subcontractor subcontractor = Context.Subcontractors.ToList().FirstOrDefault(e => !string.IsNullOrEmpty(utr) && e.Utr == utr);
                if (subcontractor == null)
                {
                    continue;
                }

                subcontractor.VerificationNumber = answer.SelectSingleNode("*[local-name()='VerificationNumber']")?.InnerText ?? subcontractor.VerificationNumber;
                switch (answer.SelectSingleNode("*[local-name()='TaxTreatment']")?.InnerText)
                {
                    case "gross":
                        subcontractor.TaxPaymentStatus = SubcontractorTaxPaymentStatus.Gross;
                        break;
                    case "net":
                        subcontractor.TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net;
                        break;
                    case "unmatched":
                        subcontractor.TaxPaymentStatus = SubcontractorTaxPaymentStatus.Unmatched;
                        break;
                }

                subcontractor.VerificationDate = DateSubmitted ?? DateTime.UtcNow;
            }

            Status = GatewaySubmissionStatus.Answered;
        }
    }

    public static class GatewaySubmissionTypeExtensions
    {
        /// <summary>
        /// The short name HMRC gives the submission type: FPS, EPS, NVR, CIS300, CISREQ or EXB.
        /// </summary>
        public static string GetShortName(this GatewaySubmissionType type)
        {
            return type == GatewaySubmissionType.AdditionalFps ? "FPS" : type.ToString().ToUpperInvariant();
        }
    }

    /// <summary>
    /// One message of a submission's exchange with the gateway: what was sent (request, poll,
    /// delete request) or received (acknowledgement, response, error), when, and its XML.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "GatewayMessage")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class GatewayMessage : EntityObject, IEntity
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long GatewaySubmissionId
        {
            get
            {
                return _GatewaySubmissionId;
            }
            set
            {
                if (_GatewaySubmissionId != value)
                {
                    ReportPropertyChanging("GatewaySubmissionId");
                    _GatewaySubmissionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GatewaySubmissionId");
                }
            }
        }
        private long _GatewaySubmissionId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private DateTime _Date;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Xml
        {
            get
            {
                return _Xml;
            }
            set
            {
                if (_Xml != value)
                {
                    ReportPropertyChanging("Xml");
                    _Xml = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Xml");
                }
            }
        }
        private string _Xml;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "GatewaySubmissionGatewayMessage", "GatewaySubmission")]
        public GatewaySubmission GatewaySubmission
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GatewaySubmission>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewaySubmission").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GatewaySubmission>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewaySubmission").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GatewaySubmission> GatewaySubmissionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GatewaySubmission>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewaySubmission");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GatewaySubmission>("BrightPayModel.GatewaySubmissionGatewayMessage", "GatewaySubmission", value);
                }
            }
        }
    }
}
