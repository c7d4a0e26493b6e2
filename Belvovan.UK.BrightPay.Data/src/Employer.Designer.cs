using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Employer
    /// </summary>
    public partial class Employer : EntityObject, IEmployerUK, IEntity, IOnSaving, IOnReverting, IClientDetails, IWithAttributes
    {
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean PayslipIsPayDateIncluded
        {
            get
            {
                return _PayslipIsPayDateIncluded;
            }
            set
            {
                if (_PayslipIsPayDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPayDateIncluded");
                    _PayslipIsPayDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPayDateIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean PayslipIsNotesIncluded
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean PayslipIsBrightPayLogoIncluded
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean PayslipIsIgnoringZeroAmounts
        {
            get
            {
                return _PayslipIsIgnoringZeroAmounts;
            }
            set
            {
                if (_PayslipIsIgnoringZeroAmounts != value)
                {
                    ReportPropertyChanging("PayslipIsIgnoringZeroAmounts");
                    _PayslipIsIgnoringZeroAmounts = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsIgnoringZeroAmounts");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean PayslipIsIgnoringZeroPayslips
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PayslipPrintTemplate
        {
            get
            {
                return _PayslipPrintTemplate;
            }
            set
            {
                if (_PayslipPrintTemplate != value)
                {
                    ReportPropertyChanging("PayslipPrintTemplate");
                    _PayslipPrintTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipPrintTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PayslipEmailTemplate
        {
            get
            {
                return _PayslipEmailTemplate;
            }
            set
            {
                if (_PayslipEmailTemplate != value)
                {
                    ReportPropertyChanging("PayslipEmailTemplate");
                    _PayslipEmailTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipEmailTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PayslipEmailReplyTo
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
                    _PayslipEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailReplyTo");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PayslipEmailCc
        {
            get
            {
                return _PayslipEmailCc;
            }
            set
            {
                if (_PayslipEmailCc != value)
                {
                    ReportPropertyChanging("PayslipEmailCc");
                    _PayslipEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailCc");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PayslipEmailSubject
        {
            get
            {
                return _PayslipEmailSubject;
            }
            set
            {
                if (_PayslipEmailSubject != value)
                {
                    ReportPropertyChanging("PayslipEmailSubject");
                    _PayslipEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PayslipEmailBody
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
                    _PayslipEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayslipEmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PayslipExportTemplate
        {
            get
            {
                return _PayslipExportTemplate;
            }
            set
            {
                if (_PayslipExportTemplate != value)
                {
                    ReportPropertyChanging("PayslipExportTemplate");
                    _PayslipExportTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipExportTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PayslipExportFileName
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
                    _PayslipExportFileName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PayslipExportFileName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean P45IsPart1Included
        {
            get
            {
                return _P45IsPart1Included;
            }
            set
            {
                if (_P45IsPart1Included != value)
                {
                    ReportPropertyChanging("P45IsPart1Included");
                    _P45IsPart1Included = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P45IsPart1Included");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean P45IsPart1AIncluded
        {
            get
            {
                return _P45IsPart1AIncluded;
            }
            set
            {
                if (_P45IsPart1AIncluded != value)
                {
                    ReportPropertyChanging("P45IsPart1AIncluded");
                    _P45IsPart1AIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P45IsPart1AIncluded");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean P45IsPart2Included
        {
            get
            {
                return _P45IsPart2Included;
            }
            set
            {
                if (_P45IsPart2Included != value)
                {
                    ReportPropertyChanging("P45IsPart2Included");
                    _P45IsPart2Included = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P45IsPart2Included");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean P45IsPart3Included
        {
            get
            {
                return _P45IsPart3Included;
            }
            set
            {
                if (_P45IsPart3Included != value)
                {
                    ReportPropertyChanging("P45IsPart3Included");
                    _P45IsPart3Included = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P45IsPart3Included");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P45PrintTemplate
        {
            get
            {
                return _P45PrintTemplate;
            }
            set
            {
                if (_P45PrintTemplate != value)
                {
                    ReportPropertyChanging("P45PrintTemplate");
                    _P45PrintTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P45PrintTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P45EmailTemplate
        {
            get
            {
                return _P45EmailTemplate;
            }
            set
            {
                if (_P45EmailTemplate != value)
                {
                    ReportPropertyChanging("P45EmailTemplate");
                    _P45EmailTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P45EmailTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P45EmailSubject
        {
            get
            {
                return _P45EmailSubject;
            }
            set
            {
                if (_P45EmailSubject != value)
                {
                    ReportPropertyChanging("P45EmailSubject");
                    _P45EmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P45EmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P45EmailBody
        {
            get
            {
                return _P45EmailBody;
            }
            set
            {
                if (_P45EmailBody != value)
                {
                    ReportPropertyChanging("P45EmailBody");
                    _P45EmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P45EmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P45ExportTemplate
        {
            get
            {
                return _P45ExportTemplate;
            }
            set
            {
                if (_P45ExportTemplate != value)
                {
                    ReportPropertyChanging("P45ExportTemplate");
                    _P45ExportTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P45ExportTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P45ExportFileName
        {
            get
            {
                return _P45ExportFileName;
            }
            set
            {
                if (_P45ExportFileName != value)
                {
                    ReportPropertyChanging("P45ExportFileName");
                    _P45ExportFileName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P45ExportFileName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean P60IsIgnoringUnpaidEmployees
        {
            get
            {
                return _P60IsIgnoringUnpaidEmployees;
            }
            set
            {
                if (_P60IsIgnoringUnpaidEmployees != value)
                {
                    ReportPropertyChanging("P60IsIgnoringUnpaidEmployees");
                    _P60IsIgnoringUnpaidEmployees = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P60IsIgnoringUnpaidEmployees");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P60PrintTemplate
        {
            get
            {
                return _P60PrintTemplate;
            }
            set
            {
                if (_P60PrintTemplate != value)
                {
                    ReportPropertyChanging("P60PrintTemplate");
                    _P60PrintTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P60PrintTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P60EmailTemplate
        {
            get
            {
                return _P60EmailTemplate;
            }
            set
            {
                if (_P60EmailTemplate != value)
                {
                    ReportPropertyChanging("P60EmailTemplate");
                    _P60EmailTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P60EmailTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P60EmailSubject
        {
            get
            {
                return _P60EmailSubject;
            }
            set
            {
                if (_P60EmailSubject != value)
                {
                    ReportPropertyChanging("P60EmailSubject");
                    _P60EmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P60EmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P60EmailBody
        {
            get
            {
                return _P60EmailBody;
            }
            set
            {
                if (_P60EmailBody != value)
                {
                    ReportPropertyChanging("P60EmailBody");
                    _P60EmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P60EmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P60ExportTemplate
        {
            get
            {
                return _P60ExportTemplate;
            }
            set
            {
                if (_P60ExportTemplate != value)
                {
                    ReportPropertyChanging("P60ExportTemplate");
                    _P60ExportTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P60ExportTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P60ExportFileName
        {
            get
            {
                return _P60ExportFileName;
            }
            set
            {
                if (_P60ExportFileName != value)
                {
                    ReportPropertyChanging("P60ExportFileName");
                    _P60ExportFileName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P60ExportFileName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P11DEmailSubject
        {
            get
            {
                return _P11DEmailSubject;
            }
            set
            {
                if (_P11DEmailSubject != value)
                {
                    ReportPropertyChanging("P11DEmailSubject");
                    _P11DEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P11DEmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String P11DEmailBody
        {
            get
            {
                return _P11DEmailBody;
            }
            set
            {
                if (_P11DEmailBody != value)
                {
                    ReportPropertyChanging("P11DEmailBody");
                    _P11DEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P11DEmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String P11DExportFileName
        {
            get
            {
                return _P11DExportFileName;
            }
            set
            {
                if (_P11DExportFileName != value)
                {
                    ReportPropertyChanging("P11DExportFileName");
                    _P11DExportFileName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("P11DExportFileName");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SubcontractorPayslipPrintTemplate
        {
            get
            {
                return _SubcontractorPayslipPrintTemplate;
            }
            set
            {
                if (_SubcontractorPayslipPrintTemplate != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipPrintTemplate");
                    _SubcontractorPayslipPrintTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("SubcontractorPayslipPrintTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SubcontractorPayslipEmailTemplate
        {
            get
            {
                return _SubcontractorPayslipEmailTemplate;
            }
            set
            {
                if (_SubcontractorPayslipEmailTemplate != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipEmailTemplate");
                    _SubcontractorPayslipEmailTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("SubcontractorPayslipEmailTemplate");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SubcontractorPayslipEmailSubject
        {
            get
            {
                return _SubcontractorPayslipEmailSubject;
            }
            set
            {
                if (_SubcontractorPayslipEmailSubject != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipEmailSubject");
                    _SubcontractorPayslipEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorPayslipEmailSubject");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SubcontractorPayslipEmailBody
        {
            get
            {
                return _SubcontractorPayslipEmailBody;
            }
            set
            {
                if (_SubcontractorPayslipEmailBody != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipEmailBody");
                    _SubcontractorPayslipEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorPayslipEmailBody");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SubcontractorPayslipExportTemplate
        {
            get
            {
                return _SubcontractorPayslipExportTemplate;
            }
            set
            {
                if (_SubcontractorPayslipExportTemplate != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipExportTemplate");
                    _SubcontractorPayslipExportTemplate = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("SubcontractorPayslipExportTemplate");
                }
            }
        }

        #endregion
    }
}
