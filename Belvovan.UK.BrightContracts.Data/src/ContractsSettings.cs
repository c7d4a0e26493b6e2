using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightContracts.Data
{
    /// <summary>
    /// The document settings of a data file (one row): fonts, header and footer, page setup and
    /// columns used when contracts are rendered.
    /// </summary>
    [EdmEntityType(NamespaceName = "BrightContractsModel", Name = "ContractsSettings")]
    [DataContract(IsReference = true)]
    [Serializable]
    public class ContractsSettings : EntityObject, IPageSetupObject, IPageSetupColumnsObject
    {
        #region Primitive Properties

        private long _Id;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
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

        private bool _IsEmployerLogoUsed = true;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsEmployerLogoUsed
        {
            get { return _IsEmployerLogoUsed; }
            set
            {
                if (_IsEmployerLogoUsed != value)
                {
                    ReportPropertyChanging("IsEmployerLogoUsed");
                    _IsEmployerLogoUsed = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerLogoUsed");
                }
            }
        }

        private double _EmployerLogoScale = 1D;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double EmployerLogoScale
        {
            get { return _EmployerLogoScale; }
            set
            {
                if (_EmployerLogoScale != value)
                {
                    ReportPropertyChanging("EmployerLogoScale");
                    _EmployerLogoScale = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerLogoScale");
                }
            }
        }

        private bool _IsHeaderOnFirstPage;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsHeaderOnFirstPage
        {
            get { return _IsHeaderOnFirstPage; }
            set
            {
                if (_IsHeaderOnFirstPage != value)
                {
                    ReportPropertyChanging("IsHeaderOnFirstPage");
                    _IsHeaderOnFirstPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHeaderOnFirstPage");
                }
            }
        }

        private bool _IsFooterOnFirstPage;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsFooterOnFirstPage
        {
            get { return _IsFooterOnFirstPage; }
            set
            {
                if (_IsFooterOnFirstPage != value)
                {
                    ReportPropertyChanging("IsFooterOnFirstPage");
                    _IsFooterOnFirstPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFooterOnFirstPage");
                }
            }
        }

        private long _SectionNumberingStyleId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long SectionNumberingStyleId
        {
            get { return _SectionNumberingStyleId; }
            set
            {
                if (_SectionNumberingStyleId != value)
                {
                    ReportPropertyChanging("SectionNumberingStyleId");
                    _SectionNumberingStyleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SectionNumberingStyleId");
                }
            }
        }

        private string _BodyFontFamilyName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BodyFontFamilyName
        {
            get { return _BodyFontFamilyName; }
            set
            {
                if (_BodyFontFamilyName != value)
                {
                    ReportPropertyChanging("BodyFontFamilyName");
                    _BodyFontFamilyName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }

        private string _BodyFontStretch;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BodyFontStretch
        {
            get { return _BodyFontStretch; }
            set
            {
                if (_BodyFontStretch != value)
                {
                    ReportPropertyChanging("BodyFontStretch");
                    _BodyFontStretch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BodyFontStretch");
                }
            }
        }

        private string _BodyFontWeight;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BodyFontWeight
        {
            get { return _BodyFontWeight; }
            set
            {
                if (_BodyFontWeight != value)
                {
                    ReportPropertyChanging("BodyFontWeight");
                    _BodyFontWeight = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BodyFontWeight");
                }
            }
        }

        private string _BodyFontStyle;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BodyFontStyle
        {
            get { return _BodyFontStyle; }
            set
            {
                if (_BodyFontStyle != value)
                {
                    ReportPropertyChanging("BodyFontStyle");
                    _BodyFontStyle = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BodyFontStyle");
                }
            }
        }

        private int _BodyFontSize;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int BodyFontSize
        {
            get { return _BodyFontSize; }
            set
            {
                if (_BodyFontSize != value)
                {
                    ReportPropertyChanging("BodyFontSize");
                    _BodyFontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BodyFontSize");
                }
            }
        }

        private string _BodyFontColor = "#000000";

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BodyFontColor
        {
            get { return _BodyFontColor; }
            set
            {
                if (_BodyFontColor != value)
                {
                    ReportPropertyChanging("BodyFontColor");
                    _BodyFontColor = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BodyFontColor");
                }
            }
        }

        private string _Heading1FontFamilyName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Heading1FontFamilyName
        {
            get { return _Heading1FontFamilyName; }
            set
            {
                if (_Heading1FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading1FontFamilyName");
                    _Heading1FontFamilyName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Heading1FontFamilyName");
                }
            }
        }

        private string _Heading1FontStretch;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Heading1FontStretch
        {
            get { return _Heading1FontStretch; }
            set
            {
                if (_Heading1FontStretch != value)
                {
                    ReportPropertyChanging("Heading1FontStretch");
                    _Heading1FontStretch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Heading1FontStretch");
                }
            }
        }

        private string _Heading1FontWeight;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Heading1FontWeight
        {
            get { return _Heading1FontWeight; }
            set
            {
                if (_Heading1FontWeight != value)
                {
                    ReportPropertyChanging("Heading1FontWeight");
                    _Heading1FontWeight = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Heading1FontWeight");
                }
            }
        }

        private string _Heading1FontStyle;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Heading1FontStyle
        {
            get { return _Heading1FontStyle; }
            set
            {
                if (_Heading1FontStyle != value)
                {
                    ReportPropertyChanging("Heading1FontStyle");
                    _Heading1FontStyle = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Heading1FontStyle");
                }
            }
        }

        private int _Heading1FontSize;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Heading1FontSize
        {
            get { return _Heading1FontSize; }
            set
            {
                if (_Heading1FontSize != value)
                {
                    ReportPropertyChanging("Heading1FontSize");
                    _Heading1FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading1FontSize");
                }
            }
        }

        private string _Heading1FontColor = "#000000";

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Heading1FontColor
        {
            get { return _Heading1FontColor; }
            set
            {
                if (_Heading1FontColor != value)
                {
                    ReportPropertyChanging("Heading1FontColor");
                    _Heading1FontColor = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Heading1FontColor");
                }
            }
        }

        private string _Header;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Header
        {
            get { return _Header; }
            set
            {
                if (_Header != value)
                {
                    ReportPropertyChanging("Header");
                    _Header = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }

        private long _HeaderHorizontalAlignmentId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long HeaderHorizontalAlignmentId
        {
            get { return _HeaderHorizontalAlignmentId; }
            set
            {
                if (_HeaderHorizontalAlignmentId != value)
                {
                    ReportPropertyChanging("HeaderHorizontalAlignmentId");
                    _HeaderHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderHorizontalAlignmentId");
                }
            }
        }

        private long _HeaderVisibilityId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long HeaderVisibilityId
        {
            get { return _HeaderVisibilityId; }
            set
            {
                if (_HeaderVisibilityId != value)
                {
                    ReportPropertyChanging("HeaderVisibilityId");
                    _HeaderVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderVisibilityId");
                }
            }
        }

        private string _Footer;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Footer
        {
            get { return _Footer; }
            set
            {
                if (_Footer != value)
                {
                    ReportPropertyChanging("Footer");
                    _Footer = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Footer");
                }
            }
        }

        private long _FooterHorizontalAlignmentId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long FooterHorizontalAlignmentId
        {
            get { return _FooterHorizontalAlignmentId; }
            set
            {
                if (_FooterHorizontalAlignmentId != value)
                {
                    ReportPropertyChanging("FooterHorizontalAlignmentId");
                    _FooterHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterHorizontalAlignmentId");
                }
            }
        }

        private long _FooterVisibilityId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long FooterVisibilityId
        {
            get { return _FooterVisibilityId; }
            set
            {
                if (_FooterVisibilityId != value)
                {
                    ReportPropertyChanging("FooterVisibilityId");
                    _FooterVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterVisibilityId");
                }
            }
        }

        private int _StartPageNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int StartPageNumber
        {
            get { return _StartPageNumber; }
            set
            {
                if (_StartPageNumber != value)
                {
                    ReportPropertyChanging("StartPageNumber");
                    _StartPageNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartPageNumber");
                }
            }
        }

        private double _PaperWidth;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double PaperWidth
        {
            get { return _PaperWidth; }
            set
            {
                if (_PaperWidth != value)
                {
                    ReportPropertyChanging("PaperWidth");
                    _PaperWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperWidth");
                }
            }
        }

        private double _PaperHeight;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double PaperHeight
        {
            get { return _PaperHeight; }
            set
            {
                if (_PaperHeight != value)
                {
                    ReportPropertyChanging("PaperHeight");
                    _PaperHeight = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperHeight");
                }
            }
        }

        private bool _IsLandscape;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsLandscape
        {
            get { return _IsLandscape; }
            set
            {
                if (_IsLandscape != value)
                {
                    ReportPropertyChanging("IsLandscape");
                    _IsLandscape = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLandscape");
                }
            }
        }

        private double _LeftMargin;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double LeftMargin
        {
            get { return _LeftMargin; }
            set
            {
                if (_LeftMargin != value)
                {
                    ReportPropertyChanging("LeftMargin");
                    _LeftMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeftMargin");
                }
            }
        }

        private double _TopMargin;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double TopMargin
        {
            get { return _TopMargin; }
            set
            {
                if (_TopMargin != value)
                {
                    ReportPropertyChanging("TopMargin");
                    _TopMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopMargin");
                }
            }
        }

        private double _RightMargin;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double RightMargin
        {
            get { return _RightMargin; }
            set
            {
                if (_RightMargin != value)
                {
                    ReportPropertyChanging("RightMargin");
                    _RightMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RightMargin");
                }
            }
        }

        private double _BottomMargin;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double BottomMargin
        {
            get { return _BottomMargin; }
            set
            {
                if (_BottomMargin != value)
                {
                    ReportPropertyChanging("BottomMargin");
                    _BottomMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BottomMargin");
                }
            }
        }

        private int _NumberOfColumns;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int NumberOfColumns
        {
            get { return _NumberOfColumns; }
            set
            {
                if (_NumberOfColumns != value)
                {
                    ReportPropertyChanging("NumberOfColumns");
                    _NumberOfColumns = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfColumns");
                }
            }
        }

        private double _ColumnSpacing;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public double ColumnSpacing
        {
            get { return _ColumnSpacing; }
            set
            {
                if (_ColumnSpacing != value)
                {
                    ReportPropertyChanging("ColumnSpacing");
                    _ColumnSpacing = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ColumnSpacing");
                }
            }
        }

        #endregion
    }
}
