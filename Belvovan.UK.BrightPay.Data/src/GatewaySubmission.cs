using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A GovTalk message for the tax authority's gateway: its XML, where it stands in the exchange,
    /// and the response the gateway gave.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "GatewaySubmission")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class GatewaySubmission : EntityObject, IEntityWithContext, IEntityWithAttributes
    {
        #region Primitive Properties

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
        public GatewaySubmissionType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = value;
                    ReportPropertyChanged("Type");
                }
            }
        }
        private GatewaySubmissionType _Type;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public GatewaySubmissionStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                if (_Status != value)
                {
                    ReportPropertyChanging("Status");
                    _Status = value;
                    ReportPropertyChanged("Status");
                }
            }
        }
        private GatewaySubmissionStatus _Status;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ResponseContent
        {
            get
            {
                return _ResponseContent;
            }
            set
            {
                if (_ResponseContent != value)
                {
                    ReportPropertyChanging("ResponseContent");
                    _ResponseContent = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ResponseContent");
                }
            }
        }
        private string _ResponseContent;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ErrorInformation
        {
            get
            {
                return _ErrorInformation;
            }
            set
            {
                if (_ErrorInformation != value)
                {
                    ReportPropertyChanging("ErrorInformation");
                    _ErrorInformation = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ErrorInformation");
                }
            }
        }
        private string _ErrorInformation;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                if (_DateCreated != value)
                {
                    ReportPropertyChanging("DateCreated");
                    _DateCreated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateCreated");
                }
            }
        }
        private DateTime _DateCreated;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateSubmitted
        {
            get
            {
                return _DateSubmitted;
            }
            set
            {
                if (_DateSubmitted != value)
                {
                    ReportPropertyChanging("DateSubmitted");
                    _DateSubmitted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateSubmitted");
                }
            }
        }
        private DateTime? _DateSubmitted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Attributes
        {
            get
            {
                return _Attributes;
            }
            set
            {
                if (_Attributes != value)
                {
                    ReportPropertyChanging("Attributes");
                    _Attributes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Attributes");
                }
            }
        }
        private string _Attributes;
        #endregion

        /// <summary>
        /// The attributes read from Attributes (EntityExtensions' GetAttributes/SetAttributes).
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.Dictionary<string, object> AttributesDictionary { get; set; }

        private Message _message;

        public GatewaySubmission()
        {
            _DateCreated = DateTime.UtcNow;
            _Status = GatewaySubmissionStatus.ReadyToSend;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public Entities Context { get; set; }

        public bool IsWaitingForResponse => Status == GatewaySubmissionStatus.Sending || Status == GatewaySubmissionStatus.Polling || Status == GatewaySubmissionStatus.Rejecting || Status == GatewaySubmissionStatus.Accepting;

        /// <summary>
        /// Sends the XML to the gateway (the GovTalk.Url setting) on a thread of its own, with the
        /// sender ID and password of the context's employer (its CIS password for a CIS submission, where it
        /// has one). The context raises
        /// SendingGatewaySubmission before and FinishedSendingGatewaySubmission after; Status,
        /// DateSubmitted, ResponseContent and ErrorInformation change as the exchange goes.
        /// </summary>
        public void Send()
        {
            if (IsWaitingForResponse)
            {
                return;
            }

            Entities context = Context;

            XmlDocument document = new XmlDocument();
            document.LoadXml(Xml);

            Employer employer = context?.Employer;
            if (employer != null)
            {
                SetElementText(document, "SenderID", employer.HmrcSenderId);
                SetElementText(document, "Value", IsCisSubmission() && !string.IsNullOrEmpty(employer.HmrcCisPassword) ? employer.HmrcCisPassword : employer.HmrcPassword);
            }

            _message = Message.Read(document.OuterXml);
            _message.DataTransferred += (sender, args) =>
            {
                OnDataTransferred(args);
                if (args.IsSend && args.Message != _message && Status != GatewaySubmissionStatus.Polling)
                {
                    Status = GatewaySubmissionStatus.Polling;
                }
            };
            _message.Paused += (sender, args) => OnPaused();
            _message.Error += (sender, args) =>
            {
                ErrorInformation = args.Information ?? args.Exception?.Message ?? args.ErrorType?.ToString();
            };

            context?.OnSendingGatewaySubmission(this);

            // The error of an earlier send is cleared as the new exchange starts.
            ErrorInformation = null;
            Status = GatewaySubmissionStatus.Sending;
            DateSubmitted = DateTime.UtcNow;

            new Thread(() =>
            {
                bool isAccepted = _message.Send();
                ResponseContent = _message.ResponseMessage?.XmlDocument?.OuterXml;
                Status = _message.IsCancelled ? GatewaySubmissionStatus.ReadyToSend : isAccepted ? GatewaySubmissionStatus.Accepted : GatewaySubmissionStatus.Rejected;
                context?.OnFinishedSendingGatewaySubmission(this);
            }) { IsBackground = false }.Start();
        }

        public void Cancel()
        {
            _message?.Cancel();
        }

        public void MarkAsSent()
        {
            Status = GatewaySubmissionStatus.Accepted;
        }

        public void MarkAsUnsent()
        {
            Status = GatewaySubmissionStatus.ReadyToSend;
        }

        /// <summary>
        /// The GovTalk header's IDAuthentication carries SenderID and Authentication/Value.
        /// </summary>
        private static void SetElementText(XmlDocument document, string localName, string value)
        {
            XmlNode node = document.SelectSingleNode("//*[local-name()='IDAuthentication']//*[local-name()='" + localName + "']");
            if (node != null && !string.IsNullOrEmpty(value))
            {
                node.InnerText = value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Type, Status);
        }
    }

    public class FinishedSendingGatewaySubmissionEventArgs : EventArgs
    {
        public FinishedSendingGatewaySubmissionEventArgs(GatewaySubmission submission)
        {
            Submission = submission;
        }

        public GatewaySubmission Submission { get; private set; }
    }
}
