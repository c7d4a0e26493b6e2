/*
 * Holds the persisted record of one employment contract and turns it into a printable XPS
 * document. When a contract is created, it copies the employer and employee details into itself
 * and either takes its defaults or copies the terms of an earlier contract. Setter hooks keep the
 * derived values in step: under-18, probation, expiry date and current or expiring status. To
 * print, Populate first rebuilds the template sections from the stored XML definition, resolving
 * {{if:...}} blocks and <variable property="..."/> placeholders. CreateXpsDocument then builds
 * FlowDocument XAML on its own STA thread and writes it out. Context must be set before any member
 * that reads it.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;
    using System.Xml;
    using System.Xml.Serialization;
    using Belvovan.Utilities;
    using Belvovan.Windows.Documents;

    /// <summary>
    /// The EdmEntityType and EdmScalarProperty attributes map this class and its scalar properties
    /// to the data model. DataContract with IsReference set lets a serialized object graph that
    /// reaches the same contract twice keep a single copy instead of duplicating it.
    /// </summary>
    [DataContract(IsReference = true),Serializable,EdmEntityType(NamespaceName="BrightContracts", Name="Contract")]
    public class Contract : EntityObject, IEntity, IEntityWithContext, IEntityWithId, IHasCollectionTracking
    {
        /// <summary>
        /// These are the backing fields for the mapped properties below. The code in this class
        /// writes them only through the property setters, so every change raises
        /// ReportPropertyChanging and ReportPropertyChanged for the context's change tracking.
        /// </summary>
        private int _Id;
        private int _ContractSectionsDefinitionId;
        private string _EmployerName;
        private string _EmployerTradeName;
        private string _EmployerAddressLine1;
        private string _EmployerAddressLine2;
        private string _EmployerAddressLine3;
        private string _EmployerAddressLine4;
        private string _Title;
        private string _Name;
        private string _MiddleName;
        private string _Surname;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _AddressLine3;
        private string _AddressLine4;
        private int _GenderId;
        private DateTime? _DateOfBirth;
        private DateTime? _CommencementDate;
        private DateTime? _PreviousEmploymentDate;
        private bool _IsProbationaryPeriodApplicable;
        private decimal? _ProbationaryPeriodLength;
        private string _ProbationaryPeriodType;
        private string _JobType;
        private string _JobDescription;
        private string _PlaceOfWork;
        private bool _IsExpectedToWorkElsewhere;
        private decimal? _ExpectedTemporaryDurationLength;
        private string _ExpectedTemporaryDurationType;
        private DateTime? _FixedTermExpirationDate;
        private string _SpecificPurpose;
        private bool _IsEmployedOutsideOfState;
        private bool _IsStatutoryNotice;
        private string _EmployedOutsideOfStateFreeText;
        private decimal _NormalHoursPerWeek;
        private string _NormalDailyStartTime;
        private string _NormalDailyEndTime;
        private string _NormalWeeklyStartDay;
        private string _NormalWeeklyEndDay;
        private string _NormalWeeklyAdditionalDetails;
        private bool _IsShiftWork;
        private string _ShiftWorkFreeText;
        private bool _IsCasualWork;
        private string _CasualWorkFreeText;
        private bool _IsUnder18;
        private bool _IsUnderAgreement;
        private string _LocalCollectiveAgreement;
        private decimal _RestBreakLength;
        private string _RestBreakType;
        private string _RestBreakUnpaidOrPaid;
        private string _CompensatoryBreakDetails;
        private decimal _RateOfPay;
        private string _RateOfPayPeriod;
        private string _PayPeriod;
        private string _PayMethod;
        private string _OvertimePaidOrUnpaid;
        private string _OvertimeFreeText;
        private string _AccomodationProvided;
        private decimal _AbsenceNotificationHours;
        private string _AbsenceNotificationFreeText;
        private decimal _CertificateRequiredDays;
        private decimal _AnnualLeaveDays;
        private string _AnnualLeaveYear;
        private bool _IsSickPayPaid;
        private string _SickPayFreeText;
        private bool _IsPaidInLieu;
        private bool _IsPensionSchemeApplicable;
        private string _PrsaProvider;
        private string _PensionSchemeFreeText;
        private decimal _NoticeByEmployee;
        private string _NoticeByEmployeeType;
        private decimal? _NoticeByEmployer;
        private string _NoticeByEmployerType;
        private int _RetirementAge;
        private bool _IsHiredToDrive;
        /// <summary>
        /// DateOfContract feeds the under-18, expiry and probation calculations, and its setter
        /// hook reruns all three.
        /// </summary>
        private DateTime _DateOfContract;
        private string _ContractType;
        private int _EmployeeId;
        private int? _JlcAgreementId;
        private DateTime? _DateOfSignature;
        /// <summary>
        /// DateOfExpiration is derived by UpdateDateOfExpiration from the contract type and its
        /// duration or fixed end date. UpdateStatus compares it with the current clock.
        /// </summary>
        private DateTime? _DateOfExpiration;
        /// <summary>
        /// IsExpiring, IsExpired and IsCurrent are the status flags that UpdateStatus recomputes
        /// from the signature date, the contract date, the expiry date and DateTime.Now.
        /// </summary>
        private bool _IsExpiring;
        private bool _IsExpired;
        private bool _IsCurrent;
        private bool _IsFlagged;
        private bool _IsHybridWorking;
        private string _HybridWorkingFreeText;
        /// <summary>
        /// This is the window in days before DateOfExpiration in which a current contract counts as
        /// expiring. For example, an expiry 10 days away sets IsExpiring and one 40 days away does
        /// not.
        /// </summary>
        public const int IsExpiringDays = 30;
        /// <summary>
        /// This is the notice printed in place of restricted section content in trial output.
        /// AddSection writes the same wording inline when isTrial is set.
        /// </summary>
        private const string TrialParagraph = "This contract has been produced in trial mode and so not all content is available. Please purchase and activate a Bright Contracts licence to remove this restriction and view or print the contract in its entirety.";

        /// <summary>
        /// Leaves every field at its default and Context null, and applies none of the defaults
        /// below. Any member that reads Context needs it set before use.
        /// </summary>
        public Contract()
        {
        }

        /// <summary>
        /// Builds a new contract for an employee. It snapshots the current employer and employee
        /// details into the contract's own columns. Then it either copies the terms and
        /// user-written sections of cloneContract or applies the built-in defaults. jlcAgreementId,
        /// when given, supplies the collective-agreement wording.
        /// </summary>
        public Contract(Entities context, int? jlcAgreementId, Employee employee, Contract cloneContract = null)
        {
            // Context is assigned first because almost every following line reads the employer,
            // agreements or section definitions through it.
            this.Context = context;
            // Ties the contract to the newest section definition by Date. First throws if there
            // are no definitions at all, so at least one must exist before any contract can be
            // created.
            this.ContractSectionsDefinitionId = context.ContractSectionsDefinitions.OrderByDescending(e => e.Date).First<ContractSectionsDefinition>().Id;
            // The employer's name, trade name and address are copied as values. Later edits to the
            // employer therefore do not change what an existing contract stores.
            this.EmployerName = this.Context.Employer.Name;
            this.EmployerTradeName = this.Context.Employer.TradeName;
            this.EmployerAddressLine1 = this.Context.Employer.AddressLine1;
            this.EmployerAddressLine2 = this.Context.Employer.AddressLine2;
            this.EmployerAddressLine3 = this.Context.Employer.AddressLine3;
            this.EmployerAddressLine4 = this.Context.Employer.AddressLine4;
            this.JlcAgreementId = jlcAgreementId;
            if (this.JlcAgreementId.HasValue)
            {
                // If no agreement has that id, LocalCollectiveAgreement is left unset here, though
                // the JlcAgreementId itself is still kept.
                JlcAgreement agreement = this.Context.JlcAgreements.FirstOrDefault<JlcAgreement>(e => e.Id == this.JlcAgreementId.Value);
                if (agreement != null)
                {
                    // The wording is built from the agreement's EmploymentArea and type name,
                    // giving "The <area> <type name> applies.".
                    this.LocalCollectiveAgreement = string.Format("The {0} {1} applies.", agreement.EmploymentArea, agreement.Type.Name);
                }
            }
            // Sets the navigation to the employee and then copies the name, address and gender
            // into columns of the contract, so the contract keeps the details as they were when it
            // was drawn up.
            this.Employee = employee;
            this.Title = employee.Title;
            this.Name = employee.Name;
            this.MiddleName = employee.MiddleName;
            this.Surname = employee.Surname;
            this.AddressLine1 = employee.AddressLine1;
            this.AddressLine2 = employee.AddressLine2;
            this.AddressLine3 = employee.AddressLine3;
            this.AddressLine4 = employee.AddressLine4;
            this.GenderId = employee.GenderId;
            this.Gender = employee.Gender;
            // GetAge is computed by Employee and may return null, for example when no birth date
            // is known. In that case IsUnder18 starts false. UpdateIsUnder18 later measures age at
            // DateOfContract instead.
            int? age = employee.GetAge();
            this.IsUnder18 = age.HasValue && (age.Value < 18);
            // Each hook triggered by these assignments does nothing while the entity is Detached.
            // Whether a recalculation runs here therefore depends on the entity state at the
            // moment of each assignment.
            this.DateOfContract = DateTime.Now;
            this.DateOfBirth = employee.DateOfBirth;
            // Cloning copies the terms field by field. The employee, employer and contract date
            // still come from the current data rather than from the source contract.
            if (cloneContract != null)
            {
                this.CommencementDate = cloneContract.CommencementDate;
                this.PreviousEmploymentDate = cloneContract.PreviousEmploymentDate;
                this.ProbationaryPeriodLength = cloneContract.ProbationaryPeriodLength;
                this.ProbationaryPeriodType = cloneContract.ProbationaryPeriodType;
                this.JobType = cloneContract.JobType;
                this.JobDescription = cloneContract.JobDescription;
                this.PlaceOfWork = cloneContract.PlaceOfWork;
                this.IsExpectedToWorkElsewhere = cloneContract.IsExpectedToWorkElsewhere;
                this.ExpectedTemporaryDurationLength = cloneContract.ExpectedTemporaryDurationLength;
                this.ExpectedTemporaryDurationType = cloneContract.ExpectedTemporaryDurationType;
                this.FixedTermExpirationDate = cloneContract.FixedTermExpirationDate;
                this.SpecificPurpose = cloneContract.SpecificPurpose;
                this.IsEmployedOutsideOfState = cloneContract.IsEmployedOutsideOfState;
                this.IsStatutoryNotice = cloneContract.IsStatutoryNotice;
                this.EmployedOutsideOfStateFreeText = cloneContract.EmployedOutsideOfStateFreeText;
                this.NormalHoursPerWeek = cloneContract.NormalHoursPerWeek;
                this.NormalDailyStartTime = cloneContract.NormalDailyStartTime;
                this.NormalDailyEndTime = cloneContract.NormalDailyEndTime;
                this.NormalWeeklyStartDay = cloneContract.NormalWeeklyStartDay;
                this.NormalWeeklyEndDay = cloneContract.NormalWeeklyEndDay;
                this.IsShiftWork = cloneContract.IsShiftWork;
                this.ShiftWorkFreeText = cloneContract.ShiftWorkFreeText;
                this.IsCasualWork = cloneContract.IsCasualWork;
                this.CasualWorkFreeText = cloneContract.CasualWorkFreeText;
                this.IsUnderAgreement = cloneContract.IsUnderAgreement;
                // A collective agreement chosen for the new contract wins over the wording of the
                // source contract. The cloned text is used only when no agreement id was passed.
                if (!this.JlcAgreementId.HasValue)
                {
                    this.LocalCollectiveAgreement = cloneContract.LocalCollectiveAgreement;
                }
                this.RestBreakLength = cloneContract.RestBreakLength;
                this.RestBreakType = cloneContract.RestBreakType;
                this.RestBreakUnpaidOrPaid = cloneContract.RestBreakUnpaidOrPaid;
                this.CompensatoryBreakDetails = cloneContract.CompensatoryBreakDetails;
                this.RateOfPay = cloneContract.RateOfPay;
                this.RateOfPayPeriod = cloneContract.RateOfPayPeriod;
                this.PayPeriod = cloneContract.PayPeriod;
                this.PayMethod = cloneContract.PayMethod;
                this.OvertimePaidOrUnpaid = cloneContract.OvertimePaidOrUnpaid;
                this.OvertimeFreeText = cloneContract.OvertimeFreeText;
                this.AccomodationProvided = cloneContract.AccomodationProvided;
                this.AbsenceNotificationHours = cloneContract.AbsenceNotificationHours;
                this.CertificateRequiredDays = cloneContract.CertificateRequiredDays;
                this.AnnualLeaveDays = cloneContract.AnnualLeaveDays;
                this.AnnualLeaveYear = cloneContract.AnnualLeaveYear;
                this.IsPaidInLieu = cloneContract.IsPaidInLieu;
                this.IsSickPayPaid = cloneContract.IsSickPayPaid;
                this.SickPayFreeText = cloneContract.SickPayFreeText;
                this.IsPensionSchemeApplicable = cloneContract.IsPensionSchemeApplicable;
                this.PrsaProvider = cloneContract.PrsaProvider;
                this.PensionSchemeFreeText = cloneContract.PensionSchemeFreeText;
                this.NoticeByEmployee = cloneContract.NoticeByEmployee;
                this.NoticeByEmployeeType = cloneContract.NoticeByEmployeeType;
                this.NoticeByEmployer = cloneContract.NoticeByEmployer;
                this.NoticeByEmployerType = cloneContract.NoticeByEmployerType;
                this.RetirementAge = cloneContract.RetirementAge;
                this.IsHiredToDrive = cloneContract.IsHiredToDrive;
                this.ContractType = cloneContract.ContractType;
                this.IsHybridWorking = cloneContract.IsHybridWorking;
                this.NormalWeeklyAdditionalDetails = cloneContract.NormalWeeklyAdditionalDetails;
                this.AbsenceNotificationFreeText = cloneContract.AbsenceNotificationFreeText;
                this.HybridWorkingFreeText = cloneContract.HybridWorkingFreeText;
                // User-written sections are copied as new ContractSection objects, with title,
                // content and order, so the two contracts never share section rows. Template
                // sections are not copied, because Populate rebuilds them from the definition.
                foreach (ContractSection section in cloneContract.UserDefinedContractSections)
                {
                    this.ContractSections.Add(new ContractSection {
                        IsUserDefined = true,
                        Title = section.Title,
                        Content = section.Content,
                        Order = section.Order
                    });
                }
            }
            else
            {
                // These defaults for a fresh contract use the exact unit strings, "month(s)" and
                // "week(s)", that UpdateDateOfExpiration and UpdateIsProbationaryPeriodApplicable
                // compare against. Other spellings there would leave the expiry or probation
                // calculation unmatched.
                this.CommencementDate = new DateTime?(DateTime.Now);
                this.ProbationaryPeriodLength = 6m;
                this.ProbationaryPeriodType = "month(s)";
                this.ExpectedTemporaryDurationType = "month(s)";
                this.NormalHoursPerWeek = 37.5m;
                this.NormalWeeklyStartDay = "Monday";
                this.NormalWeeklyEndDay = "Friday";
                this.RestBreakLength = 60m;
                this.RestBreakType = "minute";
                this.RestBreakUnpaidOrPaid = "unpaid";
                this.OvertimePaidOrUnpaid = "unpaid";
                this.AbsenceNotificationHours = 1m;
                this.CertificateRequiredDays = 2m;
                this.RateOfPayPeriod = "hour";
                this.PayPeriod = "weekly";
                this.NoticeByEmployeeType = "week(s)";
                this.PayMethod = "credit transfer";
                this.NoticeByEmployee = 1m;
                this.NoticeByEmployerType = "week(s)";
                this.NoticeByEmployer = 1m;
                this.IsStatutoryNotice = true;
                this.ContractType = "Permanent";
                this.AnnualLeaveDays = 20m;
                this.AnnualLeaveYear = "1 January to 31 December";
                string placeOfWork = this.Context.Employer.AddressLine1;
                if (!string.IsNullOrEmpty(this.Context.Employer.AddressLine2))
                {
                    placeOfWork = placeOfWork + ", " + this.Context.Employer.AddressLine2;
                }
                if (!string.IsNullOrEmpty(this.Context.Employer.AddressLine3))
                {
                    placeOfWork = placeOfWork + ", " + this.Context.Employer.AddressLine3;
                }
                if (!string.IsNullOrEmpty(this.Context.Employer.AddressLine4))
                {
                    placeOfWork = placeOfWork + ", " + this.Context.Employer.AddressLine4;
                }
                this.PlaceOfWork = placeOfWork;
                this.IsHiredToDrive = false;
                this.IsHybridWorking = false;
                this.NormalDailyStartTime = "9:00";
                this.NormalDailyEndTime = "17:30";
                // RetirementAge starts at 0 for a new contract. Only a cloned contract carries
                // over a non-zero value.
                this.RetirementAge = 0;
                this.IsPaidInLieu = true;
            }
        }

        /// <summary>
        /// Appends one section and, recursively, its children to the XAML being built. It writes a
        /// heading unless the title is hidden, then either the trial notice or the section's stored
        /// XAML content. sectionNumbering grows by one entry per nesting level, giving each child
        /// its parent's list plus its own index.
        /// </summary>
        private void AddSection(StringBuilder xamlBuilder, ContractSection section, List<int> sectionNumbering, bool isTrial, bool keepWithNext = false)
        {
            // The heading paragraph is always KeepWithNext, so a title is not left alone at the
            // bottom of a page apart from its text.
            if (!section.IsTitleHidden)
            {
                // The title is passed through ToXmlString before being placed inside the markup.
                // The heading font attributes come from GetTitleParagraphAttributes.
                xamlBuilder.AppendFormat("<Paragraph KeepWithNext=\"true\" {1} TextAlignment=\"Left\">{0}</Paragraph>", section.Title.ToXmlString(), this.GetTitleParagraphAttributes(sectionNumbering.Count));
            }
            // In trial mode the section content is replaced entirely by the notice, while the
            // heading is still printed. When keepWithNext is set, the notice paragraph is also
            // kept with what follows.
            if (isTrial)
            {
                xamlBuilder.Append(string.Format("<Paragraph{0}>{1}</Paragraph>", keepWithNext ? " KeepWithNext=\"True\" KeepTogether=\"True\"" : null, "This contract has been produced in trial mode and so not all content is available. Please purchase and activate a Bright Contracts licence to remove this restriction and view or print the contract in its entirety."));
            }
            else if (!string.IsNullOrEmpty(section.Content))
            {
                // These replacements are written back into section.Content, so they change the
                // section entity itself, not just the output. keepWithNext adds KeepWithNext and
                // KeepTogether to every paragraph of the content.
                if (keepWithNext)
                {
                    section.Content = section.Content.Replace("<Paragraph", "<Paragraph KeepWithNext=\"True\" KeepTogether=\"True\"");
                }
                // Drops empty self-closing paragraphs and the fixed "no collective agreement"
                // sentence before the content is appended.
                section.Content = section.Content.Replace("<Paragraph />", string.Empty);
                section.Content = section.Content.Replace("There is no collective agreement which directly affects your employment.", string.Empty);
                xamlBuilder.Append(section.Content);
            }
            // Children are emitted in Order. childNumber counts from 0 per parent, so the first
            // child of a top-level section gets the numbering list {0, 0}.
            int childNumber = 0;
            foreach (ContractSection childSection in from e in section.ChildSections
                orderby e.Order
                select e)
            {
                // Trial mode and keepWithNext pass down unchanged, so a section's whole subtree is
                // either restricted or shown, and kept together or not, as one unit.
                this.AddSection(xamlBuilder, childSection, new List<int>(sectionNumbering) { childNumber++ }, isTrial, keepWithNext);
            }
        }

        /// <summary>
        /// Writes the contract to a fresh temporary file with no dispatcher callback and returns
        /// its path.
        /// </summary>
        public string CreateTemporaryXpsDocument(bool isTrial, bool join = false)
        {
            return this.CreateTemporaryXpsDocument(null, null, isTrial, join);
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file, which CreateXpsDocument deletes and
        /// replaces. Unless join is true, the path is returned while the worker thread may still be
        /// writing. The dispatcher callback is then the signal that the file is complete.
        /// </summary>
        public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool isTrial, bool join = false)
        {
            string tempFile = Path.GetTempFileName();
            this.CreateXpsDocument(tempFile, dispatcher, dispatcherCallback, isTrial, join);
            return tempFile;
        }

        /// <summary>
        /// Writes to a chosen path with no callback. join decides whether the call blocks until the
        /// file is written.
        /// </summary>
        public void CreateXpsDocument(string filePath, bool isTrial, bool join = false)
        {
            this.CreateXpsDocument(filePath, null, null, isTrial, join);
        }

        /// <summary>
        /// Builds the whole document on a new STA thread. The steps run in order: Populate, compute
        /// the page geometry, write the logo to a temporary file, emit the XAML, parse it, write
        /// the XPS file, clean up, optionally save, then call back. The worker reads and changes
        /// this contract and its Context.
        /// </summary>
        public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool isTrial, bool join = false)
        {
            // error is set only by the delete step below. It is read after Join, so with join
            // false a delete failure is never reported to the caller.
            Exception error = null;
            // This is to prevent the error: Cannot perform this opertion on a thread of state Unknown. ApartmentState must be set to STA before attempting this operation.
            Thread thread = new Thread(delegate()
            {
                // The unsaved-changes state is captured before Populate modifies the sections.
                // SaveChanges at the end then runs only when the context was clean beforehand, so
                // it stores just the rebuilt sections and never commits edits the user had
                // pending.
                bool hasChanges = this.Context.HasChanges();
                // Populate deletes and recreates every template section, so its conditions and
                // variables reflect the contract's current values each time the document is built.
                this.Populate();
                // Paper size and margins are stored in millimetres and converted to
                // device-independent pixels at 96 per inch. A paper width of 210 mm, for example,
                // becomes about 793.7.
                double pageWidth = MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.PaperWidth, 96.0, MeasurementUnit.Millimeters);
                double pageHeight = MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.PaperHeight, 96.0, MeasurementUnit.Millimeters);
                Thickness thickness = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.LeftMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.TopMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.RightMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.BottomMargin, 96.0, MeasurementUnit.Millimeters));
                StringBuilder xamlBuilder = new StringBuilder();
                // The root FlowDocument carries the body font settings, so every paragraph
                // inherits them unless it sets its own. The font family name is passed through
                // ToXmlString. The other values are written as they are.
                xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\">", new object[] { this.Context.ContractsSettings.BodyFontFamilyName.ToXmlString(), this.Context.ContractsSettings.BodyFontStretch, this.Context.ContractsSettings.BodyFontWeight, this.Context.ContractsSettings.BodyFontStyle, this.Context.ContractsSettings.BodyFontSize, this.Context.ContractsSettings.BodyFontColor });
                Employer employer = this.Context.Employer;
                string sourcePath = null;
                // The logo is drawn only when the setting enables it, logo bytes exist, and both
                // stored width and height are known. Those dimensions are needed for the
                // aspect-ratio fit below.
                if (this.Context.ContractsSettings.IsEmployerLogoUsed && (employer.Logo != null))
                {
                    int? logoDimension = employer.LogoWidth;
                    if ((logoDimension != null) && (employer.LogoHeight != null))
                    {
                        // The file extension and the encoder are chosen from the part of the MIME
                        // type after "/".
                        string format = StringUtilities.SubstringAfter(employer.LogoMimeType, "/");
                        string fileName = Guid.NewGuid() + "." + format;
                        sourcePath = Path.Combine(Path.GetTempPath(), fileName);
                        // The logo is re-encoded to a temporary file because the XAML below
                        // references the image by UriSource path, not by bytes.
                        using (FileStream outStream = new FileStream(sourcePath, FileMode.Create))
                        {
                            BitmapEncoder encoder;
                            // A subtype of "jpg" uses JPEG at quality 95 and "png" uses PNG. Any
                            // other subtype is encoded as GIF, although the file keeps that
                            // subtype as its extension.
                            switch (format)
                            {
                                case "jpg":
                                    encoder = new JpegBitmapEncoder();
                                    ((JpegBitmapEncoder) encoder).QualityLevel = 95;
                                    break;

                                case "png":
                                    encoder = new PngBitmapEncoder();
                                    break;

                                default:
                                    encoder = new GifBitmapEncoder();
                                    break;
                            }
                            using (MemoryStream stream = new MemoryStream(employer.Logo))
                            {
                                encoder.Frames.Add(BitmapFrame.Create(stream));
                                encoder.Save(outStream);
                            }
                            outStream.Close();
                        }
                        // The temporary path is reported to the context through
                        // OnCreatedTemporaryFile, separately from the delete attempt made after
                        // the XPS file is written.
                        this.Context.OnCreatedTemporaryFile(sourcePath);
                        // The logo box is the full text width and a quarter of the text height.
                        // Both are scaled by EmployerLogoScale to give the largest size the image
                        // may take.
                        double logoBoxWidth = (pageWidth - thickness.Left) - thickness.Right;
                        double logoBoxHeight = ((pageHeight - thickness.Top) - thickness.Bottom) * 0.25;
                        double logoImageWidth = logoBoxWidth * this.Context.ContractsSettings.EmployerLogoScale;
                        double logoImageHeight = logoBoxHeight * this.Context.ContractsSettings.EmployerLogoScale;
                        logoDimension = employer.LogoWidth;
                        double storedLogoWidth = logoDimension.Value;
                        logoDimension = employer.LogoHeight;
                        // The image is fitted inside the box while keeping its own proportions. If
                        // the logo is relatively wider than the box, width stays at the box width
                        // and height follows. Example: a 600x200 box and a 400x100 logo give a
                        // ratio of 4, which is at least 3, so the size is 600 wide and 100*600/400
                        // = 150 high.
                        if ((storedLogoWidth / logoDimension.Value) >= (logoBoxWidth / logoBoxHeight))
                        {
                            logoDimension = employer.LogoHeight;
                            double logoHeightTimesImageWidth = logoDimension.Value * logoImageWidth;
                            logoDimension = employer.LogoWidth;
                            logoImageHeight = logoHeightTimesImageWidth / logoDimension.Value;
                        }
                        else
                        {
                            // Otherwise the logo is relatively taller, so height stays at the box
                            // height and width follows. Example: a 600x200 box and a 100x100 logo
                            // give a width of 100*200/100 = 200.
                            logoDimension = employer.LogoWidth;
                            double logoWidthTimesImageHeight = logoDimension.Value * logoImageHeight;
                            logoDimension = employer.LogoHeight;
                            logoImageWidth = logoWidthTimesImageHeight / logoDimension.Value;
                        }
                        // CacheOption OnLoad makes the bitmap read the file completely when it
                        // loads, which lets the temporary logo file be deleted once the XPS file
                        // has been written.
                        xamlBuilder.AppendFormat("<Paragraph TextAlignment=\"Center\"><Image Width=\"{1}\" Height=\"{2}\" RenderOptions.BitmapScalingMode=\"HighQuality\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"{0}\" /></Image.Source></Image></Paragraph>", new object[] { sourcePath, logoImageWidth, logoImageHeight });
                    }
                }
                // The fixed title block is a centred act-name line, then the main heading at 2.5
                // times the body size, then the contract date at 1.75 times.
                xamlBuilder.AppendFormat("<Paragraph Margin=\"0 0 0 15\" TextAlignment=\"Center\">Terms of Employment (Information) Act 1994</Paragraph>", new object[0]);
                xamlBuilder.AppendFormat("<Paragraph Margin=\"0 0 0 15\" TextAlignment=\"Center\" FontSize=\"{0}\" LineHeight=\"{0}\" LineStackingStrategy=\"BlockLineHeight\">Written Statement of Terms of Employment<LineBreak />(Contract of Employment)</Paragraph>", this.Context.ContractsSettings.BodyFontSize * 2.5);
                // The date is formatted as the day number, the full month name, a comma and the
                // four-digit year.
                xamlBuilder.AppendFormat("<Paragraph TextAlignment=\"Center\" FontSize=\"{1}\">{0}</Paragraph>", this.DateOfContract.ToString("d MMMM, yyyy"), this.Context.ContractsSettings.BodyFontSize * 1.75);
                xamlBuilder.Append("<Paragraph> </Paragraph>");
                xamlBuilder.Append("<Paragraph> </Paragraph>");
                // The employer paragraph is opened here without being closed. The next
                // AppendFormat adds the address lines and the closing tag, so these two steps must
                // stay together.
                if (employer.IsUsingOrganisation)
                {
                    xamlBuilder.AppendFormat("<Paragraph>{0} (Hereinafter known as <Italic>The Organisation</Italic>)", employer.Name.ToXmlString());
                }
                else
                {
                    xamlBuilder.AppendFormat("<Paragraph>{0} (Hereinafter known as <Italic>The Company</Italic>)", employer.Name.ToXmlString());
                }
                // Each non-empty address line is passed through ToXmlString and prefixed with a
                // LineBreak. Empty or null lines add nothing, so there are no blank lines in the
                // address block.
                xamlBuilder.AppendFormat("{0}{1}{2}{3}</Paragraph>", new object[] { !string.IsNullOrEmpty(employer.AddressLine1) ? ("<LineBreak />" + employer.AddressLine1.ToXmlString()) : string.Empty, !string.IsNullOrEmpty(employer.AddressLine2) ? ("<LineBreak />" + employer.AddressLine2.ToXmlString()) : string.Empty, !string.IsNullOrEmpty(employer.AddressLine3) ? ("<LineBreak />" + employer.AddressLine3.ToXmlString()) : string.Empty, !string.IsNullOrEmpty(employer.AddressLine4) ? ("<LineBreak />" + employer.AddressLine4.ToXmlString()) : string.Empty });
                // Top-level numbering starts as {0}, so top-level sections render at depth one.
                // AddSection passes this same list to every top-level section rather than a new
                // one.
                List<int> sectionNumbering = new List<int>() { 0 };
                // Only template sections without a parent are taken, sorted by Order. Children are
                // reached through AddSection's recursion.
                List<ContractSection> topLevelSections = (from e in this.DataDefinedContractSections
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e).ToList<ContractSection>();
                // The layout splits the top-level sections by position. The first is always
                // printed in full, then the middle block, then the user sections, then the two
                // before last, then the last. With six sections the order is index 0; indices 1
                // and 2; the user sections; indices 3 and 4; index 5.
                this.AddSection(xamlBuilder, (from e in topLevelSections
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e).First<ContractSection>(), sectionNumbering, false, false);
                // Only this middle block and the two sections before the last receive isTrial. The
                // first section, the user sections and the last section are printed in full even
                // in trial mode.
                foreach (ContractSection section in from e in topLevelSections.Skip<ContractSection>(1).Take<ContractSection>(topLevelSections.Count - 4)
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e)
                {
                    this.AddSection(xamlBuilder, section, sectionNumbering, isTrial, false);
                }
                // User-written sections are inserted after the middle block and before the two
                // sections before the last. They are never restricted in trial mode.
                foreach (ContractSection userSection in (from e in this.UserDefinedContractSections
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e).ToList<ContractSection>())
                {
                    this.AddSection(xamlBuilder, userSection, sectionNumbering, false, false);
                }
                foreach (ContractSection section in from e in topLevelSections.Skip<ContractSection>(topLevelSections.Count - 3).Take<ContractSection>(2)
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e)
                {
                    this.AddSection(xamlBuilder, section, sectionNumbering, isTrial, false);
                }
                // The last section is kept with the following paragraphs, so its text stays on the
                // same page as the signature lines below.
                this.AddSection(xamlBuilder, (from e in topLevelSections
                    where !e.ParentSectionId.HasValue
                    orderby e.Order
                    select e).Last<ContractSection>(), sectionNumbering, false, true);
                // The blank spacer paragraphs and the employee signature line are KeepWithNext.
                // The employer line is KeepTogether, so the two-line label stays in one piece.
                xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");
                xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");
                // xml:space="preserve" keeps the double spaces and the tab inside the signature
                // lines, which XAML would otherwise collapse.
                xamlBuilder.Append("<Paragraph xml:space=\"preserve\" KeepWithNext=\"True\">Signed by employee  ____________________________________\tDate  ____________________________</Paragraph>");
                xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");
                xamlBuilder.Append("<Paragraph KeepTogether=\"True\" xml:space=\"preserve\">Signed by or on<LineBreak />behalf of employer  ____________________________________\tDate  ____________________________</Paragraph>");
                xamlBuilder.Append("</FlowDocument>");
                // XamlReader.Parse needs well-formed XAML. All the pieces above, including each
                // section's stored content, must together form valid markup, or parsing throws on
                // this worker thread.
                FlowDocument document = (FlowDocument) XamlReader.Parse(xamlBuilder.ToString());
                // Page size and padding are set again on the parsed document, from the same
                // settings used for the logo box, so pagination matches the geometry the logo was
                // sized for.
                document.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.PaperWidth, 96.0, MeasurementUnit.Millimeters);
                document.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.PaperHeight, 96.0, MeasurementUnit.Millimeters);
                document.PagePadding = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.LeftMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.TopMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.RightMargin, 96.0, MeasurementUnit.Millimeters), MeasurementUnitUtilities.ConvertToPixels(this.Context.ContractsSettings.BottomMargin, 96.0, MeasurementUnit.Millimeters));
                document.ColumnGap = this.Context.ContractsSettings.ColumnSpacing;
                // Each column width is the text width minus the gaps between columns, divided by
                // the number of columns. Example: 600 of text width, a gap of 20 and 2 columns
                // give (600 - 20) / 2 = 290.
                document.ColumnWidth = (((document.PageWidth - document.PagePadding.Left) - document.PagePadding.Right) - (this.Context.ContractsSettings.ColumnSpacing * (this.Context.ContractsSettings.NumberOfColumns - 1))) / ((double) this.Context.ContractsSettings.NumberOfColumns);
                // Any existing file is deleted first, including the empty one made by
                // Path.GetTempFileName. If that fails, the thread ends without writing, saving or
                // calling back, and a joining caller gets the error.
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                        return;
                    }
                }
                // The flow document's paginator is wrapped in ContractDocumentPaginator together
                // with the settings, this contract and the employer, and the XPS writer prints
                // through that wrapper.
                using (XpsDocument xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite))
                {
                    XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(new ContractDocumentPaginator(((IDocumentPaginatorSource) document).DocumentPaginator, this.Context.ContractsSettings, this, this.Context.Employer));
                    xpsDocument.Close();
                }
                // Deleting the temporary logo file is best effort. A failure is ignored and does
                // not stop the save or the callback.
                if (sourcePath != null)
                {
                    try
                    {
                        File.Delete(sourcePath);
                    }
                    catch
                    {
                    }
                }
                // Invoking an empty callback at SystemIdle waits until this thread's dispatcher
                // has drained all higher-priority work queued by the document. InvokeShutdown then
                // ends the dispatcher, so the worker thread can finish.
                document.Dispatcher.Invoke(DispatcherPriority.SystemIdle, (DispatcherOperationCallback) (delegate {
                    return null;
                }), null);
                document.Dispatcher.InvokeShutdown();
                // Changes are saved only when the context had none before this run. See the
                // comment on hasChanges.
                if (!hasChanges)
                {
                    this.Context.SaveChanges();
                }
                // The callback runs only if both a dispatcher and a callback were given. It is
                // marshalled with a blocking Invoke onto the caller's dispatcher and receives the
                // path of the written file.
                if ((dispatcher != null) && (dispatcherCallback != null))
                {
                    dispatcher.Invoke(new Action(delegate {
                        dispatcherCallback(filePath);
                    }), new object[0]);
                }
            });
            // The thread must be STA before Start. WPF documents and XAML parsing require it.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // With join true the call blocks until the file is written and rethrows a delete
            // failure captured by the worker. With join false it returns as soon as the thread has
            // started.
            if (join)
            {
                thread.Join();
                if (error != null)
                {
                    throw error;
                }
            }
        }

        /// <summary>
        /// Marks the contract and all its sections, template and user-written alike, for deletion
        /// in the context. Nothing is removed from storage until the context is saved elsewhere.
        /// </summary>
        public void Delete()
        {
            // ToList takes a snapshot first, because deleting a section changes the
            // ContractSections collection that would otherwise be enumerated at the same time.
            foreach (ContractSection section in this.ContractSections.ToList<ContractSection>())
            {
                section.Delete(this.Context);
            }
            this.Context.DeleteObject(this);
        }

        /// <summary>
        /// Returns the XAML attribute text for a section heading, built from the Heading1 font
        /// family, stretch, weight, style, size and colour settings. The family name is passed
        /// through ToXmlString.
        /// </summary>
        private string GetTitleParagraphAttributes(int level)
        {
            string fontFamily = this.Context.ContractsSettings.Heading1FontFamilyName;
            string fontStretch = this.Context.ContractsSettings.Heading1FontStretch;
            string fontWeight = this.Context.ContractsSettings.Heading1FontWeight;
            string fontStyle = this.Context.ContractsSettings.Heading1FontStyle;
            int fontSize = this.Context.ContractsSettings.Heading1FontSize;
            string fontColor = this.Context.ContractsSettings.Heading1FontColor;
            return string.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"", new object[] { fontFamily.ToXmlString(), fontStretch, fontWeight, fontStyle, fontSize, fontColor });
        }

        /// <summary>
        /// Changes to the agreement navigation do not pass through a scalar setter. This handler
        /// raises a property-changed notification for JlcAgreement whenever that association
        /// changes.
        /// </summary>
        public void InitializeCollectionTracking()
        {
            this.JlcAgreementReference.AssociationChanged += (s, a) => this.OnPropertyChanged("JlcAgreement");
        }

        /// <summary>
        /// Only Modified or Unchanged count as in the context. Added, Deleted and Detached entities
        /// all return false.
        /// </summary>
        public bool IsInContext()
        {
            return (this.EntityState == System.Data.EntityState.Modified) || (this.EntityState == System.Data.EntityState.Unchanged);
        }

        /// <summary>
        /// This hook and the ones below do nothing while the entity is Detached. Values set on an
        /// untracked object leave the derived fields as they are until a later change is made while
        /// tracked.
        /// </summary>
        private void OnDateOfBirthChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsUnder18();
            }
        }

        /// <summary>
        /// Commencement date is the preferred start of the probation period, so a change here
        /// rechecks whether probation still runs past the contract date.
        /// </summary>
        private void OnCommencementDateChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsProbationaryPeriodApplicable();
            }
        }

        /// <summary>
        /// The previous employment date is used as the probation start when there is no
        /// commencement date.
        /// </summary>
        private void OnPreviousEmploymentDateChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsProbationaryPeriodApplicable();
            }
        }

        private void OnProbationaryPeriodLengthChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsProbationaryPeriodApplicable();
            }
        }

        private void OnProbationaryPeriodTypeChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsProbationaryPeriodApplicable();
            }
        }

        /// <summary>
        /// Duration length and unit only affect the expiry of Temporary contracts, but the
        /// recalculation runs for every contract type.
        /// </summary>
        private void OnExpectedTemporaryDurationLengthChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateDateOfExpiration();
            }
        }

        private void OnExpectedTemporaryDurationTypeChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateDateOfExpiration();
            }
        }

        private void OnFixedTermExpirationDateChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateDateOfExpiration();
            }
        }

        /// <summary>
        /// The contract date is an input to all three calculations: age at contract, expiry
        /// measured from it, and probation compared against it. A change therefore reruns all
        /// three.
        /// </summary>
        private void OnDateOfContractChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateIsUnder18();
                this.UpdateDateOfExpiration();
                this.UpdateIsProbationaryPeriodApplicable();
            }
        }

        /// <summary>
        /// Changing the type switches between a computed expiry, a fixed end date and no expiry.
        /// </summary>
        private void OnContractTypeChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateDateOfExpiration();
            }
        }

        /// <summary>
        /// A signature date is required for a contract to be current or expired, so status is
        /// rechecked whenever it changes.
        /// </summary>
        private void OnDateOfSignatureChanged()
        {
            if (this.EntityState != System.Data.EntityState.Detached)
            {
                this.UpdateStatus();
            }
        }

        /// <summary>
        /// Rebuilds the template sections. It marks every existing template section for deletion,
        /// then parses the section definition this contract is tied to and adds fresh sections from
        /// it. User-written sections are not touched.
        /// </summary>
        public void Populate()
        {
            // ToList snapshots the sections because DataDefinedContractSections is a live query
            // over ContractSections, which DeleteObject changes during the loop.
            foreach (ContractSection section in this.DataDefinedContractSections.ToList<ContractSection>())
            {
                this.Context.DeleteObject(section);
            }
            XmlDocument document = new XmlDocument();
            // A null XmlResolver stops XmlDocument from resolving external resources such as DTDs
            // referenced by the definition text.
            document.XmlResolver = null;
            // First throws if the definition with this contract's ContractSectionsDefinitionId no
            // longer exists.
            document.LoadXml(this.Context.ContractSectionsDefinitions.First<ContractSectionsDefinition>(e => e.Id == this.ContractSectionsDefinitionId).Content);
            // Only ContractSection elements directly under the root start the tree. Deeper levels
            // are found by AddSections using the same element name.
            this.AddSections(null, document.DocumentElement.SelectNodes("ContractSection"), "ContractSection");
        }

        /// <summary>
        /// Creates one ContractSection for each qualifying element in xnlSections, in document
        /// order, and recurses depth-first into its child elements. Each section is linked to
        /// parentSection and added to this contract.
        /// </summary>
        private void AddSections(ContractSection parentSection, XmlNodeList xnlSections, string xpath)
        {
            // Order restarts at 1 for every sibling group and counts only the sections actually
            // kept. Skipped elements leave no gaps.
            int order = 1;
            foreach (XmlElement element in xnlSections)
            {
                // Content is processed only if the Content element has a text node. Its InnerText
                // runs through condition and variable processing, and a missing or text-less
                // Content gives null.
                string content = (element.SelectSingleNode("Content[text()]") != null) ? this.ProcessConditionsAndVariables(element.SelectSingleNode("Content").InnerText) : null;
                // An element is kept if its processed content is not blank, or if it has any child
                // section elements. A parent whose children all turn out blank is still created,
                // with no content and no children.
                if (!string.IsNullOrWhiteSpace(content) || (element.SelectNodes(xpath).Count != 0))
                {
                    // DateLastUpdated and Id are parsed with DateTime.Parse and int.Parse, so a
                    // missing or malformed attribute throws and stops Populate. The date is parsed
                    // with the current culture's rules.
                    DateTime time = DateTime.Parse(element.GetAttribute("DateLastUpdated"));
                    // IsTitleHidden is true whenever the attribute is present, whatever its value.
                    // Content is stored as XAML converted from the processed HTML.
                    ContractSection section = new ContractSection {
                        Title = element.GetAttribute("Title"),
                        Description = element.GetAttribute("Description"),
                        IsTitleHidden = element.HasAttribute("IsTitleHidden"),
                        Content = string.IsNullOrWhiteSpace(content) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(content, false),
                        ParentSection = parentSection,
                        Order = order++,
                        AdminId = new int?(int.Parse(element.GetAttribute("Id"))),
                        AdminDateLastUpdated = new DateTime?(time)
                    };
                    // The section is added before its children are created, so each child can take
                    // it as ParentSection. The stored order of the collection is parent first,
                    // then its subtree.
                    this.ContractSections.Add(section);
                    this.AddSections(section, element.SelectNodes(xpath), xpath);
                }
            }
        }

        /// <summary>
        /// Turns template HTML into final HTML for this contract. It resolves
        /// {{if:...}}...{{endif}} blocks, substitutes each &lt;variable property="..."/&gt; with a
        /// formatted property value, then strips empty elements and trims. Null or empty input, and
        /// content that is blank after the conditions, both return an empty string.
        /// </summary>
        private string ProcessConditionsAndVariables(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            // Removes blocks with nothing between {{if:...}} and {{endif}} before evaluation,
            // since they would produce nothing either way.
            content = Regex.Replace(content, "\\{\\{if\\:([^\\}]+)\\}\\}\\{\\{endif\\}\\}", "");
            Regex ifRegex = new Regex(@"\{\{if\:");
            int startIndex = 0;
            Match match = ifRegex.Match(content, startIndex);
            // Each {{if: found is handed to ProcessConditionStartMatch, which returns the whole
            // content with that block resolved or unchanged. The search then resumes one character
            // after the previous match start, clamped to the content length.
            while (match.Success)
            {
                content = this.ProcessConditionStartMatch(content, match.Index);
                startIndex = Math.Min(match.Index + 1, content.Length);
                match = ifRegex.Match(content, startIndex);
            }
            // If the conditions removed everything but whitespace, the section has no content, and
            // AddSections will skip it unless it has child elements.
            if (string.IsNullOrEmpty(content.Trim()))
            {
                return string.Empty;
            }
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // The pattern matches self-closing variable tags with at least one character of
            // attributes. Each tag must itself be well-formed XML, because it is loaded with
            // LoadXml, which throws otherwise.
            Regex variableRegex = new Regex("\\<variable[^\\>]+\\/\\>");
            MatchCollection variableMatches = variableRegex.Matches(content);
            if (variableMatches.Count > 0)
            {
                foreach (Match variableMatch in variableMatches)
                {
                    document.LoadXml(variableMatch.Value);
                    XmlElement documentElement = document.DocumentElement;
                    // The property name is looked up on Contract first and then on Employer, by
                    // GetPropertyValue. An unknown name gives null, which prints as nothing.
                    object value = this.GetPropertyValue(documentElement.GetAttribute("property"));
                    // Dates print as day, full month name, comma and four-digit year. RateOfPay
                    // keeps 2 to 4 decimals, so 12.5 prints "12.50" and 12.34567 prints "12.3457".
                    // Other decimals drop trailing zeros, so 37.5 prints "37.5" and 20 prints
                    // "20". Any other value uses ToString with line breaks turned into <br />, so
                    // a bool prints "True" or "False".
                    string newValue = (value == null) ? "" : ((value is DateTime) ? ((DateTime) value).ToString("d MMMM, yyyy") : ((value is decimal) ? ((decimal) value).ToString((string.Compare(documentElement.GetAttribute("property"), "RateOfPay", StringComparison.OrdinalIgnoreCase) == 0) ? "#0.00##" : "#0.####") : value.ToString().Replace(Environment.NewLine, "<br />")));
                    // Replace substitutes every identical copy of the tag at once. A repeated tag
                    // in the match list just repeats a replacement that finds nothing more to
                    // change.
                    content = content.Replace(variableMatch.Value, newValue);
                }
            }
            // Removes attribute-free elements that hold only whitespace or &nbsp;, such as
            // <p>&nbsp;</p>, so paragraphs emptied by conditions or blank variables do not print
            // as gaps.
            content = Regex.Replace(content, @"\<[A-Za-z0-9]+\>(\&nbsp\;|\s)*\<\/[A-Za-z0-9]+\>", "");
            return content.Trim();
        }

        /// <summary>
        /// Resolves the {{if:condition}}...{{endif}} block that starts at index and returns the
        /// updated content. Three condition forms are understood: a bare property with optional
        /// "!", property = or != text, and property compared by &amp;lt;, &amp;lt;=, &amp;gt; or
        /// &amp;gt;= with a number. Any other form leaves the content unchanged.
        /// </summary>
        private string ProcessConditionStartMatch(string content, int index)
        {
            Regex ifRegex = new Regex(@"\{\{if\:");
            Regex endifRegex = new Regex(@"\{\{endif\}\}");
            // Both searches start one character past the current {{if:, so they find what follows
            // this block's opening tag.
            Match nextIf = ifRegex.Match(content, index + 1);
            Match nextEndif = endifRegex.Match(content, index + 1);
            // A nested block is resolved first and this block is then retried at the same index,
            // so the lazy match below always pairs an opening tag with its own {{endif}}. Example:
            // in {{if:A}}x{{if:B}}y{{endif}}z{{endif}} the B block is replaced before A is
            // matched. A nested block left as written leaves this block as written too.
            if ((nextIf.Success && nextEndif.Success) && (nextIf.Index < nextEndif.Index))
            {
                string nested = this.ProcessConditionStartMatch(content, nextIf.Index);
                if (nested == content)
                {
                    return content;
                }
                content = nested;
                return this.ProcessConditionStartMatch(content, index);
            }
            // Without a later {{endif}} the block cannot be closed, so the content is returned
            // unchanged.
            if (!nextEndif.Success)
            {
                return content;
            }
            // Singleline lets the block body span line breaks. The condition is the text up to the
            // first "}", and the body is matched lazily up to the nearest {{endif}}.
            Regex blockRegex = new Regex(@"\{\{if\:(?<condition>[^\}]+)\}\}(?<value>.+?)\{\{endif\}\}", RegexOptions.Singleline);
            Match block = blockRegex.Match(content, index);
            string condition = block.Groups["condition"].Value;
            // Bare form: "IsShiftWork" keeps the body only when the value equals true.
            // "!IsShiftWork" keeps it when the value is false or null. A non-bool value, such as a
            // set string, is never equal to true or false, so only the null case of a negated
            // condition keeps the body.
            if (Regex.IsMatch(condition, "^!?[A-Za-z0-9\\-_]+$"))
            {
                bool isNegated = condition[0] == '!';
                if (isNegated)
                {
                    condition = condition.Substring(1);
                }
                object value = this.GetPropertyValue(condition);
                // content.Replace substitutes every identical copy of the block text in the
                // content, not only the copy at index. The result is either the body or nothing.
                return content.Replace(block.Value, ((((value == null) && isNegated) || object.Equals(value, !isNegated)) ? block.Groups["value"].Value : ""));
            }
            // Equality form, for example "ContractType=Temporary". The compared text is everything
            // after the operator and any spaces following it, including any trailing spaces.
            if (Regex.IsMatch(condition, "^[A-Za-z0-9\\-_]+\\s*!?=\\s*.+$"))
            {
                Regex equalityRegex = new Regex(@"^(?<property>[A-Za-z0-9\-_]+)\s*(?<operator>!?=)\s*(?<value>.+)$");
                Match equalityMatch = equalityRegex.Match(condition);
                // The value is turned into text with Convert.ToString and compared ordinally, so
                // case matters. A bool must be written as "True" or "False", and decimals follow
                // the current culture's number format.
                object objToCompare = this.GetPropertyValue(equalityMatch.Groups["property"].Value);
                string equalityOperator = equalityMatch.Groups["operator"].Value;
                string strToCompare = equalityMatch.Groups["value"].Value;
                if (equalityOperator == "=")
                {
                    // The literal NULL tests for absence: "=NULL" keeps the body when the value is
                    // null or prints as an empty string. Any other text keeps it only on an exact
                    // ordinal match.
                    return content.Replace(block.Value, ((strToCompare == "NULL") ? (((object.Equals(objToCompare, null) || (objToCompare.ToString().Length == 0)) ? block.Groups["value"].Value : "")) : ((string.CompareOrdinal(Convert.ToString(objToCompare), strToCompare) == 0) ? block.Groups["value"].Value : "")));
                }
                if (equalityOperator == "!=")
                {
                    // "!=NULL" keeps the body only when the value exists and prints as a non-empty
                    // string. Any other text keeps it when the printed value differs.
                    return content.Replace(block.Value, ((strToCompare == "NULL") ? (((!object.Equals(objToCompare, null) && (objToCompare.ToString().Length > 0)) ? block.Groups["value"].Value : "")) : ((string.CompareOrdinal(Convert.ToString(objToCompare), strToCompare) != 0) ? block.Groups["value"].Value : "")));
                }
            }
            // Relational form. The operators appear HTML-escaped because the template content is
            // HTML, where < and > are written as &lt; and &gt;. A condition such as 'X &lt;= 5'
            // does not fit the equality pattern above, because '&' follows the name rather than
            // '='.
            if (Regex.IsMatch(condition, "^[A-Za-z0-9\\-_]+\\s*\\&[gl]t\\;=?\\s*.+$"))
            {
                Regex comparisonRegex = new Regex(@"^(?<property>[A-Za-z0-9\-_]+)\s*(?<operator>\&[gl]t\;=?)\s*(?<value>.+)$");
                Match comparisonMatch = comparisonRegex.Match(condition);
                object operand = this.GetPropertyValue(comparisonMatch.Groups["property"].Value);
                string comparisonOperator = comparisonMatch.Groups["operator"].Value;
                // The right-hand side must parse as a decimal, or decimal.Parse throws and
                // Populate fails. The comparison itself is delegated to ObjectUtilities.
                decimal comparand = decimal.Parse(comparisonMatch.Groups["value"].Value);
                if (comparisonOperator == "&lt;")
                {
                    return content.Replace(block.Value, (ObjectUtilities.IsLessThan(operand, comparand) ? block.Groups["value"].Value : ""));
                }
                if (comparisonOperator == "&lt;=")
                {
                    return content.Replace(block.Value, (ObjectUtilities.IsLessThanOrEqual(operand, comparand) ? block.Groups["value"].Value : ""));
                }
                if (comparisonOperator == "&gt;")
                {
                    return content.Replace(block.Value, (ObjectUtilities.IsGreaterThan(operand, comparand) ? block.Groups["value"].Value : ""));
                }
                if (comparisonOperator == "&gt;=")
                {
                    return content.Replace(block.Value, (ObjectUtilities.IsGreaterThanOrEqual(operand, comparand) ? block.Groups["value"].Value : ""));
                }
            }
            // An unrecognised condition leaves the content unchanged, and the caller moves past
            // this {{if: and carries on searching.
            return content;
        }

        /// <summary>
        /// Reads a public property by exact, case-sensitive name through reflection. Contract's own
        /// properties win over Employer's, so "Name" gives the contract's employee name, not the
        /// employer's. A name found on neither type returns null.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            PropertyInfo property = typeof(Contract).GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                value = property.GetValue(this, null);
            }
            else
            {
                // Employer properties are read from Context.Employer, the current employer record,
                // not from the employer values copied onto this contract.
                property = typeof(Employer).GetProperty(propertyName);
                if (property != null)
                {
                    value = property.GetValue(this.Context.Employer, null);
                }
            }
            return value;
        }

        /// <summary>
        /// Reloads the employer's template definition from the XML embedded in this assembly and
        /// saves the context, which also commits any other pending changes in it.
        /// </summary>
        public void RefreshContractSectionDefintion()
        {
            this.Context.Employer.TemplateContractSectionsDefinition = null;
            // GetManifestResourceStream returns null when no resource has this exact name. The
            // StreamReader constructor then throws, and the template has already been set to null
            // in memory.
            using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Belvovan.IE.BrightContracts.Data.Resources.ContractSectionsDefinition.xml")))
            {
                this.Context.Employer.TemplateContractSectionsDefinition = reader.ReadToEnd();
            }
            this.Context.SaveChanges();
        }

        /// <summary>
        /// Recomputes DateOfExpiration from the contract type. Only when the value actually changes
        /// does it store it and rerun UpdateStatus. Type and unit names are matched without regard
        /// to case.
        /// </summary>
        private void UpdateDateOfExpiration()
        {
            DateTime? newDateOfExpiration = null;
            if (string.Compare(this.ContractType, "Temporary", StringComparison.OrdinalIgnoreCase) == 0)
            {
                decimal? expectedTemporaryDurationLength = this.ExpectedTemporaryDurationLength;
                // A missing duration counts as 0, so a Temporary contract without a length expires
                // on its contract date.
                double durationLength = (double) expectedTemporaryDurationLength.GetValueOrDefault();
                if (string.Compare(this.ExpectedTemporaryDurationType, "day(s)", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    newDateOfExpiration = new DateTime?(this.DateOfContract.AddDays(durationLength));
                }
                else if (string.Compare(this.ExpectedTemporaryDurationType, "week(s)", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A length of 2.5 weeks becomes 17.5 days, because fractions of a day are
                    // kept.
                    newDateOfExpiration = new DateTime?(this.DateOfContract.AddDays(durationLength * 7.0));
                }
                else if (string.Compare(this.ExpectedTemporaryDurationType, "month(s)", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Months add whole calendar months and then the fraction as 30-day months. For
                    // example, 2.5 months gives AddMonths(2) plus 15 days.
                    DateTime afterWholeMonths = this.DateOfContract.AddMonths((int) Math.Floor(durationLength));
                    newDateOfExpiration = new DateTime?(afterWholeMonths.AddDays((durationLength % 1.0) * 30.0));
                }
                else if (string.Compare(this.ExpectedTemporaryDurationType, "year(s)", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DateTime afterWholeYears = this.DateOfContract.AddYears((int) Math.Floor(durationLength));
                    // Years add whole calendar years and then the fraction of a 365-day year, so
                    // 1.5 years gives AddYears(1) plus 182.5 days. An unrecognised unit leaves the
                    // expiry null.
                    newDateOfExpiration = new DateTime?(afterWholeYears.AddDays((durationLength % 1.0) * 365.0));
                }
            }
            else if (string.Compare(this.ContractType, "Fixed Term", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Fixed Term and Specific Purpose contracts both take their expiry from
                // FixedTermExpirationDate, which may be null.
                newDateOfExpiration = this.FixedTermExpirationDate;
            }
            else if (string.Compare(this.ContractType, "Specific Purpose", StringComparison.OrdinalIgnoreCase) == 0)
            {
                newDateOfExpiration = this.FixedTermExpirationDate;
            }
            else
            {
                newDateOfExpiration = null;
            }
            DateTime? dateOfExpiration = this.DateOfExpiration;
            // Both presence and value are compared. Going from a date to null, or from null to a
            // date, counts as a change and triggers a status update.
            if ((newDateOfExpiration.HasValue != dateOfExpiration.HasValue) || (newDateOfExpiration.HasValue && (newDateOfExpiration.GetValueOrDefault() != dateOfExpiration.GetValueOrDefault())))
            {
                this.DateOfExpiration = newDateOfExpiration;
                this.UpdateStatus();
            }
        }

        /// <summary>
        /// Sets IsProbationaryPeriodApplicable to whether probation, measured from the start date,
        /// ends after the contract date. When it cannot tell, it leaves the flag as it was: no
        /// start date, no length, or a unit other than weeks or months.
        /// </summary>
        private void UpdateIsProbationaryPeriodApplicable()
        {
            DateTime? probationStart;
            // The commencement date is preferred, and the previous employment date is used only
            // when there is no commencement date.
            DateTime? commencementDate = this.CommencementDate;
            if (commencementDate.HasValue)
            {
                commencementDate = this.CommencementDate;
                probationStart = new DateTime?(commencementDate.Value);
            }
            else
            {
                probationStart = this.PreviousEmploymentDate;
            }
            if (probationStart.HasValue)
            {
                decimal? probationaryPeriodLength = this.ProbationaryPeriodLength;
                // The condition passes only when a length exists and the unit is "week(s)" or
                // "month(s)", ignoring case.
                if (probationaryPeriodLength.HasValue && !((string.Compare(this.ProbationaryPeriodType, "week(s)", StringComparison.OrdinalIgnoreCase) != 0) && (string.Compare(this.ProbationaryPeriodType, "month(s)", StringComparison.OrdinalIgnoreCase) != 0)))
                {
                    DateTime probationEnd;
                    if (string.Compare(this.ProbationaryPeriodType, "week(s)", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        DateTime start = probationStart.Value;
                        probationaryPeriodLength = this.ProbationaryPeriodLength;
                        // Weeks keep fractions: 1.5 weeks is 10.5 days.
                        probationEnd = start.AddDays((double) probationaryPeriodLength.Value * 7.0);
                    }
                    else
                    {
                        DateTime start = probationStart.Value;
                        probationaryPeriodLength = this.ProbationaryPeriodLength;
                        // Months drop any fraction, so 6.9 months counts as 6 whole calendar
                        // months.
                        probationEnd = start.AddMonths((int) Math.Floor((double) probationaryPeriodLength.Value));
                    }
                    // Example: a commencement 2 months before the contract date with a 6-month
                    // probation ends 4 months after the contract date, so the flag is set. A
                    // probation ending on or before the contract date clears it.
                    this.IsProbationaryPeriodApplicable = probationEnd > this.DateOfContract;
                }
            }
        }

        /// <summary>
        /// Sets IsUnder18 from the age on DateOfContract, not on today's date. A missing birth date
        /// counts as not under 18.
        /// </summary>
        private void UpdateIsUnder18()
        {
            if (!this.DateOfBirth.HasValue)
            {
                this.IsUnder18 = false;
            }
            else
            {
                DateTime dateOfBirth = this.DateOfBirth.Value;
                // Age is the difference in years, reduced by one if the birthday has not yet come
                // by the contract date in that year. For example, a contract on the 14th of the
                // birth month, 18 years on from a birth on the 15th, gives 17, so the flag is set.
                int age = this.DateOfContract.Year - dateOfBirth.Year;
                if ((this.DateOfContract.Month < dateOfBirth.Month) || ((this.DateOfContract.Month == dateOfBirth.Month) && (this.DateOfContract.Day < dateOfBirth.Day)))
                {
                    age--;
                }
                this.IsUnder18 = age < 18;
            }
        }

        /// <summary>
        /// Recomputes IsCurrent, IsExpiring and IsExpired against DateTime.Now. It then notifies
        /// the employee of any change to current or expiring status. It does nothing for Deleted or
        /// Detached contracts.
        /// </summary>
        internal void UpdateStatus()
        {
            if ((this.EntityState != System.Data.EntityState.Deleted) && (this.EntityState != System.Data.EntityState.Detached))
            {
                DateTime now = DateTime.Now;
                bool isCurrentChanged = false;
                bool isExpiringChanged = false;
                // Current means signed, dated today or earlier, and either without an expiry or
                // expiring after now. An unsigned contract is never current.
                bool isCurrent = (this.DateOfSignature.HasValue && (this.DateOfContract <= now)) && (!this.DateOfExpiration.HasValue || (this.DateOfExpiration.Value > now));
                if (isCurrent != this.IsCurrent)
                {
                    this.IsCurrent = isCurrent;
                    isCurrentChanged = true;
                }
                // Expiring needs the updated IsCurrent, a future expiry, and now to fall within
                // IsExpiringDays of that expiry. Example: expiry in 10 days sets it, expiry in 40
                // days clears it.
                bool isExpiring = (!this.IsCurrent || !this.DateOfExpiration.HasValue) || !(now < this.DateOfExpiration.Value) ? false : (now > this.DateOfExpiration.Value.AddDays(-IsExpiringDays));
                if (isExpiring != this.IsExpiring)
                {
                    this.IsExpiring = isExpiring;
                    isExpiringChanged = true;
                }
                // Expired means signed with an expiry at or before now. With no expiry, the lifted
                // comparison with null is false, so a contract without an end date never counts as
                // expired.
                this.IsExpired = this.DateOfSignature.HasValue && (this.DateOfExpiration <= now);
                // If the current status changed, only UpdateCurrentContract is called, even when
                // expiring changed too. UpdateIsFlagged is called only when expiring alone
                // changed.
                if (isCurrentChanged)
                {
                    this.Employee.UpdateCurrentContract();
                }
                else if (isExpiringChanged)
                {
                    this.Employee.UpdateIsFlagged();
                }
            }
        }

        /// <summary>
        /// Exposes the entity's tracking state through the IEntity interface by forwarding to
        /// EntityObject.EntityState.
        /// </summary>
        System.Data.EntityState IEntity.EntityState
        {
            get
            {
                return this.EntityState;
            }
        }

        /// <summary>
        /// This is the entity key. Each setter in this class skips notification when the value is
        /// unchanged and wraps the write in ReportPropertyChanging and ReportPropertyChanged.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false), DataMember]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// This id selects which stored section definition Populate parses. The constructor points
        /// it at the newest definition.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public int ContractSectionsDefinitionId
        {
            get
            {
                return this._ContractSectionsDefinitionId;
            }
            set
            {
                if (this._ContractSectionsDefinitionId != value)
                {
                    this.ReportPropertyChanging("ContractSectionsDefinitionId");
                    this._ContractSectionsDefinitionId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ContractSectionsDefinitionId");
                }
            }
        }

        /// <summary>
        /// Holds both template sections and user-written sections in one collection. The
        /// IsUserDefined flag tells them apart, and DataDefinedContractSections and
        /// UserDefinedContractSections filter on it.
        /// </summary>
        [EdmRelationshipNavigationProperty("BrightContracts", "ContractContractSection", "ContractSection"), DataMember, XmlIgnore, SoapIgnore]
        public EntityCollection<ContractSection> ContractSections
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedCollection<ContractSection>("BrightContracts.ContractContractSection", "ContractSection");
            }
            // A null value is ignored. A non-null collection is attached through
            // InitializeRelatedCollection.
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships) this).RelationshipManager.InitializeRelatedCollection<ContractSection>("BrightContracts.ContractContractSection", "ContractSection", value);
                }
            }
        }

        /// <summary>
        /// This column is not nullable, so SetValidValue with false rejects a null name with an
        /// exception instead of storing it. The same rule holds for every string property here
        /// whose attribute says IsNullable=false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string EmployerName
        {
            get
            {
                return this._EmployerName;
            }
            set
            {
                if (this._EmployerName != value)
                {
                    this.ReportPropertyChanging("EmployerName");
                    this._EmployerName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("EmployerName");
                }
            }
        }

        /// <summary>
        /// Nullable string columns pass true to SetValidValue, so null is stored as it is.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string EmployerTradeName
        {
            get
            {
                return this._EmployerTradeName;
            }
            set
            {
                if (this._EmployerTradeName != value)
                {
                    this.ReportPropertyChanging("EmployerTradeName");
                    this._EmployerTradeName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerTradeName");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string EmployerAddressLine1
        {
            get
            {
                return this._EmployerAddressLine1;
            }
            set
            {
                if (this._EmployerAddressLine1 != value)
                {
                    this.ReportPropertyChanging("EmployerAddressLine1");
                    this._EmployerAddressLine1 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine1");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string EmployerAddressLine2
        {
            get
            {
                return this._EmployerAddressLine2;
            }
            set
            {
                if (this._EmployerAddressLine2 != value)
                {
                    this.ReportPropertyChanging("EmployerAddressLine2");
                    this._EmployerAddressLine2 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine2");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string EmployerAddressLine3
        {
            get
            {
                return this._EmployerAddressLine3;
            }
            set
            {
                if (this._EmployerAddressLine3 != value)
                {
                    this.ReportPropertyChanging("EmployerAddressLine3");
                    this._EmployerAddressLine3 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine3");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string EmployerAddressLine4
        {
            get
            {
                return this._EmployerAddressLine4;
            }
            set
            {
                if (this._EmployerAddressLine4 != value)
                {
                    this.ReportPropertyChanging("EmployerAddressLine4");
                    this._EmployerAddressLine4 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine4");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this.ReportPropertyChanging("Title");
                    this._Title = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Title");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    this._Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string MiddleName
        {
            get
            {
                return this._MiddleName;
            }
            set
            {
                if (this._MiddleName != value)
                {
                    this.ReportPropertyChanging("MiddleName");
                    this._MiddleName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("MiddleName");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string Surname
        {
            get
            {
                return this._Surname;
            }
            set
            {
                if (this._Surname != value)
                {
                    this.ReportPropertyChanging("Surname");
                    this._Surname = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Surname");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string AddressLine1
        {
            get
            {
                return this._AddressLine1;
            }
            set
            {
                if (this._AddressLine1 != value)
                {
                    this.ReportPropertyChanging("AddressLine1");
                    this._AddressLine1 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine1");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string AddressLine2
        {
            get
            {
                return this._AddressLine2;
            }
            set
            {
                if (this._AddressLine2 != value)
                {
                    this.ReportPropertyChanging("AddressLine2");
                    this._AddressLine2 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine2");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string AddressLine3
        {
            get
            {
                return this._AddressLine3;
            }
            set
            {
                if (this._AddressLine3 != value)
                {
                    this.ReportPropertyChanging("AddressLine3");
                    this._AddressLine3 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine3");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string AddressLine4
        {
            get
            {
                return this._AddressLine4;
            }
            set
            {
                if (this._AddressLine4 != value)
                {
                    this.ReportPropertyChanging("AddressLine4");
                    this._AddressLine4 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine4");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public int GenderId
        {
            get
            {
                return this._GenderId;
            }
            set
            {
                if (this._GenderId != value)
                {
                    this.ReportPropertyChanging("GenderId");
                    this._GenderId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("GenderId");
                }
            }
        }

        /// <summary>
        /// The hook runs after ReportPropertyChanged, so UpdateIsUnder18 reads the new birth date.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? DateOfBirth
        {
            get
            {
                return this._DateOfBirth;
            }
            set
            {
                if (this._DateOfBirth != value)
                {
                    this.ReportPropertyChanging("DateOfBirth");
                    this._DateOfBirth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateOfBirth");
                    this.OnDateOfBirthChanged();
                }
            }
        }

        /// <summary>
        /// A change reruns the probation check, and so do changes to PreviousEmploymentDate,
        /// ProbationaryPeriodLength and ProbationaryPeriodType.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? CommencementDate
        {
            get
            {
                return this._CommencementDate;
            }
            set
            {
                if (this._CommencementDate != value)
                {
                    this.ReportPropertyChanging("CommencementDate");
                    this._CommencementDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CommencementDate");
                    this.OnCommencementDateChanged();
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? PreviousEmploymentDate
        {
            get
            {
                return this._PreviousEmploymentDate;
            }
            set
            {
                if (this._PreviousEmploymentDate != value)
                {
                    this.ReportPropertyChanging("PreviousEmploymentDate");
                    this._PreviousEmploymentDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreviousEmploymentDate");
                    this.OnPreviousEmploymentDateChanged();
                }
            }
        }

        /// <summary>
        /// This flag is recomputed by UpdateIsProbationaryPeriodApplicable. A value assigned
        /// directly stands until one of the probation inputs or the contract date changes.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsProbationaryPeriodApplicable
        {
            get
            {
                return this._IsProbationaryPeriodApplicable;
            }
            set
            {
                if (this._IsProbationaryPeriodApplicable != value)
                {
                    this.ReportPropertyChanging("IsProbationaryPeriodApplicable");
                    this._IsProbationaryPeriodApplicable = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsProbationaryPeriodApplicable");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public decimal? ProbationaryPeriodLength
        {
            get
            {
                return this._ProbationaryPeriodLength;
            }
            set
            {
                if (this._ProbationaryPeriodLength != value)
                {
                    this.ReportPropertyChanging("ProbationaryPeriodLength");
                    this._ProbationaryPeriodLength = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ProbationaryPeriodLength");
                    this.OnProbationaryPeriodLengthChanged();
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string ProbationaryPeriodType
        {
            get
            {
                return this._ProbationaryPeriodType;
            }
            set
            {
                if (this._ProbationaryPeriodType != value)
                {
                    this.ReportPropertyChanging("ProbationaryPeriodType");
                    this._ProbationaryPeriodType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("ProbationaryPeriodType");
                    this.OnProbationaryPeriodTypeChanged();
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string JobType
        {
            get
            {
                return this._JobType;
            }
            set
            {
                if (this._JobType != value)
                {
                    this.ReportPropertyChanging("JobType");
                    this._JobType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("JobType");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string JobDescription
        {
            get
            {
                return this._JobDescription;
            }
            set
            {
                if (this._JobDescription != value)
                {
                    this.ReportPropertyChanging("JobDescription");
                    this._JobDescription = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("JobDescription");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string PlaceOfWork
        {
            get
            {
                return this._PlaceOfWork;
            }
            set
            {
                if (this._PlaceOfWork != value)
                {
                    this.ReportPropertyChanging("PlaceOfWork");
                    this._PlaceOfWork = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PlaceOfWork");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsExpectedToWorkElsewhere
        {
            get
            {
                return this._IsExpectedToWorkElsewhere;
            }
            set
            {
                if (this._IsExpectedToWorkElsewhere != value)
                {
                    this.ReportPropertyChanging("IsExpectedToWorkElsewhere");
                    this._IsExpectedToWorkElsewhere = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsExpectedToWorkElsewhere");
                }
            }
        }

        /// <summary>
        /// A change reruns UpdateDateOfExpiration, and so do changes to the unit,
        /// FixedTermExpirationDate and ContractType.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public decimal? ExpectedTemporaryDurationLength
        {
            get
            {
                return this._ExpectedTemporaryDurationLength;
            }
            set
            {
                if (this._ExpectedTemporaryDurationLength != value)
                {
                    this.ReportPropertyChanging("ExpectedTemporaryDurationLength");
                    this._ExpectedTemporaryDurationLength = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ExpectedTemporaryDurationLength");
                    this.OnExpectedTemporaryDurationLengthChanged();
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string ExpectedTemporaryDurationType
        {
            get
            {
                return this._ExpectedTemporaryDurationType;
            }
            set
            {
                if (this._ExpectedTemporaryDurationType != value)
                {
                    this.ReportPropertyChanging("ExpectedTemporaryDurationType");
                    this._ExpectedTemporaryDurationType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("ExpectedTemporaryDurationType");
                    this.OnExpectedTemporaryDurationTypeChanged();
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public DateTime? FixedTermExpirationDate
        {
            get
            {
                return this._FixedTermExpirationDate;
            }
            set
            {
                if (this._FixedTermExpirationDate != value)
                {
                    this.ReportPropertyChanging("FixedTermExpirationDate");
                    this._FixedTermExpirationDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("FixedTermExpirationDate");
                    this.OnFixedTermExpirationDateChanged();
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string SpecificPurpose
        {
            get
            {
                return this._SpecificPurpose;
            }
            set
            {
                if (this._SpecificPurpose != value)
                {
                    this.ReportPropertyChanging("SpecificPurpose");
                    this._SpecificPurpose = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("SpecificPurpose");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsEmployedOutsideOfState
        {
            get
            {
                return this._IsEmployedOutsideOfState;
            }
            set
            {
                if (this._IsEmployedOutsideOfState != value)
                {
                    this.ReportPropertyChanging("IsEmployedOutsideOfState");
                    this._IsEmployedOutsideOfState = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsEmployedOutsideOfState");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsStatutoryNotice
        {
            get
            {
                return this._IsStatutoryNotice;
            }
            set
            {
                if (this._IsStatutoryNotice != value)
                {
                    this.ReportPropertyChanging("IsStatutoryNotice");
                    this._IsStatutoryNotice = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStatutoryNotice");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string EmployedOutsideOfStateFreeText
        {
            get
            {
                return this._EmployedOutsideOfStateFreeText;
            }
            set
            {
                if (this._EmployedOutsideOfStateFreeText != value)
                {
                    this.ReportPropertyChanging("EmployedOutsideOfStateFreeText");
                    this._EmployedOutsideOfStateFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployedOutsideOfStateFreeText");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public decimal NormalHoursPerWeek
        {
            get
            {
                return this._NormalHoursPerWeek;
            }
            set
            {
                if (this._NormalHoursPerWeek != value)
                {
                    this.ReportPropertyChanging("NormalHoursPerWeek");
                    this._NormalHoursPerWeek = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NormalHoursPerWeek");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string NormalDailyStartTime
        {
            get
            {
                return this._NormalDailyStartTime;
            }
            set
            {
                if (this._NormalDailyStartTime != value)
                {
                    this.ReportPropertyChanging("NormalDailyStartTime");
                    this._NormalDailyStartTime = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("NormalDailyStartTime");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string NormalDailyEndTime
        {
            get
            {
                return this._NormalDailyEndTime;
            }
            set
            {
                if (this._NormalDailyEndTime != value)
                {
                    this.ReportPropertyChanging("NormalDailyEndTime");
                    this._NormalDailyEndTime = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("NormalDailyEndTime");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string NormalWeeklyStartDay
        {
            get
            {
                return this._NormalWeeklyStartDay;
            }
            set
            {
                if (this._NormalWeeklyStartDay != value)
                {
                    this.ReportPropertyChanging("NormalWeeklyStartDay");
                    this._NormalWeeklyStartDay = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("NormalWeeklyStartDay");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string NormalWeeklyEndDay
        {
            get
            {
                return this._NormalWeeklyEndDay;
            }
            set
            {
                if (this._NormalWeeklyEndDay != value)
                {
                    this.ReportPropertyChanging("NormalWeeklyEndDay");
                    this._NormalWeeklyEndDay = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("NormalWeeklyEndDay");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string NormalWeeklyAdditionalDetails
        {
            get
            {
                return this._NormalWeeklyAdditionalDetails;
            }
            set
            {
                if (this._NormalWeeklyAdditionalDetails != value)
                {
                    this.ReportPropertyChanging("NormalWeeklyAdditionalDetails");
                    this._NormalWeeklyAdditionalDetails = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("NormalWeeklyAdditionalDetails");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsShiftWork
        {
            get
            {
                return this._IsShiftWork;
            }
            set
            {
                if (this._IsShiftWork != value)
                {
                    this.ReportPropertyChanging("IsShiftWork");
                    this._IsShiftWork = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsShiftWork");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string ShiftWorkFreeText
        {
            get
            {
                return this._ShiftWorkFreeText;
            }
            set
            {
                if (this._ShiftWorkFreeText != value)
                {
                    this.ReportPropertyChanging("ShiftWorkFreeText");
                    this._ShiftWorkFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ShiftWorkFreeText");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsCasualWork
        {
            get
            {
                return this._IsCasualWork;
            }
            set
            {
                if (this._IsCasualWork != value)
                {
                    this.ReportPropertyChanging("IsCasualWork");
                    this._IsCasualWork = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsCasualWork");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string CasualWorkFreeText
        {
            get
            {
                return this._CasualWorkFreeText;
            }
            set
            {
                if (this._CasualWorkFreeText != value)
                {
                    this.ReportPropertyChanging("CasualWorkFreeText");
                    this._CasualWorkFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CasualWorkFreeText");
                }
            }
        }

        /// <summary>
        /// The constructor sets this from the employee's age, and UpdateIsUnder18 resets it from
        /// the age at the contract date.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsUnder18
        {
            get
            {
                return this._IsUnder18;
            }
            set
            {
                if (this._IsUnder18 != value)
                {
                    this.ReportPropertyChanging("IsUnder18");
                    this._IsUnder18 = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUnder18");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsUnderAgreement
        {
            get
            {
                return this._IsUnderAgreement;
            }
            set
            {
                if (this._IsUnderAgreement != value)
                {
                    this.ReportPropertyChanging("IsUnderAgreement");
                    this._IsUnderAgreement = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUnderAgreement");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string LocalCollectiveAgreement
        {
            get
            {
                return this._LocalCollectiveAgreement;
            }
            set
            {
                if (this._LocalCollectiveAgreement != value)
                {
                    this.ReportPropertyChanging("LocalCollectiveAgreement");
                    this._LocalCollectiveAgreement = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("LocalCollectiveAgreement");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public decimal RestBreakLength
        {
            get
            {
                return this._RestBreakLength;
            }
            set
            {
                if (this._RestBreakLength != value)
                {
                    this.ReportPropertyChanging("RestBreakLength");
                    this._RestBreakLength = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RestBreakLength");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string RestBreakType
        {
            get
            {
                return this._RestBreakType;
            }
            set
            {
                if (this._RestBreakType != value)
                {
                    this.ReportPropertyChanging("RestBreakType");
                    this._RestBreakType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("RestBreakType");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string RestBreakUnpaidOrPaid
        {
            get
            {
                return this._RestBreakUnpaidOrPaid;
            }
            set
            {
                if (this._RestBreakUnpaidOrPaid != value)
                {
                    this.ReportPropertyChanging("RestBreakUnpaidOrPaid");
                    this._RestBreakUnpaidOrPaid = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("RestBreakUnpaidOrPaid");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string CompensatoryBreakDetails
        {
            get
            {
                return this._CompensatoryBreakDetails;
            }
            set
            {
                if (this._CompensatoryBreakDetails != value)
                {
                    this.ReportPropertyChanging("CompensatoryBreakDetails");
                    this._CompensatoryBreakDetails = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CompensatoryBreakDetails");
                }
            }
        }

        /// <summary>
        /// A variable for this property prints with two to four decimal places. Other decimals
        /// print with up to four.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public decimal RateOfPay
        {
            get
            {
                return this._RateOfPay;
            }
            set
            {
                if (this._RateOfPay != value)
                {
                    this.ReportPropertyChanging("RateOfPay");
                    this._RateOfPay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RateOfPay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string RateOfPayPeriod
        {
            get
            {
                return this._RateOfPayPeriod;
            }
            set
            {
                if (this._RateOfPayPeriod != value)
                {
                    this.ReportPropertyChanging("RateOfPayPeriod");
                    this._RateOfPayPeriod = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("RateOfPayPeriod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string PayPeriod
        {
            get
            {
                return this._PayPeriod;
            }
            set
            {
                if (this._PayPeriod != value)
                {
                    this.ReportPropertyChanging("PayPeriod");
                    this._PayPeriod = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PayPeriod");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string PayMethod
        {
            get
            {
                return this._PayMethod;
            }
            set
            {
                if (this._PayMethod != value)
                {
                    this.ReportPropertyChanging("PayMethod");
                    this._PayMethod = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PayMethod");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string OvertimePaidOrUnpaid
        {
            get
            {
                return this._OvertimePaidOrUnpaid;
            }
            set
            {
                if (this._OvertimePaidOrUnpaid != value)
                {
                    this.ReportPropertyChanging("OvertimePaidOrUnpaid");
                    this._OvertimePaidOrUnpaid = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("OvertimePaidOrUnpaid");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string OvertimeFreeText
        {
            get
            {
                return this._OvertimeFreeText;
            }
            set
            {
                if (this._OvertimeFreeText != value)
                {
                    this.ReportPropertyChanging("OvertimeFreeText");
                    this._OvertimeFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("OvertimeFreeText");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string AccomodationProvided
        {
            get
            {
                return this._AccomodationProvided;
            }
            set
            {
                if (this._AccomodationProvided != value)
                {
                    this.ReportPropertyChanging("AccomodationProvided");
                    this._AccomodationProvided = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AccomodationProvided");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public decimal AbsenceNotificationHours
        {
            get
            {
                return this._AbsenceNotificationHours;
            }
            set
            {
                if (this._AbsenceNotificationHours != value)
                {
                    this.ReportPropertyChanging("AbsenceNotificationHours");
                    this._AbsenceNotificationHours = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AbsenceNotificationHours");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string AbsenceNotificationFreeText
        {
            get
            {
                return this._AbsenceNotificationFreeText;
            }
            set
            {
                if (this._AbsenceNotificationFreeText != value)
                {
                    this.ReportPropertyChanging("AbsenceNotificationFreeText");
                    this._AbsenceNotificationFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AbsenceNotificationFreeText");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public decimal CertificateRequiredDays
        {
            get
            {
                return this._CertificateRequiredDays;
            }
            set
            {
                if (this._CertificateRequiredDays != value)
                {
                    this.ReportPropertyChanging("CertificateRequiredDays");
                    this._CertificateRequiredDays = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CertificateRequiredDays");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public decimal AnnualLeaveDays
        {
            get
            {
                return this._AnnualLeaveDays;
            }
            set
            {
                if (this._AnnualLeaveDays != value)
                {
                    this.ReportPropertyChanging("AnnualLeaveDays");
                    this._AnnualLeaveDays = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AnnualLeaveDays");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string AnnualLeaveYear
        {
            get
            {
                return this._AnnualLeaveYear;
            }
            set
            {
                if (this._AnnualLeaveYear != value)
                {
                    this.ReportPropertyChanging("AnnualLeaveYear");
                    this._AnnualLeaveYear = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("AnnualLeaveYear");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsSickPayPaid
        {
            get
            {
                return this._IsSickPayPaid;
            }
            set
            {
                if (this._IsSickPayPaid != value)
                {
                    this.ReportPropertyChanging("IsSickPayPaid");
                    this._IsSickPayPaid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsSickPayPaid");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string SickPayFreeText
        {
            get
            {
                return this._SickPayFreeText;
            }
            set
            {
                if (this._SickPayFreeText != value)
                {
                    this.ReportPropertyChanging("SickPayFreeText");
                    this._SickPayFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("SickPayFreeText");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsPaidInLieu
        {
            get
            {
                return this._IsPaidInLieu;
            }
            set
            {
                if (this._IsPaidInLieu != value)
                {
                    this.ReportPropertyChanging("IsPaidInLieu");
                    this._IsPaidInLieu = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsPaidInLieu");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsPensionSchemeApplicable
        {
            get
            {
                return this._IsPensionSchemeApplicable;
            }
            set
            {
                if (this._IsPensionSchemeApplicable != value)
                {
                    this.ReportPropertyChanging("IsPensionSchemeApplicable");
                    this._IsPensionSchemeApplicable = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsPensionSchemeApplicable");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string PrsaProvider
        {
            get
            {
                return this._PrsaProvider;
            }
            set
            {
                if (this._PrsaProvider != value)
                {
                    this.ReportPropertyChanging("PrsaProvider");
                    this._PrsaProvider = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PrsaProvider");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string PensionSchemeFreeText
        {
            get
            {
                return this._PensionSchemeFreeText;
            }
            set
            {
                if (this._PensionSchemeFreeText != value)
                {
                    this.ReportPropertyChanging("PensionSchemeFreeText");
                    this._PensionSchemeFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PensionSchemeFreeText");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public decimal NoticeByEmployee
        {
            get
            {
                return this._NoticeByEmployee;
            }
            set
            {
                if (this._NoticeByEmployee != value)
                {
                    this.ReportPropertyChanging("NoticeByEmployee");
                    this._NoticeByEmployee = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NoticeByEmployee");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string NoticeByEmployeeType
        {
            get
            {
                return this._NoticeByEmployeeType;
            }
            set
            {
                if (this._NoticeByEmployeeType != value)
                {
                    this.ReportPropertyChanging("NoticeByEmployeeType");
                    this._NoticeByEmployeeType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("NoticeByEmployeeType");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public decimal? NoticeByEmployer
        {
            get
            {
                return this._NoticeByEmployer;
            }
            set
            {
                if (this._NoticeByEmployer != value)
                {
                    this.ReportPropertyChanging("NoticeByEmployer");
                    this._NoticeByEmployer = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NoticeByEmployer");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string NoticeByEmployerType
        {
            get
            {
                return this._NoticeByEmployerType;
            }
            set
            {
                if (this._NoticeByEmployerType != value)
                {
                    this.ReportPropertyChanging("NoticeByEmployerType");
                    this._NoticeByEmployerType = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("NoticeByEmployerType");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int RetirementAge
        {
            get
            {
                return this._RetirementAge;
            }
            set
            {
                if (this._RetirementAge != value)
                {
                    this.ReportPropertyChanging("RetirementAge");
                    this._RetirementAge = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RetirementAge");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsHiredToDrive
        {
            get
            {
                return this._IsHiredToDrive;
            }
            set
            {
                if (this._IsHiredToDrive != value)
                {
                    this.ReportPropertyChanging("IsHiredToDrive");
                    this._IsHiredToDrive = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsHiredToDrive");
                }
            }
        }

        /// <summary>
        /// Its hook reruns the under-18, expiry and probation calculations, since each of them is
        /// measured from this date.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public DateTime DateOfContract
        {
            get
            {
                return this._DateOfContract;
            }
            set
            {
                if (this._DateOfContract != value)
                {
                    this.ReportPropertyChanging("DateOfContract");
                    this._DateOfContract = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateOfContract");
                    this.OnDateOfContractChanged();
                }
            }
        }

        /// <summary>
        /// The strings "Temporary", "Fixed Term" and "Specific Purpose" select how
        /// UpdateDateOfExpiration derives the expiry. Any other value means no expiry.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public string ContractType
        {
            get
            {
                return this._ContractType;
            }
            set
            {
                if (this._ContractType != value)
                {
                    this.ReportPropertyChanging("ContractType");
                    this._ContractType = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("ContractType");
                    this.OnContractTypeChanged();
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int EmployeeId
        {
            get
            {
                return this._EmployeeId;
            }
            set
            {
                if (this._EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public int? JlcAgreementId
        {
            get
            {
                return this._JlcAgreementId;
            }
            set
            {
                if (this._JlcAgreementId != value)
                {
                    this.ReportPropertyChanging("JlcAgreementId");
                    this._JlcAgreementId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("JlcAgreementId");
                }
            }
        }

        /// <summary>
        /// A change reruns UpdateStatus, since being current or expired requires a signature date.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? DateOfSignature
        {
            get
            {
                return this._DateOfSignature;
            }
            set
            {
                if (this._DateOfSignature != value)
                {
                    this.ReportPropertyChanging("DateOfSignature");
                    this._DateOfSignature = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateOfSignature");
                    this.OnDateOfSignatureChanged();
                }
            }
        }

        /// <summary>
        /// Setting this directly does not rerun UpdateStatus. Only UpdateDateOfExpiration follows
        /// its own change with a status update.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? DateOfExpiration
        {
            get
            {
                return this._DateOfExpiration;
            }
            set
            {
                if (this._DateOfExpiration != value)
                {
                    this.ReportPropertyChanging("DateOfExpiration");
                    this._DateOfExpiration = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateOfExpiration");
                }
            }
        }

        /// <summary>
        /// Kept by UpdateStatus, which calls Employee.UpdateIsFlagged when only this flag changes.
        /// </summary>
        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsExpiring
        {
            get
            {
                return this._IsExpiring;
            }
            set
            {
                if (this._IsExpiring != value)
                {
                    this.ReportPropertyChanging("IsExpiring");
                    this._IsExpiring = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsExpiring");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsExpired
        {
            get
            {
                return this._IsExpired;
            }
            set
            {
                if (this._IsExpired != value)
                {
                    this.ReportPropertyChanging("IsExpired");
                    this._IsExpired = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsExpired");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsCurrent
        {
            get
            {
                return this._IsCurrent;
            }
            set
            {
                if (this._IsCurrent != value)
                {
                    this.ReportPropertyChanging("IsCurrent");
                    this._IsCurrent = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsCurrent");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
        public bool IsFlagged
        {
            get
            {
                return this._IsFlagged;
            }
            set
            {
                if (this._IsFlagged != value)
                {
                    this.ReportPropertyChanging("IsFlagged");
                    this._IsFlagged = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsFlagged");
                }
            }
        }

        [DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public bool IsHybridWorking
        {
            get
            {
                return this._IsHybridWorking;
            }
            set
            {
                if (this._IsHybridWorking != value)
                {
                    this.ReportPropertyChanging("IsHybridWorking");
                    this._IsHybridWorking = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsHybridWorking");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
        public string HybridWorkingFreeText
        {
            get
            {
                return this._HybridWorkingFreeText;
            }
            set
            {
                if (this._HybridWorkingFreeText != value)
                {
                    this.ReportPropertyChanging("HybridWorkingFreeText");
                    this._HybridWorkingFreeText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("HybridWorkingFreeText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the related employee through the relationship manager. The constructor sets
        /// it before copying the employee's details.
        /// </summary>
        [DataMember, EdmRelationshipNavigationProperty("BrightContracts", "EmployeeContract", "Employee"), XmlIgnore, SoapIgnore]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeContract", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeContract", "Employee").Value = value;
            }
        }

        /// <summary>
        /// A null value is ignored. A non-null reference is attached through
        /// InitializeRelatedReference.
        /// </summary>
        [DataMember, Browsable(false)]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeContract", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships) this).RelationshipManager.InitializeRelatedReference<Employee>("BrightContracts.EmployeeContract", "Employee", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the related collective agreement. Changes to it are reported through the
        /// handler added in InitializeCollectionTracking.
        /// </summary>
        [EdmRelationshipNavigationProperty("BrightContracts", "JlcAgreementContract", "JlcAgreement"), DataMember, XmlIgnore, SoapIgnore]
        public JlcAgreement JlcAgreement
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<JlcAgreement>("BrightContracts.JlcAgreementContract", "JlcAgreement").Value;
            }
            set
            {
                ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<JlcAgreement>("BrightContracts.JlcAgreementContract", "JlcAgreement").Value = value;
            }
        }

        [Browsable(false), DataMember]
        public EntityReference<JlcAgreement> JlcAgreementReference
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<JlcAgreement>("BrightContracts.JlcAgreementContract", "JlcAgreement");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships) this).RelationshipManager.InitializeRelatedReference<JlcAgreement>("BrightContracts.JlcAgreementContract", "JlcAgreement", value);
                }
            }
        }

        [XmlIgnore, EdmRelationshipNavigationProperty("BrightContracts", "GenderContract", "Gender"), SoapIgnore, DataMember]
        public Gender Gender
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderContract", "Gender").Value;
            }
            set
            {
                ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderContract", "Gender").Value = value;
            }
        }

        [DataMember, Browsable(false)]
        public EntityReference<Gender> GenderReference
        {
            get
            {
                return ((IEntityWithRelationships) this).RelationshipManager.GetRelatedReference<Gender>("BrightContracts.GenderContract", "Gender");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships) this).RelationshipManager.InitializeRelatedReference<Gender>("BrightContracts.GenderContract", "Gender", value);
                }
            }
        }

        /// <summary>
        /// This is a live query, not a list: each enumeration reads ContractSections again. Callers
        /// that delete or add sections while looping must take a snapshot first, as Populate does
        /// with ToList.
        /// </summary>
        public IEnumerable<ContractSection> DataDefinedContractSections
        {
            get
            {
                return (from e in this.ContractSections
                    where !e.IsUserDefined
                    select e);
            }
        }

        /// <summary>
        /// Context is not mapped or serialized, so it must be set on every instance before use.
        /// Both constructors show this: the parameterless one leaves it null and the other sets it
        /// first.
        /// </summary>
        public Entities Context { get; set; }

        /// <summary>
        /// A live filter for the sections written by users. The constructor copies these when
        /// cloning, and CreateXpsDocument prints them without the trial restriction.
        /// </summary>
        public IEnumerable<ContractSection> UserDefinedContractSections
        {
            get
            {
                return (from e in this.ContractSections
                    where e.IsUserDefined
                    select e);
            }
        }
    }
}
