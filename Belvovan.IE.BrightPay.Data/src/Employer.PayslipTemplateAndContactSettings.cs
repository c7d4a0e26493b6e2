/*
 * Holds an Employer's payslip layout flags, payslip email and export settings, user-defined leave
 * descriptions and contact details as Entity Framework scalar properties, each backed by a private
 * field. Every setter follows one pattern. It compares the incoming value with the stored one and
 * acts only when they differ. It then raises ReportPropertyChanging, stores the value through
 * StructuralObject.SetValidValue, and raises ReportPropertyChanged. That bracket lets the change
 * tracker capture the old value before the write and mark the property modified after it. String
 * properties flagged IsNullable = false reject null at the SetValidValue step, while the nullable
 * ones store null as given.
 */
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Models details about an organisation or person that hires employees.
    /// </summary>
    public partial class Employer : IEmployerIE
    {
        #region Primitive Properties
    
        /// <summary>
        /// This attribute pair maps the bool as a non-key, non-nullable column and includes it in
        /// data contract serialization. Every property below carries the same pair and differs only
        /// in IsNullable. For strings, IsNullable matches the second argument their setter passes
        /// to SetValidValue, so the mapping and the runtime check agree.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerPensionIncluded
        {
            get
            {
                // The getter reads the field with no tracking call, so reading a setting never
                // marks the entity modified.
                return _PayslipIsEmployerPensionIncluded;
            }
            set
            {
                // The equality guard keeps a same-value assignment silent. Setting true when the
                // field already holds true raises no events, so the entity's state is left as it
                // was and the property is not counted as modified.
                if (_PayslipIsEmployerPensionIncluded != value)
                {
                    // Changing must come before the write so the tracker can record the current
                    // value as the original. The string must spell the property name exactly,
                    // because the tracker finds the member by that name. Renaming the property
                    // means updating all three occurrences in its setter.
                    ReportPropertyChanging("PayslipIsEmployerPensionIncluded");
                    // For a bool, SetValidValue returns the value as passed. The call keeps bool
                    // setters in the same shape as the string setters, which do check for null.
                    _PayslipIsEmployerPensionIncluded = StructuralObject.SetValidValue(value);
                    // Changed after the write flags the property as modified and raises
                    // property-change notification for bound listeners. If anything throws between
                    // the two report calls, this line is skipped.
                    ReportPropertyChanged("PayslipIsEmployerPensionIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerYtdPensionIncluded
        {
            get
            {
                return _PayslipIsEmployerYtdPensionIncluded;
            }
            set
            {
                // This flag is stored independently of PayslipIsEmployerPensionIncluded. No setter
                // here reads or adjusts another property, so every combination of the two flags,
                // such as year-to-date on with per-period off, is kept exactly as assigned.
                if (_PayslipIsEmployerYtdPensionIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerYtdPensionIncluded");
                    _PayslipIsEmployerYtdPensionIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerYtdPensionIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsNetPayIncluded
        {
            get
            {
                return _PayslipIsNetPayIncluded;
            }
            set
            {
                if (_PayslipIsNetPayIncluded != value)
                {
                    // Each setter raises events only under its own name. A single assignment
                    // therefore never reports a change to any other payslip flag.
                    ReportPropertyChanging("PayslipIsNetPayIncluded");
                    _PayslipIsNetPayIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsNetPayIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPaymentMethodIncluded
        {
            get
            {
                return _PayslipIsPaymentMethodIncluded;
            }
            set
            {
                if (_PayslipIsPaymentMethodIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPaymentMethodIncluded");
                    _PayslipIsPaymentMethodIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPaymentMethodIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPayDateIncluded
        {
            get
            {
                return _PayslipIsPayDateIncluded;
            }
            set
            {
                // The same silent-on-equal rule applies to every flag. Toggling false to true and
                // back to false raises two change pairs, and the last write leaves the value the
                // tracker already holds as the original.
                if (_PayslipIsPayDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPayDateIncluded");
                    _PayslipIsPayDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPayDateIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsNotesIncluded
        {
            get
            {
                return _PayslipIsNotesIncluded;
            }
            set
            {
                if (_PayslipIsNotesIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsNotesIncluded");
                    _PayslipIsNotesIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsNotesIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsBrightPayLogoIncluded
        {
            get
            {
                return _PayslipIsBrightPayLogoIncluded;
            }
            set
            {
                if (_PayslipIsBrightPayLogoIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsBrightPayLogoIncluded");
                    _PayslipIsBrightPayLogoIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsBrightPayLogoIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsIgnoringZeroAmounts
        {
            get
            {
                return _PayslipIsIgnoringZeroAmounts;
            }
            set
            {
                if (_PayslipIsIgnoringZeroAmounts != value)
                {
                    // This flag and PayslipIsIgnoringZeroPayslips are separate columns with
                    // separate setters. Turning one on does not turn the other on, and nothing
                    // here enforces any dependency between them.
                    ReportPropertyChanging("PayslipIsIgnoringZeroAmounts");
                    _PayslipIsIgnoringZeroAmounts = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsIgnoringZeroAmounts");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsIgnoringZeroPayslips
        {
            get
            {
                return _PayslipIsIgnoringZeroPayslips;
            }
            set
            {
                if (_PayslipIsIgnoringZeroPayslips != value)
                {
                    ReportPropertyChanging("PayslipIsIgnoringZeroPayslips");
                    _PayslipIsIgnoringZeroPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsIgnoringZeroPayslips");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PayslipPrintTemplate
        {
            get
            {
                return _PayslipPrintTemplate;
            }
            set
            {
                // For strings, != compares contents, not references, and is case-sensitive.
                // Assigning a new string instance "abc" over a stored "abc" raises nothing, while
                // assigning "ABC" counts as a change and is tracked.
                if (_PayslipPrintTemplate != value)
                {
                    ReportPropertyChanging("PayslipPrintTemplate");
                    // Passing false makes SetValidValue reject null with a ConstraintException.
                    // For example, if the field holds "abc" and null is assigned, the guard passes
                    // and Changing is raised. The throw then stops execution before the assignment
                    // and before Changed, so the field keeps "abc".
                    _PayslipPrintTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipPrintTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipEmailIsFirstTime
        {
            get
            {
                return _PayslipEmailIsFirstTime;
            }
            set
            {
                if (_PayslipEmailIsFirstTime != value)
                {
                    ReportPropertyChanging("PayslipEmailIsFirstTime");
                    _PayslipEmailIsFirstTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipEmailIsFirstTime");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PayslipEmailTemplate
        {
            get
            {
                return _PayslipEmailTemplate;
            }
            set
            {
                // If the field already holds null, assigning null is stopped by the guard and does
                // not throw. Only a change from a non-null value to null reaches the null check in
                // SetValidValue.
                if (_PayslipEmailTemplate != value)
                {
                    ReportPropertyChanging("PayslipEmailTemplate");
                    // Only null is refused here. An empty string passes SetValidValue(value,
                    // false) and is stored, so a non-nullable template can still hold "".
                    _PayslipEmailTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipEmailTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayslipEmailReplyTo
        {
            get
            {
                return _PayslipEmailReplyTo;
            }
            set
            {
                if (_PayslipEmailReplyTo != value)
                {
                    ReportPropertyChanging("PayslipEmailReplyTo");
                    // Passing true lets null through, so clearing the reply-to stores null. Null
                    // and "" differ under !=, which makes a move from null to "" a tracked change,
                    // and the two values are stored distinctly.
                    _PayslipEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailReplyTo");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayslipEmailCc
        {
            get
            {
                return _PayslipEmailCc;
            }
            set
            {
                // Whatever text is assigned, including separators and surrounding whitespace, is
                // stored as given. This setter does not split, trim or check the addresses.
                if (_PayslipEmailCc != value)
                {
                    ReportPropertyChanging("PayslipEmailCc");
                    _PayslipEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailCc");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayslipEmailSubject
        {
            get
            {
                return _PayslipEmailSubject;
            }
            set
            {
                // Subject and body are nullable, while PayslipEmailTemplate is not. The template
                // therefore can never be set to null, but subject and body may be cleared to null
                // without an exception.
                if (_PayslipEmailSubject != value)
                {
                    ReportPropertyChanging("PayslipEmailSubject");
                    _PayslipEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayslipEmailBody
        {
            get
            {
                return _PayslipEmailBody;
            }
            set
            {
                if (_PayslipEmailBody != value)
                {
                    ReportPropertyChanging("PayslipEmailBody");
                    // SetValidValue with true checks only for null, not length. Any length is
                    // accepted at assignment, and a column size limit, if one exists, shows up
                    // only when changes are saved.
                    _PayslipEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PayslipExportTemplate
        {
            get
            {
                return _PayslipExportTemplate;
            }
            set
            {
                // Like the print and email templates, the export template is non-nullable.
                // Assigning null over a stored value throws before the write, and assigning ""
                // succeeds.
                if (_PayslipExportTemplate != value)
                {
                    ReportPropertyChanging("PayslipExportTemplate");
                    _PayslipExportTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipExportTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PayslipExportFileName
        {
            get
            {
                return _PayslipExportFileName;
            }
            set
            {
                if (_PayslipExportFileName != value)
                {
                    ReportPropertyChanging("PayslipExportFileName");
                    // The file name is stored verbatim. Nothing here removes characters that a
                    // file system would refuse, and an empty string passes the non-null check.
                    _PayslipExportFileName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipExportFileName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPasswordProtected
        {
            get
            {
                return _PayslipIsPasswordProtected;
            }
            set
            {
                // This is a plain bool with the same guard. Only the flag is stored on this
                // property, and this setter takes no password value.
                if (_PayslipIsPasswordProtected != value)
                {
                    ReportPropertyChanging("PayslipIsPasswordProtected");
                    _PayslipIsPasswordProtected = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPasswordProtected");
                }
            }
        }

        /// <summary>
        /// The nine description slots, numbered 1 through 9, are separate nullable columns with
        /// identical setters. None falls back to another slot or to a default, so a slot left null
        /// reads back as null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave1Description
        {
            get
            {
                return _UserDefinedLeave1Description;
            }
            set
            {
                if (_UserDefinedLeave1Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave1Description");
                    _UserDefinedLeave1Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave1Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave2Description
        {
            get
            {
                return _UserDefinedLeave2Description;
            }
            set
            {
                if (_UserDefinedLeave2Description != value)
                {
                    // Each slot raises events under its own name. Copying one of these setters to
                    // add or change a slot means editing the field and all three name strings
                    // together, or the tracker is told about the wrong member.
                    ReportPropertyChanging("UserDefinedLeave2Description");
                    _UserDefinedLeave2Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave2Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave3Description
        {
            get
            {
                return _UserDefinedLeave3Description;
            }
            set
            {
                if (_UserDefinedLeave3Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave3Description");
                    _UserDefinedLeave3Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave3Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave4Description
        {
            get
            {
                return _UserDefinedLeave4Description;
            }
            set
            {
                if (_UserDefinedLeave4Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave4Description");
                    _UserDefinedLeave4Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave4Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave5Description
        {
            get
            {
                return _UserDefinedLeave5Description;
            }
            set
            {
                if (_UserDefinedLeave5Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave5Description");
                    // Because the slots are independent, two slots may hold the same text. Nothing
                    // here checks for duplicates across the nine.
                    _UserDefinedLeave5Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave5Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave6Description
        {
            get
            {
                return _UserDefinedLeave6Description;
            }
            set
            {
                if (_UserDefinedLeave6Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave6Description");
                    _UserDefinedLeave6Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave6Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave7Description
        {
            get
            {
                return _UserDefinedLeave7Description;
            }
            set
            {
                if (_UserDefinedLeave7Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave7Description");
                    _UserDefinedLeave7Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave7Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave8Description
        {
            get
            {
                return _UserDefinedLeave8Description;
            }
            set
            {
                if (_UserDefinedLeave8Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave8Description");
                    _UserDefinedLeave8Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave8Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave9Description
        {
            get
            {
                return _UserDefinedLeave9Description;
            }
            set
            {
                // The guard is the same as in the other nullable strings. Reassigning identical
                // text raises nothing, while changing only letter case or trailing spaces counts
                // as a change.
                if (_UserDefinedLeave9Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave9Description");
                    _UserDefinedLeave9Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave9Description");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsBelvovanImport
        {
            get
            {
                return _IsBelvovanImport;
            }
            set
            {
                // Like the payslip flags, this bool is non-nullable, so its column always holds
                // true or false. It is set and tracked with the same silent-on-equal pattern.
                if (_IsBelvovanImport != value)
                {
                    ReportPropertyChanging("IsBelvovanImport");
                    _IsBelvovanImport = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsBelvovanImport");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PreferredCertificateThumbprint
        {
            get
            {
                return _PreferredCertificateThumbprint;
            }
            set
            {
                // The thumbprint is stored as given, with no change to case or spacing. Two values
                // that differ only in case are treated as different by the guard and tracked as a
                // change.
                if (_PreferredCertificateThumbprint != value)
                {
                    ReportPropertyChanging("PreferredCertificateThumbprint");
                    _PreferredCertificateThumbprint = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PreferredCertificateThumbprint");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayrollRunReferenceSuffix
        {
            get
            {
                return _PayrollRunReferenceSuffix;
            }
            set
            {
                // The suffix is nullable. Null and "" are distinct under the guard, so clearing it
                // to null and setting it to "" record different stored values.
                if (_PayrollRunReferenceSuffix != value)
                {
                    ReportPropertyChanging("PayrollRunReferenceSuffix");
                    _PayrollRunReferenceSuffix = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayrollRunReferenceSuffix");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RevenueContactName
        {
            get
            {
                return _RevenueContactName;
            }
            set
            {
                // The Revenue contact fields accept null and any text. No format or length check
                // is made in these setters.
                if (_RevenueContactName != value)
                {
                    ReportPropertyChanging("RevenueContactName");
                    _RevenueContactName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("RevenueContactName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RevenueContactPhoneNumber
        {
            get
            {
                return _RevenueContactPhoneNumber;
            }
            set
            {
                if (_RevenueContactPhoneNumber != value)
                {
                    ReportPropertyChanging("RevenueContactPhoneNumber");
                    // The phone number is kept as a string, so leading zeros, spaces and a leading
                    // plus sign survive exactly as entered.
                    _RevenueContactPhoneNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("RevenueContactPhoneNumber");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CsoEnterpriseNumber
        {
            get
            {
                return _CsoEnterpriseNumber;
            }
            set
            {
                if (_CsoEnterpriseNumber != value)
                {
                    ReportPropertyChanging("CsoEnterpriseNumber");
                    // Keeping this number as a string preserves leading zeros and any non-digit
                    // characters. Its value is not parsed or checked here.
                    _CsoEnterpriseNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsoEnterpriseNumber");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CsoContactName
        {
            get
            {
                return _CsoContactName;
            }
            set
            {
                if (_CsoContactName != value)
                {
                    ReportPropertyChanging("CsoContactName");
                    // The Cso contact fields are separate nullable columns with independent
                    // setters. Filling one does not require the others, and any of them may be
                    // null alone.
                    _CsoContactName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsoContactName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CsoContactPosition
        {
            get
            {
                return _CsoContactPosition;
            }
            set
            {
                if (_CsoContactPosition != value)
                {
                    ReportPropertyChanging("CsoContactPosition");
                    _CsoContactPosition = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsoContactPosition");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CsoContactPhoneNumber
        {
            get
            {
                return _CsoContactPhoneNumber;
            }
            set
            {
                if (_CsoContactPhoneNumber != value)
                {
                    ReportPropertyChanging("CsoContactPhoneNumber");
                    // As with the Revenue phone number, this value is stored verbatim, with no
                    // formatting or digit check.
                    _CsoContactPhoneNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsoContactPhoneNumber");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CsoContactEmailAddress
        {
            get
            {
                return _CsoContactEmailAddress;
            }
            set
            {
                if (_CsoContactEmailAddress != value)
                {
                    ReportPropertyChanging("CsoContactEmailAddress");
                    // The address is stored as given, with no syntax check in this setter. An
                    // empty string and null are both accepted and remain distinct.
                    _CsoContactEmailAddress = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsoContactEmailAddress");
                }
            }
        }

        #endregion
    }
}
