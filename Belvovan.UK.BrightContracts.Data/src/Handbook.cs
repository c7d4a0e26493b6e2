/*
 * Maps an Entity Framework entity holding one employer's handbook: page and font settings, header
 * and footer choices, and a flat collection of sections linked into a tree by ParentSection.
 * Sections come from the employer's XML definition through Populate and AddPredefinedSections, or
 * from AddSection, and Update later reconciles them against a newer definition by AdminId and
 * date, substituting <variable> tags from handbook or employer properties. GetXaml turns the
 * settings and sections into one FlowDocument XAML string, which Archive stores and
 * CreateXpsDocument parses and writes to an XPS file on its own STA thread. A cover with a logo
 * writes a temporary image whose path lives in _imageFilePath until Archive or the XPS thread
 * deletes it. Rendering, archiving and section loading all read Context, which only the Entities
 * constructor sets.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Threading;
using Belvovan.Windows;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Xml.XPath;

namespace Belvovan.UK.BrightContracts.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="Handbook")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Handbook : EntityObject, IEntity, IEntityWithContext, IHasCollectionTracking, IPageSetupObject, IPageSetupColumnsObject, IPaginatableHandbook
    {        
        /// <summary>
        /// Pool of spaces that AddToTableOfContents slices to indent nested contents entries, eight
        /// per level below the second. Its length bounds the indentation, since Substring needs at
        /// least (depth - 2) * 8 characters.
        /// </summary>
        private const string Spaces = "                                                                                                                                                     ";
        /// <summary>
        /// Path of the temporary logo image last written by GetXaml, null until a cover with a logo
        /// has been rendered. Archive reads the bytes from it and then deletes it, and the XPS
        /// thread deletes it after writing; both ignore deletion errors. The field is not reset
        /// after deletion, so Archive's File.Exists check is what guards against a path whose file
        /// is already gone.
        /// </summary>
        private string _imageFilePath;
        /// <summary>
        /// These defaults apply to a new instance before the store supplies values: cover page,
        /// logo and address shown, logo at full scale, and every font colour black as a XAML colour
        /// string.
        /// </summary>
        private bool _IsCoverPageIncluded = true;
        private bool _IsEmployerLogoUsed = true;
        private double _EmployerLogoScale = 1;
        private bool _IsAddressOnCoverPage = true;
        private string _BodyFontColor = "#000000";
        private string _Heading1FontColor = "#000000";
        private string _Heading2FontColor = "#000000";
        private string _Heading3FontColor = "#000000";
        private string _Heading4FontColor = "#000000";
        private string _Heading5FontColor = "#000000";
        private string _Heading6FontColor = "#000000";
        
        /// <summary>
        /// Must be set before EmployerName, EmployerTradeName, Archive, rendering, section loading
        /// or Update is used, because each reads Context or Context.Employer. Only the Entities
        /// constructor sets it; the parameterless one leaves it null.
        /// </summary>
        public Entities Context { get; set; }

        /// <summary>
        /// Read through to the current employer on every access, so it reflects later changes to
        /// the employer rather than a value stored on the handbook.
        /// </summary>
        public string EmployerName { get { return Context.Employer.Name; } }
        public string EmployerTradeName { get { return Context.Employer.TradeName; } }
        /// <summary>
        /// Entity key. Like every scalar property below, the setter does nothing when the value is
        /// unchanged, and otherwise brackets the assignment with ReportPropertyChanging and
        /// ReportPropertyChanged so the object context records the change. SetValidValue checks the
        /// value against the property's nullability.
        /// </summary>
        private long _Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
        private bool _IsSetup;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsSetup
        {
            get
            {
                return _IsSetup;
            }
            set
            {
                if (_IsSetup != value)
                {
                    ReportPropertyChanging("IsSetup");
                    _IsSetup = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSetup");
                }
            }
        }
        /// <summary>
        /// Serves as the version stamp of the handbook: Archive keeps at most one archive per
        /// value, and the employee queries at the end compare each employee's handbook dates
        /// against it.
        /// </summary>
        private System.DateTime _DateLastUpdated;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public System.DateTime DateLastUpdated
        {
            get
            {
                return _DateLastUpdated;
            }
            set
            {
                if (_DateLastUpdated != value)
                {
                    ReportPropertyChanging("DateLastUpdated");
                    _DateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastUpdated");
                }
            }
        }
        /// <summary>
        /// When false, GetXaml writes no cover at all, so the logo, DisplayName title and address
        /// paragraphs are skipped and the document opens on the contents page.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsCoverPageIncluded
        {
            get
            {
                return _IsCoverPageIncluded;
            }
            set
            {
                if (_IsCoverPageIncluded != value)
                {
                    ReportPropertyChanging("IsCoverPageIncluded");
                    _IsCoverPageIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCoverPageIncluded");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEmployerLogoUsed
        {
            get
            {
                return _IsEmployerLogoUsed;
            }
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
        /// <summary>
        /// Multiplies the fitted logo size in GetXaml. At the default of 1 the logo fills the full
        /// usable width or half the usable height, whichever limits first; 0.5 halves both sides.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public double EmployerLogoScale
        {
            get
            {
                return _EmployerLogoScale;
            }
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
        /// <summary>
        /// Printed as the handbook title on the cover, under the logo or employer name. Setting it
        /// to null throws, because SetValidValue is called with nullability off; the string
        /// properties below that pass false behave the same way.
        /// </summary>
        private string _DisplayName;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                if (_DisplayName != value)
                {
                    ReportPropertyChanging("DisplayName");
                    _DisplayName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("DisplayName");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAddressOnCoverPage
        {
            get
            {
                return _IsAddressOnCoverPage;
            }
            set
            {
                if (_IsAddressOnCoverPage != value)
                {
                    ReportPropertyChanging("IsAddressOnCoverPage");
                    _IsAddressOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAddressOnCoverPage");
                }
            }
        }
        /// <summary>
        /// GetXaml never reads this flag or the footer flag; Archive copies both into the archived
        /// handbook.
        /// </summary>
        private bool _IsHeaderOnCoverPage;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsHeaderOnCoverPage
        {
            get
            {
                return _IsHeaderOnCoverPage;
            }
            set
            {
                if (_IsHeaderOnCoverPage != value)
                {
                    ReportPropertyChanging("IsHeaderOnCoverPage");
                    _IsHeaderOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHeaderOnCoverPage");
                }
            }
        }
        private bool _IsFooterOnCoverPage;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsFooterOnCoverPage
        {
            get
            {
                return _IsFooterOnCoverPage;
            }
            set
            {
                if (_IsFooterOnCoverPage != value)
                {
                    ReportPropertyChanging("IsFooterOnCoverPage");
                    _IsFooterOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFooterOnCoverPage");
                }
            }
        }
        /// <summary>
        /// Foreign-key column behind the SectionNumberingStyle navigation property.
        /// AddToTableOfContents and AddSection call Parse on the style object, not on this number.
        /// </summary>
        private long _SectionNumberingStyleId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long SectionNumberingStyleId
        {
            get
            {
                return _SectionNumberingStyleId;
            }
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
        /// <summary>
        /// Body font settings are kept as strings and written straight into FlowDocument
        /// attributes, so each must be text the XAML parser accepts for that property, such as a
        /// weight name. A bad value fails only when XamlReader.Parse runs. Of these, only the
        /// family name passes through ToXmlString.
        /// </summary>
        private string _BodyFontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BodyFontFamilyName
        {
            get
            {
                return _BodyFontFamilyName;
            }
            set
            {
                if (_BodyFontFamilyName != value)
                {
                    ReportPropertyChanging("BodyFontFamilyName");
                    _BodyFontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }
        private string _BodyFontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BodyFontStretch
        {
            get
            {
                return _BodyFontStretch;
            }
            set
            {
                if (_BodyFontStretch != value)
                {
                    ReportPropertyChanging("BodyFontStretch");
                    _BodyFontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStretch");
                }
            }
        }
        private string _BodyFontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BodyFontWeight
        {
            get
            {
                return _BodyFontWeight;
            }
            set
            {
                if (_BodyFontWeight != value)
                {
                    ReportPropertyChanging("BodyFontWeight");
                    _BodyFontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontWeight");
                }
            }
        }
        private string _BodyFontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BodyFontStyle
        {
            get
            {
                return _BodyFontStyle;
            }
            set
            {
                if (_BodyFontStyle != value)
                {
                    ReportPropertyChanging("BodyFontStyle");
                    _BodyFontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStyle");
                }
            }
        }
        /// <summary>
        /// Whole-number size written as the FlowDocument FontSize. GetXaml also uses 1.5 times this
        /// value as a ceiling for the cover address size.
        /// </summary>
        private long _BodyFontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long BodyFontSize
        {
            get
            {
                return _BodyFontSize;
            }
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
        /// <summary>
        /// Placed in the Color attribute of the frozen SolidColorBrush that sets the document
        /// foreground.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string BodyFontColor
        {
            get
            {
                return _BodyFontColor;
            }
            set
            {
                if (_BodyFontColor != value)
                {
                    ReportPropertyChanging("BodyFontColor");
                    _BodyFontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontColor");
                }
            }
        }
        /// <summary>
        /// Heading 1 settings style the cover title, the Contents heading and every top-level
        /// section title. GetTitleParagraphAttributes picks the HeadingN set to use from the
        /// section's depth.
        /// </summary>
        private string _Heading1FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading1FontFamilyName
        {
            get
            {
                return _Heading1FontFamilyName;
            }
            set
            {
                if (_Heading1FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading1FontFamilyName");
                    _Heading1FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontFamilyName");
                }
            }
        }
        private string _Heading1FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading1FontStretch
        {
            get
            {
                return _Heading1FontStretch;
            }
            set
            {
                if (_Heading1FontStretch != value)
                {
                    ReportPropertyChanging("Heading1FontStretch");
                    _Heading1FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStretch");
                }
            }
        }
        private string _Heading1FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading1FontWeight
        {
            get
            {
                return _Heading1FontWeight;
            }
            set
            {
                if (_Heading1FontWeight != value)
                {
                    ReportPropertyChanging("Heading1FontWeight");
                    _Heading1FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontWeight");
                }
            }
        }
        private string _Heading1FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading1FontStyle
        {
            get
            {
                return _Heading1FontStyle;
            }
            set
            {
                if (_Heading1FontStyle != value)
                {
                    ReportPropertyChanging("Heading1FontStyle");
                    _Heading1FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStyle");
                }
            }
        }
        /// <summary>
        /// Also drives the cover: the employer name is drawn at 1.25 times this size, and the
        /// address at the smaller of this size and 1.5 times the body size.
        /// </summary>
        private long _Heading1FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading1FontSize
        {
            get
            {
                return _Heading1FontSize;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading1FontColor
        {
            get
            {
                return _Heading1FontColor;
            }
            set
            {
                if (_Heading1FontColor != value)
                {
                    ReportPropertyChanging("Heading1FontColor");
                    _Heading1FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontColor");
                }
            }
        }
        /// <summary>
        /// Heading 2 settings style second-level section titles and also every top-level entry in
        /// the contents list.
        /// </summary>
        private string _Heading2FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading2FontFamilyName
        {
            get
            {
                return _Heading2FontFamilyName;
            }
            set
            {
                if (_Heading2FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading2FontFamilyName");
                    _Heading2FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontFamilyName");
                }
            }
        }
        private string _Heading2FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading2FontStretch
        {
            get
            {
                return _Heading2FontStretch;
            }
            set
            {
                if (_Heading2FontStretch != value)
                {
                    ReportPropertyChanging("Heading2FontStretch");
                    _Heading2FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontStretch");
                }
            }
        }
        private string _Heading2FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading2FontWeight
        {
            get
            {
                return _Heading2FontWeight;
            }
            set
            {
                if (_Heading2FontWeight != value)
                {
                    ReportPropertyChanging("Heading2FontWeight");
                    _Heading2FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontWeight");
                }
            }
        }
        private string _Heading2FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading2FontStyle
        {
            get
            {
                return _Heading2FontStyle;
            }
            set
            {
                if (_Heading2FontStyle != value)
                {
                    ReportPropertyChanging("Heading2FontStyle");
                    _Heading2FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontStyle");
                }
            }
        }
        private long _Heading2FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading2FontSize
        {
            get
            {
                return _Heading2FontSize;
            }
            set
            {
                if (_Heading2FontSize != value)
                {
                    ReportPropertyChanging("Heading2FontSize");
                    _Heading2FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading2FontSize");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading2FontColor
        {
            get
            {
                return _Heading2FontColor;
            }
            set
            {
                if (_Heading2FontColor != value)
                {
                    ReportPropertyChanging("Heading2FontColor");
                    _Heading2FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontColor");
                }
            }
        }
        private string _Heading3FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading3FontFamilyName
        {
            get
            {
                return _Heading3FontFamilyName;
            }
            set
            {
                if (_Heading3FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading3FontFamilyName");
                    _Heading3FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontFamilyName");
                }
            }
        }
        private string _Heading3FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading3FontStretch
        {
            get
            {
                return _Heading3FontStretch;
            }
            set
            {
                if (_Heading3FontStretch != value)
                {
                    ReportPropertyChanging("Heading3FontStretch");
                    _Heading3FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontStretch");
                }
            }
        }
        private string _Heading3FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading3FontWeight
        {
            get
            {
                return _Heading3FontWeight;
            }
            set
            {
                if (_Heading3FontWeight != value)
                {
                    ReportPropertyChanging("Heading3FontWeight");
                    _Heading3FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontWeight");
                }
            }
        }
        private string _Heading3FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading3FontStyle
        {
            get
            {
                return _Heading3FontStyle;
            }
            set
            {
                if (_Heading3FontStyle != value)
                {
                    ReportPropertyChanging("Heading3FontStyle");
                    _Heading3FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontStyle");
                }
            }
        }
        private long _Heading3FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading3FontSize
        {
            get
            {
                return _Heading3FontSize;
            }
            set
            {
                if (_Heading3FontSize != value)
                {
                    ReportPropertyChanging("Heading3FontSize");
                    _Heading3FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading3FontSize");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading3FontColor
        {
            get
            {
                return _Heading3FontColor;
            }
            set
            {
                if (_Heading3FontColor != value)
                {
                    ReportPropertyChanging("Heading3FontColor");
                    _Heading3FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontColor");
                }
            }
        }
        private string _Heading4FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading4FontFamilyName
        {
            get
            {
                return _Heading4FontFamilyName;
            }
            set
            {
                if (_Heading4FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading4FontFamilyName");
                    _Heading4FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontFamilyName");
                }
            }
        }
        private string _Heading4FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading4FontStretch
        {
            get
            {
                return _Heading4FontStretch;
            }
            set
            {
                if (_Heading4FontStretch != value)
                {
                    ReportPropertyChanging("Heading4FontStretch");
                    _Heading4FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontStretch");
                }
            }
        }
        private string _Heading4FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading4FontWeight
        {
            get
            {
                return _Heading4FontWeight;
            }
            set
            {
                if (_Heading4FontWeight != value)
                {
                    ReportPropertyChanging("Heading4FontWeight");
                    _Heading4FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontWeight");
                }
            }
        }
        private string _Heading4FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading4FontStyle
        {
            get
            {
                return _Heading4FontStyle;
            }
            set
            {
                if (_Heading4FontStyle != value)
                {
                    ReportPropertyChanging("Heading4FontStyle");
                    _Heading4FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontStyle");
                }
            }
        }
        private long _Heading4FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading4FontSize
        {
            get
            {
                return _Heading4FontSize;
            }
            set
            {
                if (_Heading4FontSize != value)
                {
                    ReportPropertyChanging("Heading4FontSize");
                    _Heading4FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading4FontSize");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading4FontColor
        {
            get
            {
                return _Heading4FontColor;
            }
            set
            {
                if (_Heading4FontColor != value)
                {
                    ReportPropertyChanging("Heading4FontColor");
                    _Heading4FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontColor");
                }
            }
        }
        private string _Heading5FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading5FontFamilyName
        {
            get
            {
                return _Heading5FontFamilyName;
            }
            set
            {
                if (_Heading5FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading5FontFamilyName");
                    _Heading5FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontFamilyName");
                }
            }
        }
        private string _Heading5FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading5FontStretch
        {
            get
            {
                return _Heading5FontStretch;
            }
            set
            {
                if (_Heading5FontStretch != value)
                {
                    ReportPropertyChanging("Heading5FontStretch");
                    _Heading5FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontStretch");
                }
            }
        }
        private string _Heading5FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading5FontWeight
        {
            get
            {
                return _Heading5FontWeight;
            }
            set
            {
                if (_Heading5FontWeight != value)
                {
                    ReportPropertyChanging("Heading5FontWeight");
                    _Heading5FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontWeight");
                }
            }
        }
        private string _Heading5FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading5FontStyle
        {
            get
            {
                return _Heading5FontStyle;
            }
            set
            {
                if (_Heading5FontStyle != value)
                {
                    ReportPropertyChanging("Heading5FontStyle");
                    _Heading5FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontStyle");
                }
            }
        }
        private long _Heading5FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading5FontSize
        {
            get
            {
                return _Heading5FontSize;
            }
            set
            {
                if (_Heading5FontSize != value)
                {
                    ReportPropertyChanging("Heading5FontSize");
                    _Heading5FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading5FontSize");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading5FontColor
        {
            get
            {
                return _Heading5FontColor;
            }
            set
            {
                if (_Heading5FontColor != value)
                {
                    ReportPropertyChanging("Heading5FontColor");
                    _Heading5FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontColor");
                }
            }
        }
        /// <summary>
        /// Heading 6 settings serve depth six and every other level that has no set of its own,
        /// because GetTitleParagraphAttributes falls through to them for any level outside 1 to 5.
        /// </summary>
        private string _Heading6FontFamilyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading6FontFamilyName
        {
            get
            {
                return _Heading6FontFamilyName;
            }
            set
            {
                if (_Heading6FontFamilyName != value)
                {
                    ReportPropertyChanging("Heading6FontFamilyName");
                    _Heading6FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontFamilyName");
                }
            }
        }
        private string _Heading6FontStretch;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading6FontStretch
        {
            get
            {
                return _Heading6FontStretch;
            }
            set
            {
                if (_Heading6FontStretch != value)
                {
                    ReportPropertyChanging("Heading6FontStretch");
                    _Heading6FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontStretch");
                }
            }
        }
        private string _Heading6FontWeight;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading6FontWeight
        {
            get
            {
                return _Heading6FontWeight;
            }
            set
            {
                if (_Heading6FontWeight != value)
                {
                    ReportPropertyChanging("Heading6FontWeight");
                    _Heading6FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontWeight");
                }
            }
        }
        private string _Heading6FontStyle;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Heading6FontStyle
        {
            get
            {
                return _Heading6FontStyle;
            }
            set
            {
                if (_Heading6FontStyle != value)
                {
                    ReportPropertyChanging("Heading6FontStyle");
                    _Heading6FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontStyle");
                }
            }
        }
        private long _Heading6FontSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Heading6FontSize
        {
            get
            {
                return _Heading6FontSize;
            }
            set
            {
                if (_Heading6FontSize != value)
                {
                    ReportPropertyChanging("Heading6FontSize");
                    _Heading6FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading6FontSize");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Heading6FontColor
        {
            get
            {
                return _Heading6FontColor;
            }
            set
            {
                if (_Heading6FontColor != value)
                {
                    ReportPropertyChanging("Heading6FontColor");
                    _Heading6FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontColor");
                }
            }
        }
        /// <summary>
        /// Nullable, so SetValidValue with nullability on accepts null here; Footer and
        /// SignatureSheetInstructions follow the same rule.
        /// </summary>
        private string _Header;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Header
        {
            get
            {
                return _Header;
            }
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
        /// <summary>
        /// Foreign-key column behind HeaderHorizontalAlignment. This and the header, footer and
        /// page-number settings after it are copied by Archive but are not read by GetXaml.
        /// </summary>
        private long _HeaderHorizontalAlignmentId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long HeaderHorizontalAlignmentId
        {
            get
            {
                return _HeaderHorizontalAlignmentId;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long HeaderVisibilityId
        {
            get
            {
                return _HeaderVisibilityId;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Footer
        {
            get
            {
                return _Footer;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long FooterHorizontalAlignmentId
        {
            get
            {
                return _FooterHorizontalAlignmentId;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long FooterVisibilityId
        {
            get
            {
                return _FooterVisibilityId;
            }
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
        private long _StartPageNumber;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long StartPageNumber
        {
            get
            {
                return _StartPageNumber;
            }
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
        private long _SignatureSheetType;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long SignatureSheetType
        {
            get
            {
                return _SignatureSheetType;
            }
            set
            {
                if (_SignatureSheetType != value)
                {
                    ReportPropertyChanging("SignatureSheetType");
                    _SignatureSheetType = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SignatureSheetType");
                }
            }
        }
        private string _SignatureSheetInstructions;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string SignatureSheetInstructions
        {
            get
            {
                return _SignatureSheetInstructions;
            }
            set
            {
                if (_SignatureSheetInstructions != value)
                {
                    ReportPropertyChanging("SignatureSheetInstructions");
                    _SignatureSheetInstructions = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SignatureSheetInstructions");
                }
            }
        }
        /// <summary>
        /// Paper size and the four margins are held in inches. Every rendering path converts them
        /// with ConvertToPixels at 96 per inch before writing PageWidth, PageHeight and
        /// PagePadding, so paper of 8.5 by 11 becomes 816 by 1056.
        /// </summary>
        private double _PaperWidth;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double PaperWidth
        {
            get
            {
                return _PaperWidth;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double PaperHeight
        {
            get
            {
                return _PaperHeight;
            }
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
        /// <summary>
        /// Only copied into an archive here; GetXaml takes the page shape from PaperWidth and
        /// PaperHeight alone.
        /// </summary>
        private bool _IsLandscape;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsLandscape
        {
            get
            {
                return _IsLandscape;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double LeftMargin
        {
            get
            {
                return _LeftMargin;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double TopMargin
        {
            get
            {
                return _TopMargin;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double RightMargin
        {
            get
            {
                return _RightMargin;
            }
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double BottomMargin
        {
            get
            {
                return _BottomMargin;
            }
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
        /// <summary>
        /// Divides the usable width in the ColumnWidth formula. With 2 columns and a ColumnSpacing
        /// of 20, on 816 pixels less two 96-pixel margins, each column gets (816 - 192 - 20) / 2 =
        /// 302.
        /// </summary>
        private int _NumberOfColumns;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int NumberOfColumns
        {
            get
            {
                return _NumberOfColumns;
            }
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
        /// <summary>
        /// Written to ColumnGap and subtracted from pixel widths as it stands, with no inch
        /// conversion, unlike the paper size and margins.
        /// </summary>
        private double _ColumnSpacing;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double ColumnSpacing
        {
            get
            {
                return _ColumnSpacing;
            }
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
    	/// <summary>
    	/// Holds every section of the handbook at every depth, not only top-level ones. Parentage
    	/// comes from each section's ParentSection, and GetTopLevelSections filters out the roots.
    	/// The setter initializes the relationship only when handed a non-null collection.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HandbookHandbookSection", "HandbookSection")]
        public EntityCollection<HandbookSection> HandbookSections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HandbookSection>("BrightContractsModel.HandbookHandbookSection", "HandbookSection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HandbookSection>("BrightContractsModel.HandbookHandbookSection", "HandbookSection", value);
                }
            }
        }

        /// <summary>
        /// Each call adds another AssociationChanged subscription, so calling it twice raises
        /// HandbookSectionAdded and HandbookSectionRemoved twice per change. The Entities
        /// constructor calls it once; the parameterless constructor does not call it.
        /// </summary>
        public void InitializeCollectionTracking()
        {
            HandbookSections.AssociationChanged += HandbookSections_AssociationChanged;
        }

        /// <summary>
        /// Translates raw collection changes into the two handbook events, raising them only for
        /// sections whose entity state shows a real addition or removal.
        /// </summary>
        void HandbookSections_AssociationChanged(Object sender, CollectionChangeEventArgs args)
        {
            // Context is dereferenced here, so this handler needs Context to be set even when
            // nothing subscribes to the events.
            if (Context.IsDisposed)  // Nothing to do since the context is now disposing.
                return;
            // An Add is reported only for a section in the Added state, one created in this
            // context. A section attached in any other state, such as Unchanged, raises nothing.
            if (args.Action == CollectionChangeAction.Add)
            {
                var item = args.Element as HandbookSection;
                if (item == null || item.EntityState != EntityState.Added)
                    return;
                if (HandbookSectionAdded != null)
                {
                    HandbookSectionAdded(this, new ItemEventArgs<HandbookSection>(item));
                    return;
                }
            }
            else if (args.Action == CollectionChangeAction.Remove)
            {
                var item = args.Element as HandbookSection;
                // A Remove is reported only while the section is still live in the context;
                // sections already marked Deleted or Detached are skipped.
                if (item == null || item.EntityState == EntityState.Deleted || item.EntityState == EntityState.Detached)
                    return;
                if (HandbookSectionRemoved != null)
                    HandbookSectionRemoved(this, new ItemEventArgs<HandbookSection>(item));
            }
        }
    	
    	/// <summary>
    	/// Navigation to the style whose Parse receives a list of zero-based sibling positions and
    	/// returns the number text placed before each title. It is dereferenced during rendering,
    	/// so it must be loaded by then.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "SectionNumberingStyleHandbook", "SectionNumberingStyle")]
        public SectionNumberingStyle SectionNumberingStyle
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStyleHandbook", "SectionNumberingStyle").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStyleHandbook", "SectionNumberingStyle").Value = value;
            }
        }
    	
    	/// <summary>
    	/// Exposes the EntityReference itself for loading or key work; the setter initializes the
    	/// relationship only for a non-null value.
    	/// </summary>
    	[DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<SectionNumberingStyle> SectionNumberingStyleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStyleHandbook", "SectionNumberingStyle");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStyleHandbook", "SectionNumberingStyle", value);
                }
            }
        }
    	
    	/// <summary>
    	/// Header and footer use two separate associations to the same HorizontalAlignment type,
    	/// told apart by the trailing 1 in the footer's association name. Swapping the names would
    	/// make the header and footer read each other's value.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HorizontalAlignmentHandbook", "HorizontalAlignment")]
        public HorizontalAlignment HeaderHorizontalAlignment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook", "HorizontalAlignment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook", "HorizontalAlignment").Value = value;
            }
        }
    	
    	[DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<HorizontalAlignment> HeaderHorizontalAlignmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook", "HorizontalAlignment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook", "HorizontalAlignment", value);
                }
            }
        }
    	
    	/// <summary>
    	/// Same pairing as the alignments: the footer's visibility runs through the association
    	/// whose name ends in 1, and the header's through the one without it.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility")]
        public HeaderOrFooterVisibility HeaderVisibility
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility").Value = value;
            }
        }
    	
    	[DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<HeaderOrFooterVisibility> HeaderVisibilityReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility", value);
                }
            }
        }
    	
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HorizontalAlignmentHandbook1", "HorizontalAlignment")]
        public HorizontalAlignment FooterHorizontalAlignment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook1", "HorizontalAlignment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook1", "HorizontalAlignment").Value = value;
            }
        }
    	
    	[DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<HorizontalAlignment> FooterHorizontalAlignmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook1", "HorizontalAlignment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContractsModel.HorizontalAlignmentHandbook1", "HorizontalAlignment", value);
                }
            }
        }
    	
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility")]
        public HeaderOrFooterVisibility FooterVisibility
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility").Value = value;
            }
        }
    	
    	[DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<HeaderOrFooterVisibility> FooterVisibilityReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContractsModel.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility", value);
                }
            }
        }

        /// <summary>
        /// Leaves Context null and collection tracking off. The caller must set Context, and call
        /// InitializeCollectionTracking if it wants the section events, before using members that
        /// need them.
        /// </summary>
        public Handbook()
        {
        }

        /// <summary>
        /// After this constructor the entity is in the Added state in the given context and is
        /// inserted on that context's next save.
        /// </summary>
        public Handbook(Entities context)
        {
            Context = context;
            InitializeCollectionTracking();
            // Explicitly add the "this" instance to the database.
            context.Handbooks.AddObject(this);
        }

        /// <summary>
        /// Raised by HandbookSections_AssociationChanged with the section concerned, and only after
        /// InitializeCollectionTracking has hooked the collection.
        /// </summary>
        public event EventHandler<ItemEventArgs<HandbookSection>> HandbookSectionAdded;
        public event EventHandler<ItemEventArgs<HandbookSection>> HandbookSectionRemoved;    
    	
    	/// <summary>
    	/// Exposes the base entity state through IEntity. The implementation is explicit, so it
    	/// does not hide EntityObject.EntityState on the class.
    	/// </summary>
    	System.Data.Entity.EntityState IEntity.EntityState { get { return base.EntityState; } }

        /// <summary>
        /// Runs in memory over the loaded HandbookSections. Because it is deferred it filters again
        /// on each enumeration, so GetXaml's two passes each see the current roots in ascending
        /// Order.
        /// </summary>
        public IEnumerable<HandbookSection> GetTopLevelSections()
        {
            return HandbookSections.Where(e => e.ParentSectionId == null).OrderBy(e => e.Order);
        }

        /// <summary>
        /// Adds an ArchivedHandbook to the context that holds the rendered XAML and a copy of the
        /// layout settings. Nothing is saved here; the caller's next save persists it. Page size,
        /// margins and heading fonts are not copied as fields and are kept only inside the XAML.
        /// </summary>
        public void Archive()
        {
            // At most one archive exists per DateLastUpdated value. If any archive already carries
            // that date, nothing is rendered or written.
            if (Context.ArchivedHandbooks.Any(e => e.Date == DateLastUpdated))
                return;
            // Rendering with isArchive puts a marker in the XAML instead of the logo path, but
            // still writes the temporary logo file, whose bytes are read just below. The stored
            // logo is therefore the re-encoded, possibly shrunk image rather than employer.Logo
            // itself.
            string xaml = GetXaml(isArchive: true);
            var archivedHandbook = new ArchivedHandbook
            {
                Date = DateLastUpdated,
                EmployerName = Context.Employer.Name,
                EmployerTradeName = Context.Employer.TradeName,
                EmployerLogo = !string.IsNullOrEmpty(_imageFilePath) && File.Exists(_imageFilePath) ? File.ReadAllBytes(_imageFilePath) : null,
                EmployerLogoMimeType = Context.Employer.LogoMimeType,
                IsCoverPageIncluded = IsCoverPageIncluded,
                IsHeaderOnCoverPage = IsHeaderOnCoverPage,
                IsFooterOnCoverPage = IsFooterOnCoverPage,
                Header = Header,
                HeaderHorizontalAlignmentId = HeaderHorizontalAlignmentId,
                HeaderVisibilityId = HeaderVisibilityId,
                Footer = Footer,
                FooterHorizontalAlignmentId = FooterHorizontalAlignmentId,
                FooterVisibilityId = FooterVisibilityId,
                StartPageNumber = StartPageNumber,
                IsLandscape = IsLandscape,
                BodyFontFamilyName = BodyFontFamilyName,
                BodyFontStyle = BodyFontStyle,
                BodyFontWeight = BodyFontWeight,
                BodyFontStretch = BodyFontStretch,
                BodyFontSize = BodyFontSize,
                CompressedXaml = xaml
            };
            Context.ArchivedHandbooks.AddObject(archivedHandbook);
            // Records the Id and Title of each section at every depth, since HandbookSections
            // holds the whole tree. No parent link or order is kept.
            foreach (var section in HandbookSections)
            {
                archivedHandbook.HandbookSections.Add(new ArchivedHandbookSection { HandbookSectionId = section.Id, Title = section.Title });
            }
            // The logo file is removed once its bytes are in the archive. Any deletion error is
            // ignored, so archiving still completes.
            if (_imageFilePath != null)
            {
                try
                {
                    File.Delete(_imageFilePath);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds the whole handbook as one FlowDocument XAML string: page geometry and body font
        /// on the root, then the optional cover, a Contents page, and the sections in depth-first
        /// order, each top-level section on a new page. When a logo is used it writes a temporary
        /// image file and stores its path in _imageFilePath, which the caller must delete
        /// afterwards.
        /// </summary>
        private string GetXaml(bool isArchive = false)
        {
            // The pixel values computed here feed both PagePadding and the logo fitting further
            // down.
            double paperWidth = MeasurementUnitUtilities.ConvertToPixels(PaperWidth, 96, MeasurementUnit.In);
            double paperHeight = MeasurementUnitUtilities.ConvertToPixels(PaperHeight, 96, MeasurementUnit.In);
            Thickness margins = new Thickness(MeasurementUnitUtilities.ConvertToPixels(LeftMargin, 96, MeasurementUnit.In),
                                              MeasurementUnitUtilities.ConvertToPixels(TopMargin, 96, MeasurementUnit.In),
                                              MeasurementUnitUtilities.ConvertToPixels(RightMargin, 96, MeasurementUnit.In),
                                              MeasurementUnitUtilities.ConvertToPixels(BottomMargin, 96, MeasurementUnit.In));
            var xaml = new StringBuilder();
            // Placeholder 5 fills the brush colour after the root element closes, so the argument
            // order and the attribute order differ. ColumnWidth is the usable width shared among
            // the columns after the gaps: with 816 pixels of paper, 96-pixel side margins, 3
            // columns and a spacing of 12, each column is (816 - 96 - 96 - 24) / 3 = 200.
            xaml.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                             BodyFontFamilyName.ToXmlString(),
                             BodyFontStretch,
                             BodyFontWeight,
                             BodyFontStyle,
                             BodyFontSize,
                             BodyFontColor,
                             paperWidth,
                             paperHeight,
                             margins.Left,
                             margins.Top,
                             margins.Right,
                             margins.Bottom,
                             ColumnSpacing,
                             ((paperWidth - margins.Left - margins.Right - (ColumnSpacing * (NumberOfColumns - 1))) / NumberOfColumns));
            if (IsCoverPageIncluded)
            {
                var employer = Context.Employer;
                // The logo is used only when the handbook asks for it and the employer has image
                // bytes plus both a stored width and a stored height. Otherwise the employer name
                // is printed in its place.
                bool isLogoUsed = IsEmployerLogoUsed && employer.Logo != null && employer.LogoWidth.HasValue && employer.LogoHeight.HasValue;
                if (isLogoUsed)
                {
                    // The logo may take the full usable width but only half the usable height; on
                    // letter paper with one-inch margins that gives 624 by 432 pixels.
                    double availableWidth = paperWidth - margins.Left - margins.Right;
                    double availableHeight = (paperHeight - margins.Top - margins.Bottom) * 0.5;
                    double width;
                    double height;
                    // Compares aspect ratios to find the limiting side. A 400 by 100 logo has
                    // ratio 4, above 624 / 432, so it is fitted to width: 624 by 156 at scale 1. A
                    // 100 by 400 logo is fitted to height: 432 tall and 108 wide. The cast to
                    // double keeps the ratio from being an integer division.
                    if ((double)employer.LogoWidth.Value / employer.LogoHeight.Value >= availableWidth / availableHeight)
                    {
                        width = availableWidth * EmployerLogoScale;
                        height = (employer.LogoHeight.Value * width) / employer.LogoWidth.Value;
                    }
                    else
                    {
                        height = availableHeight * EmployerLogoScale;
                        width = (employer.LogoWidth.Value * height) / employer.LogoHeight.Value;
                    }
                    // The file extension comes from the MIME subtype in lower case, so image/png
                    // gives png and image/JPEG gives jpeg.
                    string extension = StringUtilities.SubstringAfter(employer.LogoMimeType, "/", StringComparison.Ordinal).ToLower();
                    // A fresh GUID name in the temp folder on each render, so repeated renders
                    // never share a file. Any earlier path held in the field is replaced without
                    // being deleted here.
                    _imageFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + extension);
                    using (var stream = new FileStream(_imageFilePath, FileMode.Create))
                    {
                        BitmapEncoder encoder;
                        // jpg, jpeg and pjpeg are encoded as JPEG at quality 95, and png as PNG.
                        // Every other subtype, not only gif, is written with the GIF encoder,
                        // whatever the source format.
                        if (extension == "jpg" || extension == "jpeg" || extension == "pjpeg")
                        {
                            encoder = new JpegBitmapEncoder { QualityLevel = 95 };
                        }
                        else if (extension == "png")
                        {
                            encoder = new PngBitmapEncoder();
                        }
                        else
                        {
                            encoder = new GifBitmapEncoder();
                        }
                        // Decoding reads employer.Logo from memory; this using block keeps that
                        // stream open until encoder.Save has run.
                        using (var memory = new MemoryStream(employer.Logo))
                        {
                            var bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.StreamSource = memory;
                            bitmapImage.EndInit();
                            // Only the width is compared. The target size passed on is truncated
                            // to whole pixels, so a fitted width of 624.7 becomes 624. An image
                            // narrower than the fitted width is encoded at its own pixel size, and
                            // the Image element below still displays it at the fitted size.
                            if (bitmapImage.PixelWidth > width) // Only resize the image if it is too large.
                                encoder.Frames.Add(CreateResizedImage(bitmapImage, (int)width, (int)height));
                            else
                                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                            encoder.Save(stream);
                        }
                        stream.Close();
                    }
                    // Reports the new file to Context before its path goes into the XAML.
                    Context.OnCreatedTemporaryFile(_imageFilePath);
                    // Width and Height on the Image fix its displayed size to the fitted values,
                    // whatever the encoded pixel size. CacheOption OnLoad makes WPF read the whole
                    // file when the image loads, rather than keeping the file open.
                    xaml.AppendFormat("<Paragraph TextAlignment=\"Center\"><Image Width=\"{0}\" Height=\"{1}\" RenderOptions.BitmapScalingMode=\"HighQuality\" po:Freeze=\"True\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"", width, height);
                    // For an archive, the literal $EMPLOYER_LOGO_FILE_PATH$ stands in place of the
                    // temporary path, which Archive deletes right afterwards.
                    xaml.Append(isArchive ? "$EMPLOYER_LOGO_FILE_PATH$" : _imageFilePath.ToXmlString());
                    xaml.Append("\" /></Image.Source></Image></Paragraph>");
                }
                else
                {
                    // Without a logo, the trade name is printed, or the legal name when the trade
                    // name is empty, using heading 1 attributes with the font size raised by a
                    // quarter, so 24 becomes 30. The Replace needs the exact FontSize text that
                    // GetTitleParagraphAttributes writes; if that format changes, the size is
                    // silently left unscaled.
                    xaml.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>", (!string.IsNullOrEmpty(Context.Employer.TradeName) ? Context.Employer.TradeName : Context.Employer.Name).ToXmlString(), GetTitleParagraphAttributes(1).Replace("FontSize=\"" + Heading1FontSize + "\"", "FontSize=\"" + (Heading1FontSize * 1.25) + "\""));
                }
                // DisplayName follows as the title, at the normal heading 1 size.
                xaml.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>", DisplayName.ToXmlString(), GetTitleParagraphAttributes(1));
                if (IsAddressOnCoverPage)
                {
                    // The address is sized at the smaller of heading 1 and 1.5 times the body
                    // size, so 24 and 12 give 18. The flag passed to GetNameAndAddress is true
                    // exactly when the cover above did not print Employer.Name, because a logo
                    // took its place or the trade name was shown instead.
                    xaml.AppendFormat("<Paragraph FontSize=\"{1}\" TextAlignment=\"Center\">{0}</Paragraph>", Context.Employer.GetNameAndAddress("<LineBreak />", isLogoUsed || !string.IsNullOrEmpty(Context.Employer.TradeName)), Math.Min(Heading1FontSize, BodyFontSize * 1.5));
                }
            }
            // The contents heading always carries a page break before it, whether or not a cover
            // was written.
            xaml.AppendFormat("<Paragraph {0} TextAlignment=\"Left\" BreakPageBefore=\"True\">Contents</Paragraph>", GetTitleParagraphAttributes(1));
            // Positions are zero-based and counted in Order sequence. The contents pass and the
            // section pass each restart the counter, so both number the same sections identically;
            // the third top-level section gets the list {2}.
            int counter = 0;
            foreach (HandbookSection item in GetTopLevelSections())
            {
                AddToTableOfContents(xaml, item, new List<int> { counter++ });
            }
            counter = 0;
            foreach (HandbookSection item in GetTopLevelSections())
            {
                AddSection(xaml, item, new List<int> { counter++ });
            }
            xaml.Append("</FlowDocument>");
            return xaml.ToString();
        }

        /// <summary>
        /// Redraws the source into a new bitmap of exactly width by height pixels at 96 DPI with
        /// high-quality scaling. The margin insets the drawn area on every side and leaves an
        /// undrawn border: 200 by 100 with margin 10 draws into 180 by 80.
        /// </summary>
        private static BitmapFrame CreateResizedImage(BitmapSource source, int width, int height, int margin = 0)
        {
            var rect = new Rect(margin, margin, width - margin * 2, height - margin * 2);

            var group = new DrawingGroup();
            RenderOptions.SetBitmapScalingMode(group, BitmapScalingMode.HighQuality);
            group.Children.Add(new ImageDrawing(source, rect));

            var drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                drawingContext.DrawDrawing(group);

            var resizedImage = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            resizedImage.Render(drawingVisual);

            return BitmapFrame.Create(resizedImage);
        }

        /// <summary>
        /// Renders to a new temporary file without a callback. With join false, the path is
        /// returned before the file has been written.
        /// </summary>
        public string CreateTemporaryXpsDocument(bool join = false)
        {
            return CreateTemporaryXpsDocument(null, null, join);
        }

        public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false)
        {
            // GetTempFileName creates an empty file, which CreateXpsDocument deletes before
            // writing. The path is returned at once, so unless join is true the file may still be
            // empty or absent when the caller reads it.
            string file = Path.GetTempFileName();
            CreateXpsDocument(file, dispatcher, dispatcherCallback, join);
            return file;
        }

        public void CreateXpsDocument(string filePath, bool join = false)
        {
            CreateXpsDocument(filePath, null, null, join);
        }

        /// <summary>
        /// Renders on a new STA thread, as WPF documents and XPS writing require, so the caller's
        /// thread does no layout work. With join true the caller blocks until that thread ends.
        /// </summary>
        public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false)
        {
			// Computed on the calling thread before the worker starts, and true only when the
			// caller will block in Join while owning the dispatcher. In that case a synchronous
			// dispatcher.Invoke from the worker would wait on a thread that is itself waiting in
			// Join.
			bool isCallbackQueued = join && dispatcher != null && dispatcher.CheckAccess();
			var thread = new System.Threading.Thread(() =>
			{
				// An existing target is deleted first. If that fails, the thread ends at once with
				// no document and no callback, and the caller receives no error.
				if (File.Exists(filePath))
				{
				    try
				    {
				        File.Delete(filePath);
				    }
				    catch
					{
						return;
					}
				}
				// GetXaml runs on the worker thread, so the FlowDocument belongs to that thread's
				// dispatcher. Any bad font, colour or content string in the XAML throws here, on
				// the worker rather than on the caller's thread.
				var document = (FlowDocument)System.Windows.Markup.XamlReader.Parse(GetXaml());
				using (var xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite))
				{
					// The flow document's paginator is wrapped in HandbookDocumentPaginator
					// together with this handbook, so the XPS pages are produced through that
					// wrapper.
					XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(new HandbookDocumentPaginator(((IDocumentPaginatorSource)document).DocumentPaginator, this));
					xpsDocument.Close();
				}
				// Deletes the logo file once the XPS is written; the Image in the XAML loaded it
				// with CacheOption OnLoad. Deletion errors are ignored.
				if (_imageFilePath != null)
				{
					try
					{
						File.Delete(_imageFilePath);
					}
					catch
					{
					}
				}
				// Runs a no-op at SystemIdle priority on the worker's dispatcher, which first
				// processes every pending operation of higher priority. The dispatcher is then
				// shut down so the thread's WPF resources are released before the thread ends.
				document.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
				document.Dispatcher.InvokeShutdown();
				// The callback runs on the caller's dispatcher and only when both the dispatcher
				// and the callback were given. When the joining caller owns the dispatcher, the
				// callback is queued and runs after Join returns.
				if ((dispatcher != null) && (dispatcherCallback != null) && isCallbackQueued)
					dispatcher.BeginInvoke(new Action(() => dispatcherCallback(filePath)));
				else if ((dispatcher != null) && (dispatcherCallback != null))
					dispatcher.Invoke(new Action(() => dispatcherCallback(filePath)));
			});
            // The apartment state must be set before Start; WPF objects cannot be created on an
            // MTA thread.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            if (join)
                thread.Join();
        }

        /// <summary>
        /// Writes one contents line per section, then recurses into its children in Order, each
        /// child's numbering list being the parent's list plus the child's own zero-based position.
        /// Top-level lines use heading 2 attributes and KeepWithNext; deeper lines use body text
        /// with a bottom margin of 7 and indentation taken from Spaces.
        /// </summary>
        private void AddToTableOfContents(StringBuilder xamlBuilder, HandbookSection section, List<int> sectionNumbering)
        {
            // Indentation is kept by xml:space preserve: depth 2 gets no spaces, depth 3 gets
            // eight and depth 4 sixteen, while depth 1 gets none through null. Null arguments
            // format as empty text, so unused placeholders vanish.
            xamlBuilder.AppendFormat("<Paragraph {3}{4} TextAlignment=\"Left\" xml:space=\"preserve\">{2}{0}{1}</Paragraph>",
                                     SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(),
                                     section.Title.ToXmlString(),
                                     sectionNumbering.Count > 1 ? Spaces.Substring(0, ((sectionNumbering.Count - 2) * 8)) : null,
                                     sectionNumbering.Count == 1 ? GetTitleParagraphAttributes(2) : null,
                                     sectionNumbering.Count == 1 ? " KeepWithNext=\"True\"" : " Margin=\"0 0 0 7\"");
            int counter = 0;
            foreach (var item in section.ChildSections.OrderBy(e => e.Order))
            {
                AddToTableOfContents(xamlBuilder, item, new List<int>(sectionNumbering) { counter++ });
            }
        }

        /// <summary>
        /// Writes a section's title at the heading level of its depth, then its stored content,
        /// then its children in Order, numbered the same way as the contents. doNotAddChildSections
        /// stops after the section's own content. Top-level titles start a new page, and
        /// KeepWithNext keeps each title on the same page as what follows.
        /// </summary>
        private void AddSection(StringBuilder xamlBuilder, HandbookSection section, List<int> sectionNumbering, bool doNotAddChildSections = false)
        {
            xamlBuilder.AppendFormat("<Paragraph KeepWithNext=\"true\" {2} TextAlignment=\"Left\"{3}>{0}{1}</Paragraph>",
                                     SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(),
                                     section.Title.ToXmlString(),
                                     GetTitleParagraphAttributes(sectionNumbering.Count),
                                     sectionNumbering.Count == 1 ? " BreakPageBefore=\"True\"" : "");
            if (section.Content != null)
            {
                // Content is stored as XAML markup. Stripping its default namespace declaration
                // lets it sit inside the FlowDocument and take the namespace from the root; any
                // other namespace text is left as it is.
                xamlBuilder.Append(section.Content.Replace(" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"", string.Empty));
            }
            int counter = 0;
            if (!doNotAddChildSections)
            {
                foreach (var item in section.ChildSections.OrderBy(e => e.Order))
                {
                    AddSection(xamlBuilder, item, new List<int>(sectionNumbering) { counter++ });
                }
            }
        }

        /// <summary>
        /// Builds a standalone FlowDocument for one section, numbered as it would be in the full
        /// handbook but without cover, contents or child sections. The document is created on the
        /// calling thread and belongs to that thread.
        /// </summary>
        public FlowDocument GetSectionAsDocument(HandbookSection section)
        {
            List<int> sectionNumbering = new List<int>();
            HandbookSection currentSection = section;
            // Walks up to the root, counting at each level the siblings that come before the
            // section in Order sequence. For the second child of the third top-level section this
            // gathers 1 and then 2, and the reversal gives {2, 1}. If the section is not found
            // among its siblings, TakeWhile counts all of them.
            while (currentSection.ParentSection != null)
            {
                sectionNumbering.Add(currentSection.ParentSection.ChildSections.OrderBy(e => e.Order).TakeWhile(e => e != currentSection).Count());
                currentSection = currentSection.ParentSection;
            }
            sectionNumbering.Add(GetTopLevelSections().TakeWhile(e => e != currentSection).Count());
            sectionNumbering.Reverse();
            var xaml = new StringBuilder();
            // Same page set-up as GetXaml, except that the column width starts from the paper
            // width in inches less both margins, converted to pixels before the gaps are
            // subtracted.
            xaml.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                             BodyFontFamilyName.ToXmlString(),
                             BodyFontStretch,
                             BodyFontWeight,
                             BodyFontStyle,
                             BodyFontSize,
                             BodyFontColor,
                             MeasurementUnitUtilities.ConvertToPixels(PaperWidth, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(PaperHeight, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(LeftMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(TopMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(RightMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(BottomMargin, 96, MeasurementUnit.In),
                             ColumnSpacing,
                             (MeasurementUnitUtilities.ConvertToPixels(PaperWidth - (LeftMargin + RightMargin), 96, MeasurementUnit.In) - (ColumnSpacing * (NumberOfColumns - 1))) / NumberOfColumns);
            AddSection(xaml, section, sectionNumbering, true);
            xaml.Append("</FlowDocument>");
            return (FlowDocument)System.Windows.Markup.XamlReader.Parse(xaml.ToString());
        }

        /// <summary>
        /// Renders a section straight from the employer's definition XML rather than from the
        /// stored HandbookSection, using the definition's title and content with no numbering.
        /// Returns null when no element anywhere in the tree has the given Id.
        /// </summary>
        public FlowDocument GetOriginalSectionAsDocument(long id)
        {
            // With XmlResolver null, external resources referenced by the definition are not
            // fetched while loading.
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            var xeSection = xmlDocument.SelectSingleNode(string.Format("//HandbookSection[@Id = {0}]", id)) as XmlElement;
            if (xeSection == null)
                return null;
            // Depth is the number of HandbookSection ancestors plus one, so a child of a top-level
            // section is styled as heading 2.
            int sectionLevel = xeSection.SelectNodes("ancestor::HandbookSection").Count + 1;
            var xaml = new StringBuilder();
            // The Tag carries the definition title followed by " - Original Content", attached to
            // the returned document.
            xaml.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\" Tag=\"{14}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                             BodyFontFamilyName.ToXmlString(),
                             BodyFontStretch,
                             BodyFontWeight,
                             BodyFontStyle,
                             BodyFontSize,
                             BodyFontColor,
                             MeasurementUnitUtilities.ConvertToPixels(PaperWidth, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(PaperHeight, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(LeftMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(TopMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(RightMargin, 96, MeasurementUnit.In),
                             MeasurementUnitUtilities.ConvertToPixels(BottomMargin, 96, MeasurementUnit.In),
                             ColumnSpacing,
                             (MeasurementUnitUtilities.ConvertToPixels(PaperWidth - (LeftMargin + RightMargin), 96, MeasurementUnit.In) - (ColumnSpacing * (NumberOfColumns - 1))) / NumberOfColumns,
                             (xeSection.GetAttribute("Title") + " - Original Content").ToXmlString());
            xaml.AppendFormat("<Paragraph {1} TextAlignment=\"Left\">{0}</Paragraph>", xeSection.GetAttribute("Title").ToXmlString(), GetTitleParagraphAttributes(sectionLevel));
            if (xeSection.SelectSingleNode("Content") != null)
            {
                // The Content text is treated as HTML: variables are substituted first, and the
                // result is converted to XAML and appended as is.
                xaml.Append(HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false));
            }
            xaml.Append("</FlowDocument>");
            return (FlowDocument)System.Windows.Markup.XamlReader.Parse(xaml.ToString());
        }

        /// <summary>
        /// Returns the attribute text for a heading at the given depth. Levels 1 to 5 map to their
        /// own settings, and any other value, including 0 and negatives, maps to heading 6. The
        /// FontSize part must keep the exact form FontSize="n" for the cover's Replace to find it.
        /// </summary>
        private string GetTitleParagraphAttributes(int level)
        {
            string fontFamilyName, fontStretch, fontWeight, fontStyle, foreground;
            long fontSize;
            if (level == 1)
            {
                fontFamilyName = Heading1FontFamilyName;
                fontStretch = Heading1FontStretch;
                fontWeight = Heading1FontWeight;
                fontStyle = Heading1FontStyle;
                fontSize = Heading1FontSize;
                foreground = Heading1FontColor;
            }
            else if (level == 2)
            {
                fontFamilyName = Heading2FontFamilyName;
                fontStretch = Heading2FontStretch;
                fontWeight = Heading2FontWeight;
                fontStyle = Heading2FontStyle;
                fontSize = Heading2FontSize;
                foreground = Heading2FontColor;
            }
            else if (level == 3)
            {
                fontFamilyName = Heading3FontFamilyName;
                fontStretch = Heading3FontStretch;
                fontWeight = Heading3FontWeight;
                fontStyle = Heading3FontStyle;
                fontSize = Heading3FontSize;
                foreground = Heading3FontColor;
            }
            else if (level == 4)
            {
                fontFamilyName = Heading4FontFamilyName;
                fontStretch = Heading4FontStretch;
                fontWeight = Heading4FontWeight;
                fontStyle = Heading4FontStyle;
                fontSize = Heading4FontSize;
                foreground = Heading4FontColor;
            }
            else if (level == 5)
            {
                fontFamilyName = Heading5FontFamilyName;
                fontStretch = Heading5FontStretch;
                fontWeight = Heading5FontWeight;
                fontStyle = Heading5FontStyle;
                fontSize = Heading5FontSize;
                foreground = Heading5FontColor;
            }
            else
            {
                fontFamilyName = Heading6FontFamilyName;
                fontStretch = Heading6FontStretch;
                fontWeight = Heading6FontWeight;
                fontStyle = Heading6FontStyle;
                fontSize = Heading6FontSize;
                foreground = Heading6FontColor;
            }
            return string.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"",
                                 fontFamilyName.ToXmlString(), fontStretch, fontWeight, fontStyle, fontSize, foreground);
        }

        /// <summary>
        /// Fills the handbook from the employer's definition XML, taking every section marked
        /// IsIncludedByDefault = 'true' plus the given Ids. The same relative XPath is applied at
        /// each level, so a section is visited only if its parent also matched; a requested child
        /// under an unmatched parent is never reached.
        /// </summary>
        internal void Populate(IEnumerable<int> additionalHandbookSectionIds)
        {
            // Example: Ids 5 and 9 give HandbookSection[@IsIncludedByDefault = 'true' or @Id = 5
            // or @Id = 9]. The test checks the attribute's value, not only that it is there.
            var xpath = "HandbookSection[@IsIncludedByDefault = 'true'" + additionalHandbookSectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            // Starts from the children of the root element, with no parent section.
            AddSections(null, xmlDocument.DocumentElement.SelectNodes(xpath), xpath);
        }

        /// <summary>
        /// Creates one HandbookSection per matching element in document order, with Order counting
        /// from 1 within each sibling set, and recurses with the same XPath. Each element needs
        /// parseable Id and DateLastUpdated attributes; otherwise int.Parse or DateTime.Parse
        /// throws partway, and the sections added before that point stay in the collection.
        /// </summary>
        private void AddSections(HandbookSection parentSection, XmlNodeList xnlSections, string xpath)
        {
            int counter = 1;
            foreach (XmlElement xeSection in xnlSections)
            {
                // Content is read only when the Content element has a text node. After variable
                // substitution, blank or whitespace-only text leaves the section with null content
                // rather than empty XAML.
                var content = xeSection.SelectSingleNode("Content[text()]") != null ? ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                var section = new HandbookSection
                              {
                                  Title = xeSection.GetAttribute("Title"),
                                  Description = xeSection.GetAttribute("Description"),
                                  Content = string.IsNullOrWhiteSpace(content) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(content, false),
                                  ParentSection = parentSection,
                                  Order = counter++,
                                  AdminId = int.Parse(xeSection.GetAttribute("Id")),
                                  AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated")),
                                  DisableDateLastUpdatedTrackingOnNextSave = true
                              };
                HandbookSections.Add(section);
                AddSections(section, xeSection.SelectNodes(xpath), xpath);
            }
        }

        /// <summary>
        /// Brings the handbook in line with the employer's current definition in three steps: it
        /// refreshes sections already linked by AdminId, inserts newly defaulted sections, and
        /// demotes or deletes sections whose Ids have left the definition. It ends by calling
        /// FinishHandbookSectionsDefinitionUpdate on the employer whatever the earlier steps did.
        /// </summary>
        public void Update()
        {
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            XmlElement xeSection;
            DateTime dateLastUpdated;
            foreach (var section in HandbookSections.Where(e => e.AdminId != null))
            {
                // A linked section whose Id is no longer in the definition is passed over here and
                // handled by the last step.
                xeSection = xmlDocument.SelectSingleNode(string.Format("//HandbookSection[@Id = {0}]", section.AdminId.Value)) as XmlElement;
                if (xeSection != null)
                {
                    dateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    // A section already at or past the definition's date is current and left
                    // alone, so a second run of Update with the same definition changes nothing in
                    // this step. A null AdminDateLastUpdated always counts as out of date.
                    if (section.AdminDateLastUpdated != null && section.AdminDateLastUpdated.Value >= dateLastUpdated)
                    {
                        continue;
                    }
                    // User-amended sections are never overwritten; they are only marked as having
                    // an update available and flagged. Unamended sections take the new title,
                    // description and content, record the new date and lose any flag.
                    if (section.IsAmended)
                    {
                        section.IsUpdateable = true;
                        section.IsFlagged = true;
                    }
                    else
                    {
                        section.Title = xeSection.GetAttribute("Title");
                        section.Description = xeSection.GetAttribute("Description");
                        section.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null;
                        section.AdminDateLastUpdated = dateLastUpdated;
                        section.IsFlagged = false;
                        Console.WriteLine("Updated " + section.Title);
                    }
                }
            }
            // Update looks for added and removed sections only when the employer holds the Ids of
            // the previous handbook definition; with null or empty Ids, only the refresh above
            // runs.
            if (Context.Employer.PreviousHandbookAdminIds != null && Context.Employer.PreviousHandbookAdminIds.Any())
            {
                List<XmlElement> newSections = new List<XmlElement>();
                // Collects, at every depth, default-included sections whose Id is not among the
                // previous Ids. For instance, previous Ids 3 and 7 give
                // HandbookSection[@IsIncludedByDefault = 'true' and @Id != 3 and @Id != 7].
                AddMatchingNodesToCollection(newSections, xmlDocument.DocumentElement, "HandbookSection", "HandbookSection[@IsIncludedByDefault = 'true' and @Id != " + string.Join(" and @Id != ", Context.Employer.PreviousHandbookAdminIds) + "]");
                if (newSections.Count > 0)
                {
                    foreach (var xeNewSection in newSections)
                    {
                        // A new section is inserted only below a parent HandbookSection that
                        // already exists in the handbook by AdminId. Sections whose parent element
                        // is not a HandbookSection, or whose parent is missing from the handbook,
                        // are passed over.
                        if (xeNewSection.ParentNode != null && xeNewSection.ParentNode.Name == "HandbookSection")
                        {
                            var parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == int.Parse(((XmlElement)xeNewSection.ParentNode).GetAttribute("Id")));
                            if (parentSection != null)
                            {
                                var content = xeNewSection.SelectSingleNode("Content[text()]") != null ? ProcessVariables(xeNewSection.SelectSingleNode("Content").InnerText) : null;
                                // The new section takes its 1-based position among its definition
                                // siblings, capped at one past the current child count, and
                                // siblings at or after that Order move up by one. Second in the
                                // definition under a parent with Orders 1 to 4, it takes 2 and the
                                // others become 3 to 5; tenth, it takes 5 and nothing moves. The
                                // ToList fixes the set to shift before any Order changes.
                                int order = Math.Min(xeNewSection.ParentNode.SelectNodes("HandbookSection").OfType<XmlElement>().ToList().IndexOf(xeNewSection) + 1, parentSection.ChildSections.Count + 1);
                                foreach (var item in parentSection.ChildSections.Where(e => e.Order >= order).ToList())
                                {
                                    item.Order++;        
                                }
                                var section = new HandbookSection
                                              {
                                                  Title = xeNewSection.GetAttribute("Title"),
                                                  Description = xeNewSection.GetAttribute("Description"),
                                                  Content = string.IsNullOrWhiteSpace(content) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(content, false),
                                                  ParentSection = parentSection,
                                                  Order = order,
                                                  AdminId = int.Parse(xeNewSection.GetAttribute("Id")),
                                                  AdminDateLastUpdated = DateTime.Parse(xeNewSection.GetAttribute("DateLastUpdated"))
                                              };
                                HandbookSections.Add(section);
                                Console.WriteLine("Added " + section.Title);
                            }
                        }
                    }
                }
                // Previous Ids missing from the whole new definition mark withdrawn sections. An
                // amended one is kept as a user section by clearing its AdminId, date and flags,
                // so later Updates leave it alone; an unamended one is deleted through Context.
                foreach (var id in Context.Employer.PreviousHandbookAdminIds.Where(e => xmlDocument.SelectSingleNode(string.Format("//HandbookSection[@Id = {0}]", e)) == null))
                {
                    var section = HandbookSections.FirstOrDefault(e => e.AdminId == id);
                    if (section != null)
                    {
                        if (section.IsAmended)
                        {
                            section.AdminDateLastUpdated = null;
                            section.AdminId = null;
                            section.IsFlagged = false;
                            section.IsUpdateable = false;
                            Console.WriteLine("Demoted " + section.Title);
                        }
                        else
                        {
                            section.Delete(Context);
                            Console.WriteLine("Deleted " + section.Title);
                        }
                    }
                }
            }
            Context.Employer.FinishHandbookSectionsDefinitionUpdate();
        }

        /// <summary>
        /// Depth-first search: at each node it adds the children matching matchXPath, then recurses
        /// into every child matching searchXPath whether or not that child matched. Matches under
        /// unmatched parents are therefore found too, and within each branch a parent's matches
        /// come before its descendants'.
        /// </summary>
        private void AddMatchingNodesToCollection(ICollection<XmlElement> xnl, XmlNode currentNode, string searchXPath, string matchXPath)
        {
            if (currentNode == null)
                return;
            foreach (XmlElement item in currentNode.SelectNodes(matchXPath))
            {
                xnl.Add(item);
            }
            foreach (XmlElement item in currentNode.SelectNodes(searchXPath))
            {
                AddMatchingNodesToCollection(xnl, item, searchXPath, matchXPath);
            }
        }

        /// <summary>
        /// Appends a user-created section after its siblings: Order is one past the highest sibling
        /// Order, or 1 when there are none, so existing gaps are kept. With AdminId null, the steps
        /// of Update, which all find sections by AdminId, never touch it. A null parentSection
        /// makes it top-level.
        /// </summary>
        public void AddSection(HandbookSection parentSection, string title)
        {
            var siblings = HandbookSections.Where(e => e.ParentSection == parentSection);
            long order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            var section = new HandbookSection
                          {
                              Title = title,
                              Description = null,
                              Content = null,
                              ParentSection = parentSection,
                              Order = order,
                              AdminId = null,
                              IsAmended = true
                          };
            HandbookSections.Add(section);
        }

        public void AddPredefinedSections(IEnumerable<long> additionalHandbookSectionIds, bool markAsUpdated)
        {
            var xpath = "//HandbookSection[@Id = -1 " + additionalHandbookSectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            // Matches come in document order, so a chosen parent is added before a chosen child,
            // which then finds it by AdminId.
            foreach (XmlElement xeSection in xmlDocument.DocumentElement.SelectNodes(xpath))
            {
                AddPredefinedSection(xeSection, markAsUpdated);
            }
        }

        /// <summary>
        /// Inserts one definition section at the end of its siblings, first adding its ancestors
        /// recursively, up to the top, if they are not yet in the handbook by AdminId. Each parent
        /// element must carry a parseable Id. The section is placed after the highest sibling
        /// Order, not at its position in the definition.
        /// </summary>
        private void AddPredefinedSection(XmlElement xeSection, bool markAsUpdated)
        {
            HandbookSection parentSection = null;
            if (xeSection.ParentNode != null && xeSection.ParentNode.Name == "HandbookSection")
            {
                var xeParentSection = (XmlElement)xeSection.ParentNode;
                int parentAdminId = int.Parse(xeParentSection.GetAttribute("Id"));
                parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == parentAdminId);
                if (parentSection == null)
                {
                    AddPredefinedSection(xeParentSection, markAsUpdated);
                    parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == parentAdminId);
                }
            }
            var siblings = HandbookSections.Where(e => e.ParentSection == parentSection);
            long order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            var section = new HandbookSection
                          {
                              Title = xeSection.GetAttribute("Title"),
                              Description = xeSection.GetAttribute("Description"),
                              Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null,
                              ParentSection = parentSection,
                              Order = order,
                              AdminId = xeSection.HasAttribute("Id") ? (int?)int.Parse(xeSection.GetAttribute("Id")) : null,
                              DisableDateLastUpdatedTrackingOnNextSave = !markAsUpdated 
                          };
            HandbookSections.Add(section);
        }

        /// <summary>
        /// Replaces each self-closing &lt;variable .../&gt; tag in HTML content with the value of
        /// the property named by its property attribute, looked up on this handbook and then on the
        /// employer. An unknown name or a null value becomes empty text. Content that is empty once
        /// TrimHtml has run returns empty text.
        /// </summary>
        private string ProcessVariables(string content)
        {
            if (string.IsNullOrEmpty(StringUtilities.TrimHtml(content)))
                return string.Empty;
            var xmlDocument = new XmlDocument();
            // The pattern matches only tags closed with />, and each match must also be
            // well-formed XML on its own, or LoadXml throws.
            var regEx = new Regex(@"\<variable[^\>]+\/\>");
            var matches = regEx.Matches(content);
            if (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    xmlDocument.LoadXml(match.Value);
                    var xeVariable = xmlDocument.DocumentElement;
                    var value = GetPropertyValue(xeVariable.GetAttribute("property"));
                    // Dates are written as the day without a leading zero, the full month name in
                    // the current culture, a comma and a four-digit year; other values use
                    // ToString. Replace swaps every copy of the same tag at once, so a repeated
                    // identical tag is resolved at its first match.
                    content = content.Replace(match.Value, value == null ? "" : (value is DateTime ? ((DateTime)value).ToString("d MMMM, yyyy") : value.ToString()));
                }
            }
            return content;
        }

        /// <summary>
        /// Looks up a public property by exact, case-sensitive name on Handbook first, so a name
        /// present on both types reads the handbook's value; only when Handbook lacks it does it
        /// try Employer. Returns null when neither type has the property.
        /// </summary>
        private object GetPropertyValue(string propertyName)
        {
            var propertyInfo = typeof(Handbook).GetProperty(propertyName);
            object value = null;
            if (propertyInfo != null)
            {
                value = propertyInfo.GetValue(this, null);
            }
            else
            {
                propertyInfo = typeof(Employer).GetProperty(propertyName);
                if (propertyInfo != null)
                {
                    value = propertyInfo.GetValue(Context.Employer, null);
                }
            }
            return value;
        }

        /// <summary>
        /// Query over employees whose handbook date is before DateLastUpdated and who have not
        /// ignored the handbook since then, meaning they have no ignore date or one before
        /// DateLastUpdated. The query is deferred, so DateLastUpdated is read when it runs, not
        /// when it is built.
        /// </summary>
        public IQueryable<Employee> GetIgnorableEmployees()
        {
            return Context.Employees.Where(e => e.DateOfHandbook.HasValue && e.DateOfHandbook.Value < DateLastUpdated && (!e.DateLastIgnoredHandbook.HasValue || e.DateLastIgnoredHandbook.Value < DateLastUpdated));
        }

        /// <summary>
        /// Same set as GetIgnorableEmployees, narrowed to employees whose IsHandbookOutOfDate is
        /// false.
        /// </summary>
        public IQueryable<Employee> GetUpdateableEmployees()
        {
            return Context.Employees.Where(e => e.DateOfHandbook.HasValue && e.DateOfHandbook.Value < DateLastUpdated && (!e.DateLastIgnoredHandbook.HasValue || e.DateLastIgnoredHandbook.Value < DateLastUpdated) && !e.IsHandbookOutOfDate);
        }
    }
}
