/*
 * Defines Psr, an Entity Framework entity that stores one ROS payroll submission for a Period.
 * Alongside the submission's IDs and timestamps, it keeps the request, acknowledgement and
 * response JSON as zip-compressed byte arrays, and decompresses each one only when it is first
 * read. Every mapped property reports changes to the framework, and changing RosStatus also
 * updates the owning Period. Factory methods create new records with a generated SubmissionId, and
 * the IRosSubmissionSource members turn a record into a request path and body.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Ionic.Zip;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	public partial class Psr : EntityObject, IRosSubmissionSource, IOnSaving
	{
		/// <summary>
		/// SubmissionId and PayrollRunReference are set to this marker when the record was not sent
		/// through ROS; IsManual checks for it.
		/// </summary>
		private const string NotApplicableIndicator = "N/A";

		/// <summary>
		/// These are the backing fields for the mapped columns, written only through the property
		/// setters below.
		/// </summary>
		private long _Id;
		private long _PeriodId;
		private RosStatus _RosStatus;
		private string _SubmissionId;
		private string _PayrollRunReference;
		private string _SoftwareVersion;
		private DateTime? _RequestDateTime;
		private byte[] _CompressedRequestJson;
		private DateTime? _AcknowledgementDateTime;
		private string _AcknowledgementHeaders;
		private byte[] _CompressedAcknowledgementJson;
		private DateTime? _ResponseDateTime;
		private string _ResponseHeaders;
		private byte[] _CompressedResponseJson;
		private bool _IsDeletion;

		/// <summary>
		/// These hold the decompressed JSON text; null means the text has not been loaded yet, or
		/// that there is no stored data.
		/// </summary>
		private string _requestJson;
		private string _acknowledgementJson;
		private string _responseJson;
		/// <summary>
		/// Once this is set, RosResponse returns it as it is, without looking at the status or the
		/// JSON again.
		/// </summary>
		private IRosResponse _rosResponse;

		#region Entity properties

		/// <summary>
		/// Every mapped setter follows the same pattern: it returns early when the value is
		/// unchanged, so nothing is marked modified, and it wraps the assignment in
		/// ReportPropertyChanging and ReportPropertyChanged so the context tracks the change.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
		[DataMember]
		public long Id
		{
			get { return _Id; }
			set
			{
				if (_Id == value) return;
				ReportPropertyChanging("Id");
				_Id = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("Id");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public long PeriodId
		{
			get { return _PeriodId; }
			set
			{
				if (_PeriodId == value) return;
				ReportPropertyChanging("PeriodId");
				_PeriodId = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("PeriodId");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public RosStatus RosStatus
		{
			get { return _RosStatus; }
			set
			{
				if (_RosStatus == value) return;
				ReportPropertyChanging("RosStatus");
				// SetValidValue is called with the enum's int value and the result is cast back.
				_RosStatus = (RosStatus)StructuralObject.SetValidValue((int)value);
				ReportPropertyChanged("RosStatus");
				// This runs after both notifications, so the Period sees the new status when it
				// recalculates.
				OnRosStatusChanged();
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public string SubmissionId
		{
			get { return _SubmissionId; }
			set
			{
				if (_SubmissionId == value) return;
				ReportPropertyChanging("SubmissionId");
				// The second argument, true, allows null for this nullable column.
				_SubmissionId = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("SubmissionId");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public string PayrollRunReference
		{
			get { return _PayrollRunReference; }
			set
			{
				if (_PayrollRunReference == value) return;
				ReportPropertyChanging("PayrollRunReference");
				_PayrollRunReference = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("PayrollRunReference");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public string SoftwareVersion
		{
			get { return _SoftwareVersion; }
			set
			{
				if (_SoftwareVersion == value) return;
				ReportPropertyChanging("SoftwareVersion");
				_SoftwareVersion = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("SoftwareVersion");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public DateTime? RequestDateTime
		{
			get { return _RequestDateTime; }
			set
			{
				if (_RequestDateTime == value) return;
				ReportPropertyChanging("RequestDateTime");
				_RequestDateTime = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("RequestDateTime");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public byte[] CompressedRequestJson
		{
			get { return StructuralObject.GetValidValue(_CompressedRequestJson); }
			set
			{
				// BinaryEquals compares the contents of the arrays, so assigning an equal copy
				// does not count as a change.
				if (StructuralObject.BinaryEquals(_CompressedRequestJson, value)) return;
				ReportPropertyChanging("CompressedRequestJson");
				_CompressedRequestJson = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CompressedRequestJson");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public DateTime? AcknowledgementDateTime
		{
			get { return _AcknowledgementDateTime; }
			set
			{
				if (_AcknowledgementDateTime == value) return;
				ReportPropertyChanging("AcknowledgementDateTime");
				_AcknowledgementDateTime = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("AcknowledgementDateTime");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public string AcknowledgementHeaders
		{
			get { return _AcknowledgementHeaders; }
			set
			{
				if (_AcknowledgementHeaders == value) return;
				ReportPropertyChanging("AcknowledgementHeaders");
				_AcknowledgementHeaders = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("AcknowledgementHeaders");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public byte[] CompressedAcknowledgementJson
		{
			get { return StructuralObject.GetValidValue(_CompressedAcknowledgementJson); }
			set
			{
				if (StructuralObject.BinaryEquals(_CompressedAcknowledgementJson, value)) return;
				ReportPropertyChanging("CompressedAcknowledgementJson");
				_CompressedAcknowledgementJson = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CompressedAcknowledgementJson");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public DateTime? ResponseDateTime
		{
			get { return _ResponseDateTime; }
			set
			{
				if (_ResponseDateTime == value) return;
				ReportPropertyChanging("ResponseDateTime");
				_ResponseDateTime = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("ResponseDateTime");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public string ResponseHeaders
		{
			get { return _ResponseHeaders; }
			set
			{
				if (_ResponseHeaders == value) return;
				ReportPropertyChanging("ResponseHeaders");
				_ResponseHeaders = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("ResponseHeaders");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember]
		public byte[] CompressedResponseJson
		{
			get { return StructuralObject.GetValidValue(_CompressedResponseJson); }
			set
			{
				if (StructuralObject.BinaryEquals(_CompressedResponseJson, value)) return;
				ReportPropertyChanging("CompressedResponseJson");
				_CompressedResponseJson = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CompressedResponseJson");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public bool IsDeletion
		{
			get { return _IsDeletion; }
			set
			{
				if (_IsDeletion == value) return;
				ReportPropertyChanging("IsDeletion");
				_IsDeletion = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsDeletion");
			}
		}

		#endregion

		#region Navigation properties

		/// <summary>
		/// The setter ignores null and otherwise hands the collection to the RelationshipManager.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "PsrPsrPayslipAssociation", "PsrPayslipAssociation")]
		public EntityCollection<PsrPayslipAssociation> PayslipAssociations
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager
					.GetRelatedCollection<PsrPayslipAssociation>("BrightPayModel.PsrPsrPayslipAssociation", "PsrPayslipAssociation");
			}
			set
			{
				if (value == null) return;
				((IEntityWithRelationships)this).RelationshipManager
					.InitializeRelatedCollection("BrightPayModel.PsrPsrPayslipAssociation", "PsrPayslipAssociation", value);
			}
		}

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "PeriodPsr", "Period")]
		public Period Period
		{
			// Reads and writes go through PeriodReference, so the Period is resolved from the
			// PeriodPsr relationship.
			get { return PeriodReference.Value; }
			set { PeriodReference.Value = value; }
		}

		[Browsable(false)]
		[DataMember]
		public EntityReference<Period> PeriodReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager
					.GetRelatedReference<Period>("BrightPayModel.PeriodPsr", "Period");
			}
			set
			{
				if (value == null) return;
				((IEntityWithRelationships)this).RelationshipManager
					.InitializeRelatedReference("BrightPayModel.PeriodPsr", "Period", value);
			}
		}

		#endregion

		/// <summary>
		/// On first read, this unzips CompressedRequestJson and caches the text in _requestJson;
		/// later reads return the cache.
		/// </summary>
		public string RequestJson
		{
			get
			{
				if (_requestJson == null)
				{
					if (CompressedRequestJson == null) return null;
					using (var ms = new System.IO.MemoryStream(CompressedRequestJson))
					using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
					{
						// The archive is expected to hold a single entry with this exact name, the
						// same name the setter writes.
						var entryReader = zip["RequestJson.zip"];
						using (var entryStream = new System.IO.MemoryStream())
						{
							entryReader.Extract(entryStream);
							// Extract leaves the stream positioned at its end, so it must be
							// rewound before reading or the text would come back empty.
							entryStream.Seek(0, System.IO.SeekOrigin.Begin);
							using (var reader = new System.IO.StreamReader(entryStream, System.Text.Encoding.UTF8))
							{
								_requestJson = reader.ReadToEnd();
							}
						}
					}
				}
				return _requestJson;
			}
			set
			{
				// An empty string is stored as null, which also clears the compressed column.
				_requestJson = string.IsNullOrEmpty(value) ? null : value;
				if (_requestJson == null)
				{
					if (CompressedRequestJson != null)
					{
						OnPropertyChanging("RequestJson");
						// The RequestJson notifications wrap the CompressedRequestJson setter, so
						// listeners are told about both names.
						CompressedRequestJson = null;
						OnPropertyChanged("RequestJson");
					}
					return;
				}
				using (var zip = new ZipFile())
				using (var ms = new System.IO.MemoryStream())
				{
					// The text is written as a UTF-8 zip entry and the archive bytes become the
					// stored column. The cache is already set, so the getter will not unzip it
					// again.
					zip.AddEntry("RequestJson.zip", _requestJson, System.Text.Encoding.UTF8);
					zip.Save(ms);
					OnPropertyChanging("RequestJson");
					CompressedRequestJson = ms.ToArray();
					OnPropertyChanged("RequestJson");
				}
			}
		}

		/// <summary>
		/// This uses the same lazy unzip and cache scheme as RequestJson, with the
		/// AcknowledgementJson entry and column.
		/// </summary>
		public string AcknowledgementJson
		{
			get
			{
				if (_acknowledgementJson == null)
				{
					if (CompressedAcknowledgementJson == null) return null;
					using (var ms = new System.IO.MemoryStream(CompressedAcknowledgementJson))
					using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
					{
						var entryReader = zip["AcknowledgementJson.zip"];
						using (var entryStream = new System.IO.MemoryStream())
						{
							entryReader.Extract(entryStream);
							entryStream.Seek(0, System.IO.SeekOrigin.Begin);
							using (var reader = new System.IO.StreamReader(entryStream, System.Text.Encoding.UTF8))
							{
								_acknowledgementJson = reader.ReadToEnd();
							}
						}
					}
				}
				return _acknowledgementJson;
			}
			set
			{
				_acknowledgementJson = string.IsNullOrEmpty(value) ? null : value;
				if (_acknowledgementJson == null)
				{
					if (CompressedAcknowledgementJson != null)
					{
						OnPropertyChanging("AcknowledgementJson");
						CompressedAcknowledgementJson = null;
						OnPropertyChanged("AcknowledgementJson");
					}
					return;
				}
				using (var zip = new ZipFile())
				using (var ms = new System.IO.MemoryStream())
				{
					zip.AddEntry("AcknowledgementJson.zip", _acknowledgementJson, System.Text.Encoding.UTF8);
					zip.Save(ms);
					OnPropertyChanging("AcknowledgementJson");
					CompressedAcknowledgementJson = ms.ToArray();
					OnPropertyChanged("AcknowledgementJson");
				}
			}
		}

		/// <summary>
		/// This uses the same lazy unzip and cache scheme as RequestJson, with the ResponseJson
		/// entry and column.
		/// </summary>
		public string ResponseJson
		{
			get
			{
				if (_responseJson == null)
				{
					if (CompressedResponseJson == null) return null;
					using (var ms = new System.IO.MemoryStream(CompressedResponseJson))
					using (var zip = ZipFile.Read(ms, new ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
					{
						var entryReader = zip["ResponseJson.zip"];
						using (var entryStream = new System.IO.MemoryStream())
						{
							entryReader.Extract(entryStream);
							entryStream.Seek(0, System.IO.SeekOrigin.Begin);
							using (var reader = new System.IO.StreamReader(entryStream, System.Text.Encoding.UTF8))
							{
								_responseJson = reader.ReadToEnd();
							}
						}
					}
				}
				return _responseJson;
			}
			set
			{
				_responseJson = string.IsNullOrEmpty(value) ? null : value;
				if (_responseJson == null)
				{
					if (CompressedResponseJson != null)
					{
						OnPropertyChanging("ResponseJson");
						CompressedResponseJson = null;
						OnPropertyChanged("ResponseJson");
					}
					return;
				}
				using (var zip = new ZipFile())
				using (var ms = new System.IO.MemoryStream())
				{
					zip.AddEntry("ResponseJson.zip", _responseJson, System.Text.Encoding.UTF8);
					zip.Save(ms);
					OnPropertyChanging("ResponseJson");
					CompressedResponseJson = ms.ToArray();
					OnPropertyChanged("ResponseJson");
				}
			}
		}

		public IRosResponse RosResponse
		{
			get
			{
				if (_rosResponse == null)
				{
					// Pending reads the acknowledgement JSON and Completed reads the response
					// JSON; for any other status this stays null and nothing is cached.
					if (RosStatus == RosStatus.Pending)
					{
						_rosResponse = JsonConvert.DeserializeObject<PsrAcknowledgement>(AcknowledgementJson);
					}
					else if (RosStatus == RosStatus.Completed)
					{
						_rosResponse = JsonConvert.DeserializeObject<PsrResponse>(ResponseJson);
					}
				}
				return _rosResponse;
			}
		}
	
		/// <summary>
		/// The comparison is ordinal, so only an exact match with the marker counts as manual.
		/// </summary>
		public bool IsManual => string.Equals(SubmissionId, NotApplicableIndicator, StringComparison.Ordinal);

		#region Constructor

		/// <summary>
		/// The constructor is private so records are made through the factories. Period is not set
		/// yet at this point, and OnRosStatusChanged does nothing while the object is detached.
		/// </summary>
		private Psr()
		{
			RosStatus = RosStatus.NotSent;
		}

		public static Psr CreatePsr(Period period)
		{
			var psr = new Psr { Period = period };

			// A random two-digit prefix from 10 to 99 is joined as text to the whole milliseconds
			// since a fixed UTC point. For example, prefix 42 and 123456 ms give "42123456", which
			// is parsed to the long 42123456.
			var uniqueNumber =
					long.Parse(Random.Next(10, 100).ToString(System.Globalization.CultureInfo.InvariantCulture) +
					           Math.Abs((long)Math.Round((DateTime.UtcNow - DateTimeUtilities.Utc(2018, 9, 28)).TotalMilliseconds))
						           .ToString(System.Globalization.CultureInfo.InvariantCulture));
			var numberBytes = BitConverter.GetBytes(uniqueNumber);

			// The long's eight bytes, in the platform's byte order, have their zero bytes removed
			// before being encoded as Base32.
			psr.SubmissionId = StringUtilities.ToBase32String(numberBytes.Where(b => b != 0).ToArray());
			
			psr.PayrollRunReference = GetPayrollRunReference(period);

			// Version.ToString(3) keeps only the major, minor and build numbers of the executing
			// assembly.
			psr.SoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

			return  psr ;
		}

		/// <summary>
		/// A manual record sets the not-applicable marker instead of a generated ID and run
		/// reference.
		/// </summary>
		private static Psr CreateManualPsr(Period period)
		{
			return new Psr
				{
					Period = period,
					SubmissionId = NotApplicableIndicator,
					PayrollRunReference = NotApplicableIndicator
				};
		}

		/// <summary>
		/// A deletion record gets a fresh SubmissionId and run reference from CreatePsr and is then
		/// flagged with IsDeletion.
		/// </summary>
		public static Psr CreateDeletionPsr(Period period)
		{
			var psr = CreatePsr(period);
			psr.IsDeletion = true;
			return psr;
		}

		#endregion

		#region Populate

		/// <summary>
		/// This forwards to the three-argument Populate overload, passing null for the last two
		/// arguments.
		/// </summary>
		private async Task Populate(List<Payslip> payslips) 
		{
			await this.Populate(payslips, null, null);
		}

		#endregion

		/// <summary>
		/// This returns an empty list unless the record is a deletion with a stored request.
		/// Malformed JSON, a null request or a missing list also give an empty list instead of an
		/// exception.
		/// </summary>
		public List<string> GetLineItemIdsToDelete()
		{
			if (!IsDeletion || CompressedRequestJson == null) return new List<string>();
			PsrRequest request;
			try
			{
				request = JsonConvert.DeserializeObject<PsrRequest>(RequestJson);
			}
			catch
			{
				return new List<string>();
			}
			return request?.LineItemIdsToDelete?.Select(e => e.Value).ToList() ?? new List<string>();
		}

		/// <summary>
		/// Period is read once at the start because the deletions below change this object's
		/// relationships. ToList takes a snapshot so that deleting associations does not change the
		/// collection while it is being looped over.
		/// </summary>
		public void Delete()
		{
			var period = Period;
			foreach (var item in PayslipAssociations.ToList())
			{
				period.Context.DeleteObject(item);
			}
			period.Context.DeleteObject(this);
			// This runs last so the Period's waiting flag is recalculated after this record has
			// been marked deleted.
			period.UpdateIsPsrWaitingForResponse();
		}

		/// <summary>
		/// The path segments are the employer registration number, the payroll calendar year as
		/// converted for the current environment, the run reference and the SubmissionId, each
		/// escaped separately.
		/// </summary>
		string IRosSubmissionSource.GetPath()
		{
			var payrollCalendarYear = RosSubmission.ConvertDateForEnvironment(Constants.StartOfPayrollCalendar).Year;
			return $"/payroll/{Uri.EscapeDataString(Period.Context.Employer.EmployerRegistrationNumber)}/{Uri.EscapeDataString(payrollCalendarYear.ToString())}/{Uri.EscapeDataString(PayrollRunReference)}/{Uri.EscapeDataString(SubmissionId)}";
		}

		string IRosSubmissionSource.GetContent()
		{
			// While the record is Pending, the submission is sent with no body; in every other
			// state the request JSON is the body.
			return RosStatus == RosStatus.Pending ? null : RequestJson;
		}

		#region Private

		/// <summary>
		/// A detached object, such as one that is still being built, does not touch its Period, and
		/// a null Period is skipped.
		/// </summary>
		private void OnRosStatusChanged()
		{
			if (EntityState == System.Data.Entity.EntityState.Detached) return;
			Period?.UpdateIsPsrWaitingForResponse();
		}

		#endregion
	}
}
