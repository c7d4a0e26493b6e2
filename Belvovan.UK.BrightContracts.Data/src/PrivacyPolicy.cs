/*
 * Stores one privacy policy as an Entity Framework entity: page size, margins, columns, body and
 * six heading font sets, cover-page options and GDPR contact text, plus a tree of
 * PrivacyPolicySection children. Section content comes from the employer's XML sections
 * definition. Populate, Update, Refresh and AddPredefinedSections copy titles and HTML content
 * from it, resolve variable tags through ProcessVariables, and store the result as XAML. GetXaml
 * and the section renderers turn the settings and sections into FlowDocument markup, and
 * CreateXpsDocument parses that markup on its own STA thread and writes an XPS file. Almost every
 * method reads Context.Employer, so Context must be set first. GetXaml and CreateXpsDocument share
 * the temporary logo path in _imageFilePath.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    using Belvovan.Utilities;
    using Belvovan.Windows;
    using Belvovan.Windows.Documents;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// An entity that both holds its mapped columns and renders itself; the interfaces it lists tie
    /// it to the context-aware, page-setup and pagination code elsewhere in the program.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName="BrightContractsModel", Name="PrivacyPolicy")]
    public class PrivacyPolicy : EntityObject, IEntity, IEntityWithContext, IHasCollectionTracking, IPageSetupObject, IPageSetupColumnsObject, IPaginatableHandbook
    {
        /// <summary>
        /// A run of spaces that AddToTableOfContents slices with Substring to indent nested
        /// entries; xml:space="preserve" on those paragraphs keeps the spaces in the output.
        /// </summary>
        private const string Spaces = "                                                                                                                                                     ";

        /// <summary>
        /// Set by GetXaml whenever a cover logo is written to a temporary file, and read by
        /// CreateXpsDocument to delete that file once the XPS is written. Because it is an instance
        /// field, a later render replaces the path left by an earlier one.
        /// </summary>
        private string _imageFilePath;

        #region Primitive Properties

        /// <summary>
        /// Entity key. Like every scalar property below, it is backed by a private field and
        /// reports changes to Entity Framework's change tracker.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public int Id
        {
            get
            {
                return _Id;
            }
            // The setter acts only when the value really differs, so assigning the same value
            // raises no notifications and does not mark the entity as modified.
            set
            {
                if (_Id != value)
                {
                    // ReportPropertyChanging must come before the field is written and
                    // ReportPropertyChanged after it, so the tracker can capture the original
                    // value and then record the change.
                    ReportPropertyChanging("Id");
                    // For value types SetValidValue hands back the value unchanged; the call keeps
                    // every setter in one shape.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private bool _IsSetup;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private System.DateTime _DateLastUpdated;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// <summary>
        /// The cover page is on by default for a new policy, so GetXaml emits the logo or name, the
        /// title and, optionally, the address unless this is cleared.
        /// </summary>
        private bool _IsCoverPageIncluded = true;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Default true, yet GetXaml also needs the employer to have logo bytes and both logo
        /// dimensions before it draws an image. Otherwise it falls back to a text title.
        /// </summary>
        private bool _IsEmployerLogoUsed = true;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Multiplies the fitted logo size in GetXaml. At 1.0 the logo fills the limiting side of
        /// its box. At 0.5 and an available width of 700 on a width-limited logo, it becomes 350
        /// wide.
        /// </summary>
        private double _EmployerLogoScale = 1.0;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
                    // Passing false tells Entity Framework the column is non-nullable, so
                    // assigning null to this string throws instead of being stored. The same holds
                    // for every string set with false below.
                    _DisplayName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("DisplayName");
                }
            }
        }
        /// <summary>
        /// Cover-page title in GetXaml, escaped with ToXmlString before it goes into the markup.
        /// </summary>
        private string _DisplayName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Default true: GetXaml adds the employer's name-and-address paragraph under the cover
        /// title.
        /// </summary>
        private bool _IsAddressOnCoverPage = true;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private bool _IsHeaderOnCoverPage;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private bool _IsFooterOnCoverPage;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Foreign key value for the numbering-style relationship. The renderers use the
        /// SectionNumberingStyle navigation property, not this number.
        /// </summary>
        private long _SectionNumberingStyleId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// <summary>
        /// The body font values fill the FlowDocument root attributes in each renderer. Only the
        /// family name is escaped with ToXmlString, so stretch, weight and style must already be
        /// valid XAML attribute text.
        /// </summary>
        private string _BodyFontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _BodyFontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _BodyFontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _BodyFontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Written straight into the FontSize attribute, and GetXaml uses it to cap the address
        /// size at 1.5 times its value.
        /// </summary>
        private long _BodyFontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Default black. The body colour goes into the Color of a frozen SolidColorBrush, so it
        /// must be text the XAML parser accepts as a Color.
        /// </summary>
        private string _BodyFontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading1FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading1FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading1FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading1FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// <summary>
        /// Used as heading-1 size and also matched as literal text in GetXaml, which rewrites
        /// FontSize="size" to 1.25 times the size for the employer-name line on the cover.
        /// </summary>
        private long _Heading1FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Heading colours default to black as well. Unlike the body colour, they are written into
        /// a Foreground attribute by GetTitleParagraphAttributes.
        /// </summary>
        private string _Heading1FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading2FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading2FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading2FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading2FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _Heading2FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading2FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading3FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading3FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading3FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading3FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _Heading3FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading3FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading4FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading4FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading4FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading4FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _Heading4FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading4FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading5FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading5FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading5FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading5FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _Heading5FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading5FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// <summary>
        /// The heading-6 set is also the fallback in GetTitleParagraphAttributes for any level
        /// other than 1 to 5, so every section nested deeper than five levels uses these values.
        /// </summary>
        private string _Heading6FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading6FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading6FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading6FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _Heading6FontSize;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private string _Heading6FontColor = "#000000";

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
                    // Passing true marks the column nullable, so null is accepted here, unlike the
                    // non-nullable strings above.
                    _Header = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }
        private string _Header;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _HeaderHorizontalAlignmentId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _HeaderVisibilityId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        private string _Footer;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _FooterHorizontalAlignmentId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _FooterVisibilityId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _StartPageNumber;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private long _SignatureSheetType;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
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
        private string _SignatureSheetInstructions;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// <summary>
        /// Paper size and the four margins are stored in the unit ConvertToPixels expects. Each
        /// renderer converts them before writing PageWidth, PageHeight and PagePadding.
        /// </summary>
        private double _PaperWidth;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private double _PaperHeight;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private bool _IsLandscape;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private double _LeftMargin;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private double _TopMargin;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private double _RightMargin;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        private double _BottomMargin;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Divides the free width to get ColumnWidth in the renderers. Example: width 800, margins
        /// 50 and 50, gap 20, 2 columns gives (800 - 50 - 50 - 20 * 1) / 2 = 340.
        /// </summary>
        private int _NumberOfColumns;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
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
        /// Written as ColumnGap and subtracted once per gap, that is NumberOfColumns - 1 times,
        /// when column width is worked out.
        /// </summary>
        private double _ColumnSpacing;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string GdprManager
        {
            get
            {
                return _GdprManager;
            }
            set
            {
                if (_GdprManager != value)
                {
                    ReportPropertyChanging("GdprManager");
                    _GdprManager = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprManager");
                }
            }
        }
        /// <summary>
        /// Being a public property of this class, it can be placed into section text by a variable
        /// tag whose property attribute names it, through ProcessVariables and GetPropertyValue.
        /// </summary>
        private string _GdprManager;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string GdprContact
        {
            get
            {
                return _GdprContact;
            }
            set
            {
                if (_GdprContact != value)
                {
                    ReportPropertyChanging("GdprContact");
                    _GdprContact = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprContact");
                }
            }
        }
        private string _GdprContact;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Resolved through the relationship manager on each access. AddSection,
        /// AddToTableOfContents and GetSectionAsDocument call Parse on it, so it must be loaded or
        /// assigned before any rendering.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContractsModel", "SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle")]
        public SectionNumberingStyle SectionNumberingStyle
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle").Value = value;
            }
        }

        /// <summary>
        /// Exposes the underlying EntityReference for loading and serialization. The setter ignores
        /// null, so an existing reference cannot be cleared through it.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<SectionNumberingStyle> SectionNumberingStyleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SectionNumberingStyle>("BrightContractsModel.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle", value);
                }
            }
        }
    
        /// <summary>
        /// The one collection of all sections at every depth, not just top-level ones. Nesting is
        /// kept on each section through ParentSection and ChildSections.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContractsModel", "PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection")]
        public EntityCollection<PrivacyPolicySection> PrivacyPolicySections
        {
            // Like the reference above, the setter only initializes the relationship from a
            // non-null collection and ignores null.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection", value);
                }
            }
        }

        /// <summary>
        /// Raised by PrivacyPolicySections_AssociationChanged only for sections newly added to the
        /// context, and only after InitializeCollectionTracking has hooked the handler.
        /// </summary>
        public event EventHandler<ItemEventArgs<PrivacyPolicySection>> PrivacyPolicySectionAdded;
        /// <summary>
        /// Raised only when a section leaves the collection while it is neither deleted nor
        /// detached. A section removed by deleting it does not trigger this.
        /// </summary>
        public event EventHandler<ItemEventArgs<PrivacyPolicySection>> PrivacyPolicySectionRemoved;

        #endregion

        #region Properties

        /// <summary>
        /// Not a mapped column, so it is not persisted or loaded by Entity Framework. Code that
        /// builds the entity without the context constructor has to assign it before calling
        /// anything that reads Context.Employer or Context.IsDisposed.
        /// </summary>
        public Entities Context { get; set; }

        public string EmployerName
        {
            get
            {
                // Reads straight through Context.Employer, so it needs Context set and an employer
                // loaded.
                return this.Context.Employer.Name;
            }
        }

        public string EmployerTradeName
        {
            get
            {
                return this.Context.Employer.TradeName;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Context null and collection tracking unhooked. A caller using this constructor
        /// must set Context and call InitializeCollectionTracking itself if it wants the section
        /// events.
        /// </summary>
        public PrivacyPolicy()
        {
        }

        public PrivacyPolicy(Entities context)
        {
            // Context is assigned before the handler is hooked because the handler reads
            // Context.IsDisposed the first time the collection changes.
            this.Context = context;
            this.InitializeCollectionTracking();
            // Adding the entity to the context's PrivacyPolicies set puts it in the Added state,
            // so it is inserted on the next save.
            context.PrivacyPolicies.AddObject(this);
        }

        #endregion

        #region Common

        /// <summary>
        /// Each call adds the handler again, so calling it twice raises each section event twice.
        /// </summary>
        public void InitializeCollectionTracking()
        {
            this.PrivacyPolicySections.AssociationChanged += this.PrivacyPolicySections_AssociationChanged;
        }

        private void PrivacyPolicySections_AssociationChanged(object sender, CollectionChangeEventArgs args)
        {
            // After the context is disposed, association changes are dropped without raising any
            // event.
            if (this.Context.IsDisposed)
                return;
            if (args.Action == CollectionChangeAction.Add)
            {
                var item = args.Element as PrivacyPolicySection;
                // Only sections in the Added state are reported. A section attached in any other
                // state, for example one already tracked as unchanged, enters the collection
                // silently.
                if (item == null || item.EntityState != EntityState.Added)
                    return;
                if (this.PrivacyPolicySectionAdded != null)
                    this.PrivacyPolicySectionAdded(this, new ItemEventArgs<PrivacyPolicySection>(item));
            }
            else if (args.Action == CollectionChangeAction.Remove)
            {
                var item = args.Element as PrivacyPolicySection;
                // Skips sections already marked deleted or detached, so the event reports a
                // section moved out of this policy, not one being destroyed.
                if (item == null || item.EntityState == EntityState.Deleted || item.EntityState == EntityState.Detached)
                    return;
                if (this.PrivacyPolicySectionRemoved != null)
                    this.PrivacyPolicySectionRemoved(this, new ItemEventArgs<PrivacyPolicySection>(item));
            }
        }

        public IEnumerable<PrivacyPolicySection> GetTopLevelSections()
        {
            // Top level means no ParentSectionId. The query is deferred and ordered by Order
            // ascending, and GetXaml and GetSectionAsDocument number sections by their position in
            // this sequence.
            return this.PrivacyPolicySections.Where(e => !e.ParentSectionId.HasValue).OrderBy(e => e.Order);
        }

        #region Data representations

        /// <summary>
        /// Builds the whole FlowDocument markup as one string: the root with page and font
        /// settings, an optional cover page, then every top-level section with its descendants.
        /// When isArchive is true, a fixed token is written where the logo file path would go.
        /// </summary>
        private string GetXaml(bool isArchive = false)
        {
            // Page size and padding are converted once and reused for the column width, the cover
            // logo box and the FlowDocument attributes.
            double pageWidth = this.PaperWidth.ConvertToPixels();
            double pageHeight = this.PaperHeight.ConvertToPixels();
            Thickness pagePadding = new Thickness(this.LeftMargin.ConvertToPixels(), this.TopMargin.ConvertToPixels(), this.RightMargin.ConvertToPixels(), this.BottomMargin.ConvertToPixels());

            StringBuilder xamlBuilder = new StringBuilder();
            // In the format arguments, {5} is the body colour placed in the Foreground brush, {6}
            // to {11} the converted page size and padding, {12} the gap and {13} the computed
            // column width.
            xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                this.BodyFontFamilyName.ToXmlString(), this.BodyFontStretch, this.BodyFontWeight, this.BodyFontStyle, this.BodyFontSize, this.BodyFontColor,
                pageWidth, pageHeight,
                pagePadding.Left, pagePadding.Top, pagePadding.Right, pagePadding.Bottom,
                this.ColumnSpacing, (pageWidth - pagePadding.Left - pagePadding.Right - this.ColumnSpacing * (this.NumberOfColumns - 1)) / this.NumberOfColumns);

            if (this.IsCoverPageIncluded)
            {
                Employer employer = this.Context.Employer;
                // The logo is drawn only when it is enabled, the employer has logo bytes and both
                // stored dimensions are present. In any other case the employer's name is used as
                // the cover title.
                bool isLogoUsed = this.IsEmployerLogoUsed && employer.Logo != null && employer.LogoWidth.HasValue && employer.LogoHeight.HasValue;
                if (isLogoUsed)
                {
                    // The logo box is the full content width and half the content height. Example:
                    // page 800 by 1100 with 50 padding all round gives 700 by 500.
                    double availableWidth = pageWidth - pagePadding.Left - pagePadding.Right;
                    double availableHeight = (pageHeight - pagePadding.Top - pagePadding.Bottom) * 0.5;
                    double logoWidth, logoHeight;
                    // Compares the aspect ratios to find which side limits the logo. With a box of
                    // 700 by 500 (ratio 1.4), a 400 by 100 logo (ratio 4) is width-limited: at
                    // scale 1.0 it gets width 700 and height 100 * 700 / 400 = 175.
                    if ((double)employer.LogoWidth.Value / (double)employer.LogoHeight.Value >= availableWidth / availableHeight)
                    {
                        logoWidth = availableWidth * this.EmployerLogoScale;
                        logoHeight = employer.LogoHeight.Value * logoWidth / employer.LogoWidth.Value;
                    }
                    else
                    {
                        // Height-limited case. With the same 700 by 500 box, a 100 by 200 logo
                        // (ratio 0.5) gets height 500 and width 100 * 500 / 200 = 250.
                        logoHeight = availableHeight * this.EmployerLogoScale;
                        logoWidth = employer.LogoWidth.Value * logoHeight / employer.LogoHeight.Value;
                    }

                    // The file extension is the MIME subtype in lower case, for example image/png
                    // gives png. The same text picks the encoder below.
                    string extension = employer.LogoMimeType.SubstringAfter("/", StringComparison.Ordinal).ToLower();
                    // A new GUID makes each cover render write its own temporary file.
                    _imageFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + "." + extension);
                    using (FileStream fileStream = new FileStream(_imageFilePath, FileMode.Create))
                    {
                        BitmapEncoder encoder;
                        // jpg, jpeg and pjpeg are encoded as JPEG at quality 95, png as PNG, and
                        // any other subtype as GIF.
                        if (extension == "jpg" || extension == "jpeg" || extension == "pjpeg")
                            encoder = new JpegBitmapEncoder { QualityLevel = 95 };
                        else if (extension == "png")
                            encoder = new PngBitmapEncoder();
                        else
                            encoder = new GifBitmapEncoder();
                        using (MemoryStream logoStream = new MemoryStream(employer.Logo))
                        {
                            BitmapImage logoImage = new BitmapImage();
                            logoImage.BeginInit();
                            logoImage.StreamSource = logoStream;
                            logoImage.EndInit();
                            // Only images wider than the target are redrawn smaller. A narrower
                            // one is saved as is, and the Image element's Width and Height scale
                            // it when shown.
                            if (logoImage.PixelWidth > logoWidth)
                                encoder.Frames.Add(CreateResizedImage(logoImage, (int)logoWidth, (int)logoHeight));
                            else
                                encoder.Frames.Add(BitmapFrame.Create(logoImage));
                            // The BitmapImage loads while EndInit runs, so the memory stream only
                            // has to stay open until the encoder saves the frame inside this
                            // block.
                            encoder.Save(fileStream);
                        }
                        fileStream.Close();
                    }
                    // Registers the file with the context, on top of CreateXpsDocument's own
                    // delete after writing.
                    this.Context.OnCreatedTemporaryFile(_imageFilePath);

                    // CacheOption OnLoad makes the bitmap read the whole file when it loads, so
                    // the image does not depend on the file staying open while the document is
                    // laid out.
                    xamlBuilder.AppendFormat("<Paragraph TextAlignment=\"Center\"><Image Width=\"{0}\" Height=\"{1}\" RenderOptions.BitmapScalingMode=\"HighQuality\" po:Freeze=\"True\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"", logoWidth, logoHeight);
                    xamlBuilder.Append(isArchive ? "$EMPLOYER_LOGO_FILE_PATH$" : _imageFilePath.ToXmlString());
                    xamlBuilder.Append("\" /></Image.Source></Image></Paragraph>");
                }
                else
                {
                    // When there is no logo, the cover shows the trade name if it is non-empty and
                    // the legal name otherwise, styled as heading 1.
                    xamlBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>",
                        (!string.IsNullOrEmpty(this.Context.Employer.TradeName) ? this.Context.Employer.TradeName : this.Context.Employer.Name).ToXmlString(),
                        this.GetTitleParagraphAttributes(1).Replace("FontSize=\"" + this.Heading1FontSize + "\"", "FontSize=\"" + (this.Heading1FontSize * 1.25) + "\""));
                }

                // The policy's display name follows as a heading-1 cover title, whether or not a
                // logo was drawn.
                xamlBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>", this.DisplayName.ToXmlString(), this.GetTitleParagraphAttributes(1));
                if (this.IsAddressOnCoverPage)
                {
                    // Lines of the employer's name and address are joined with LineBreak elements.
                    // The flag passed is true when a logo was drawn or a trade name exists. The
                    // size is the smaller of heading 1 and 1.5 times body: heading 24 and body 12
                    // give 18.
                    xamlBuilder.AppendFormat("<Paragraph FontSize=\"{1}\" TextAlignment=\"Center\">{0}</Paragraph>",
                        this.Context.Employer.GetNameAndAddress("<LineBreak />", isLogoUsed || !string.IsNullOrEmpty(this.Context.Employer.TradeName)),
                        Math.Min((double)this.Heading1FontSize, this.BodyFontSize * 1.5));
                }
            }

            // The numbering lists are zero-based positions, not the stored Order values. The first
            // top-level section gets [0], the next [1], and SectionNumberingStyle.Parse turns each
            // list into its printed number.
            int counter = 0;
            foreach (PrivacyPolicySection section in this.GetTopLevelSections())
                this.AddSection(xamlBuilder, section, new List<int> { counter++ });
            xamlBuilder.Append("</FlowDocument>");
            return xamlBuilder.ToString();
        }

        /// <summary>
        /// Redraws a bitmap at width by height pixels, 96 DPI, using high-quality scaling. A margin
        /// shrinks the drawn area on every side. Example: 300 by 100 with margin 10 draws the image
        /// into a 280 by 80 rectangle at (10, 10), leaving a transparent border.
        /// </summary>
        private static BitmapFrame CreateResizedImage(BitmapSource source, int width, int height, int margin = 0)
        {
            Rect bounds = new Rect(margin, margin, width - margin * 2, height - margin * 2);
            DrawingGroup drawingGroup = new DrawingGroup();
            RenderOptions.SetBitmapScalingMode(drawingGroup, BitmapScalingMode.HighQuality);
            drawingGroup.Children.Add(new ImageDrawing(source, bounds));
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawDrawing(drawingGroup);
            }
            // The target bitmap has the full requested size. Only the drawing inside it is inset
            // by the margin.
            RenderTargetBitmap resizedImage = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            resizedImage.Render(drawingVisual);
            return BitmapFrame.Create(resizedImage);
        }

        /// <summary>
        /// Convenience overload with no dispatcher, so no completion callback is made.
        /// </summary>
        public string CreateTemporaryXpsDocument(bool join = false)
        {
            return this.CreateTemporaryXpsDocument(null, null, join);
        }

        public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false)
        {
            // GetTempFileName creates an empty file. CreateXpsDocument deletes an existing file
            // before writing, so that empty file is removed and replaced. When join is false, the
            // path is returned before the document has been written.
            string filePath = Path.GetTempFileName();
            this.CreateXpsDocument(filePath, dispatcher, dispatcherCallback, join);
            return filePath;
        }

        public void CreateXpsDocument(string filePath, bool join = false)
        {
            this.CreateXpsDocument(filePath, null, null, join);
        }

        /// <summary>
        /// Renders on a new STA thread, because WPF document objects need one, and writes the XPS
        /// to filePath. With join true the caller blocks until writing ends. Otherwise it returns
        /// at once, and the file is complete only when the callback runs.
        /// </summary>
        public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false)
        {
            // CheckAccess has to be asked here on the calling thread, because on the worker it
            // would always be false. It is true when the caller owns the dispatcher, and a
            // synchronous Invoke from the worker would then wait on a thread blocked in Join.
            bool isCallbackQueued = join && dispatcher != null && dispatcher.CheckAccess();
            var thread = new Thread(() =>
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch
                    {
                        // If an existing file cannot be deleted, the thread ends quietly: no
                        // document is written and no callback is made.
                        return;
                    }
                }

                // GetXaml runs on the worker thread, so the parsed FlowDocument and its logo image
                // belong to this thread and its dispatcher.
                FlowDocument document = (FlowDocument)XamlReader.Parse(this.GetXaml());
                using (XpsDocument xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite))
                {
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                    // PrivacyPolicyDocumentPaginator wraps the FlowDocument's own paginator
                    // together with this policy before the writer pages the document out.
                    writer.Write(new PrivacyPolicyDocumentPaginator(((IDocumentPaginatorSource)document).DocumentPaginator, this));
                    xpsDocument.Close();
                }
                // The temporary logo is only needed while the document is written. A failure to
                // delete it is ignored.
                if (_imageFilePath != null)
                {
                    try
                    {
                        File.Delete(_imageFilePath);
                    }
                    catch
                    { }
                }

                // Waiting for an empty SystemIdle operation lets work already queued on this
                // thread's dispatcher run first. InvokeShutdown then stops that dispatcher so it
                // does not outlive the rendering.
                document.Dispatcher.Invoke(DispatcherPriority.SystemIdle, (DispatcherOperationCallback)(obj => null), null);
                document.Dispatcher.InvokeShutdown();
                // The callback is invoked on the caller's dispatcher, so it runs on that thread
                // and may touch its UI. Nothing is reported when either argument is null. When the
                // joining caller owns the dispatcher, the callback is queued and runs after Join returns.
                if (dispatcher != null && dispatcherCallback != null && isCallbackQueued)
                    dispatcher.BeginInvoke(new Action(() => dispatcherCallback(filePath)));
                else if (dispatcher != null && dispatcherCallback != null)
                    dispatcher.Invoke(new Action(() => dispatcherCallback(filePath)));
            });
            // Must be set before Start. The apartment state cannot be changed once the thread is
            // running.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (join)
                thread.Join();
        }

        /// <summary>
        /// Writes one table-of-contents line per section, recursing into children sorted by Order.
        /// Top-level entries take heading-2 styling and KeepWithNext, deeper ones body text with a
        /// bottom margin of 7. Indentation is (depth - 2) * 8 spaces, so depths 1 and 2 get none
        /// and depth 3 gets eight.
        /// </summary>
        private void AddToTableOfContents(StringBuilder xamlBuilder, PrivacyPolicySection section, List<int> sectionNumbering)
        {
            xamlBuilder.AppendFormat("<Paragraph {3}{4} TextAlignment=\"Left\" xml:space=\"preserve\">{2}{0}{1}</Paragraph>",
                    this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(), section.Title.ToXmlString(),
                    sectionNumbering.Count > 1 ? Spaces.Substring(0, (sectionNumbering.Count - 2) * 8) : null,
                    sectionNumbering.Count == 1 ? this.GetTitleParagraphAttributes(2) : null,
                    sectionNumbering.Count == 1 ? " KeepWithNext=\"True\"" : " Margin=\"0 0 0 7\"");
            int counter = 0;
            // Each child's numbering copies the parent's list and appends the child's zero-based
            // index, so the third child of the first section gets [0, 2].
            foreach (var childSection in section.ChildSections.OrderBy(e => e.Order))
                this.AddToTableOfContents(xamlBuilder, childSection, new List<int>(sectionNumbering) { counter++ });
        }

        /// <summary>
        /// Writes the section's title as a heading paragraph whose level is the depth of its
        /// numbering list, then its stored XAML content, then its children in Order unless
        /// doNotAddChildSections is set.
        /// </summary>
        private void AddSection(StringBuilder xamlBuilder, PrivacyPolicySection section, List<int> sectionNumbering, bool doNotAddChildSections = false)
        {
            // A top-level title starts a new page, and every title is kept with the paragraph that
            // follows it. Depth 1 uses heading 1, depth 2 heading 2, and so on, with depth 6 and
            // beyond all using heading 6.
            xamlBuilder.AppendFormat("<Paragraph KeepWithNext=\"true\" {2} TextAlignment=\"Left\"{3}>{0}{1}</Paragraph>", this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(),
                section.Title.ToXmlString(), this.GetTitleParagraphAttributes(sectionNumbering.Count), sectionNumbering.Count == 1 ? " BreakPageBefore=\"True\"" : "");
            // Content is inserted as raw markup, so it must be a valid run of block elements. The
            // exact default-namespace declaration text is removed, and the elements still resolve
            // to that namespace through the FlowDocument root.
            if (section.Content != null)
                xamlBuilder.Append(section.Content.Replace(" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"", string.Empty));
            int counter = 0;
            if (!doNotAddChildSections)
            {
                foreach (PrivacyPolicySection childSection in section.ChildSections.OrderBy(e => e.Order))
                    this.AddSection(xamlBuilder, childSection, new List<int>(sectionNumbering) { counter++ });
            }
        }

        /// <summary>
        /// Renders one section without its children, numbered as it appears in the full document.
        /// </summary>
        public FlowDocument GetSectionAsDocument(PrivacyPolicySection section)
        {
            List<int> sectionNumbering = new List<int>();
            PrivacyPolicySection currentSection = section;
            while (currentSection.ParentSection != null)
            {
                // Climbing from the section to the top, each step records how many ordered
                // siblings come before the current section. If the section is not found among
                // them, the count is the total number of siblings.
                sectionNumbering.Add(currentSection.ParentSection.ChildSections.OrderBy(e => e.Order).TakeWhile(e => e != currentSection).Count());
                currentSection = currentSection.ParentSection;
            }
            // Example: the third child (index 2) of the second top-level section (index 1) builds
            // [2, 1]. Reversing gives [1, 2], the same list AddSection would build.
            sectionNumbering.Add(this.GetTopLevelSections().TakeWhile(e => e != currentSection).Count());
            sectionNumbering.Reverse();

            StringBuilder xamlBuilder = new StringBuilder();
            // The same root attributes as GetXaml, except that here the margins are subtracted
            // from the paper width before the column width is converted.
            xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                this.BodyFontFamilyName.ToXmlString(), this.BodyFontStretch, this.BodyFontWeight, this.BodyFontStyle, this.BodyFontSize, this.BodyFontColor,
                this.PaperWidth.ConvertToPixels(), this.PaperHeight.ConvertToPixels(),
                this.LeftMargin.ConvertToPixels(), this.TopMargin.ConvertToPixels(), this.RightMargin.ConvertToPixels(), this.BottomMargin.ConvertToPixels(),
                this.ColumnSpacing, ((this.PaperWidth - this.LeftMargin - this.RightMargin).ConvertToPixels() - this.ColumnSpacing * (this.NumberOfColumns - 1)) / this.NumberOfColumns);
            // Passing true stops AddSection from recursing, so only this section's title and
            // content appear.
            this.AddSection(xamlBuilder, section, sectionNumbering, true);
            xamlBuilder.Append("</FlowDocument>");
            return (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());
        }

        /// <summary>
        /// Builds a preview of one section straight from the employer's definition XML, unaffected
        /// by any edits stored on the policy's own sections. Returns null when no element has that
        /// Id.
        /// </summary>
        public FlowDocument GetOriginalSectionAsDocument(long id)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // definition.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // The leading // searches the whole definition, so an Id is matched at any nesting
            // depth. The first element in document order wins.
            XmlElement xeSection = xmlDocument.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", id)) as XmlElement;
            if (xeSection == null)
            {
                return null;
            }
            // Heading level is the section's depth in the definition: a top-level element has no
            // section ancestors and gets level 1, and its child gets 2.
            int level = xeSection.SelectNodes("ancestor::PrivacyPolicySection").Count + 1;

            StringBuilder xamlBuilder = new StringBuilder();
            // Tag {14} carries the section title followed by " - Original Content", escaped for
            // XML.
            xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" PageWidth=\"{6}\" PageHeight=\"{7}\" PagePadding=\"{8} {9} {10} {11}\" ColumnGap=\"{12}\" ColumnWidth=\"{13}\" Tag=\"{14}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                    this.BodyFontFamilyName.ToXmlString(), this.BodyFontStretch, this.BodyFontWeight, this.BodyFontStyle, this.BodyFontSize, this.BodyFontColor,
                    this.PaperWidth.ConvertToPixels(), this.PaperHeight.ConvertToPixels(),
                    this.LeftMargin.ConvertToPixels(), this.TopMargin.ConvertToPixels(), this.RightMargin.ConvertToPixels(), this.BottomMargin.ConvertToPixels(),
                    this.ColumnSpacing, ((this.PaperWidth - this.LeftMargin - this.RightMargin).ConvertToPixels() - this.ColumnSpacing * (this.NumberOfColumns - 1)) / this.NumberOfColumns,
                    (xeSection.GetAttribute("Title") + " - Original Content").ToXmlString());

            xamlBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Left\">{0}</Paragraph>", xeSection.GetAttribute("Title").ToXmlString(), GetTitleParagraphAttributes(level));
            if (xeSection.SelectSingleNode("Content") != null)
            {
                // The Content element's inner text is HTML. Variables are resolved first, and the
                // converter then turns the HTML into XAML blocks.
                xamlBuilder.Append(HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false));
            }
            xamlBuilder.Append("</FlowDocument>");
            return (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());
        }

        #endregion

        #region Admin

        /// <summary>
        /// Reloads title, description and content from the definition for the sections whose
        /// AdminId is one of the three listed values. It overwrites them whatever their dates or
        /// amendments, and clears their flag.
        /// </summary>
        public void Refresh()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);

            foreach (var section in this.PrivacyPolicySections.Where(e => e.AdminId == 32 || e.AdminId == 29 || e.AdminId == 30))
            {
                XmlElement xeSection = xmlDocument.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", section.AdminId)) as XmlElement;
                if (xeSection != null)
                {
                    // GetAttribute yields an empty string when the attribute is missing, and
                    // DateTime.Parse then throws, so every matched element needs a parsable
                    // DateLastUpdated.
                    DateTime adminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    section.Title = xeSection.GetAttribute("Title");
                    section.Description = xeSection.GetAttribute("Description");
                    // Content[text()] matches only a Content element with text, so an empty or
                    // missing Content element leaves the section with null content.
                    section.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null;
                    section.AdminDateLastUpdated = adminDateLastUpdated;
                    section.IsFlagged = false;
                    Console.WriteLine("Updated " + section.Title);
                }
            }
        }

        /// <summary>
        /// The sequence is read once into a list. A null sequence throws. The result is true when
        /// 20 or 36 is present, so [20] and [36, 5] both give true.
        /// </summary>
        public bool IsRequiredAutomatedSectionSelected(IEnumerable<long> contentId)
        {
            List<long> ids = contentId.ToList();
            if (ids.Contains(20) || ids.Contains(36))
                return true;
            return false;
        }

        /// <summary>
        /// True only when 36 is present. [20] alone gives false.
        /// </summary>
        public bool IsAutomatedOption2SectionSelected(IEnumerable<long> contentId)
        {
            List<long> ids = contentId.ToList();
            if (ids.Contains(36))
                return true;
            return false;
        }

        /// <summary>
        /// True when any one of 39, 40 or 41 is present.
        /// </summary>
        public bool IsRequiredInternationalSectionSelected(IEnumerable<long> contentId)
        {
            List<long> ids = contentId.ToList();
            if (ids.Contains(39) || ids.Contains(40) || ids.Contains(41))
                return true;
            return false;
        }

        /// <summary>
        /// True when at least two of 39, 40 and 41 are present. For [39, 41] the first three checks
        /// fail and the fourth returns true. For [40] alone every check fails.
        /// </summary>
        public bool IsmorethanOneInternationPolicySelected(IEnumerable<long> contentId)
        {
            List<long> ids = contentId.ToList();
            if (ids.Contains(39) && ids.Contains(40) && ids.Contains(41))
                return true;
            if (ids.Contains(39) && ids.Contains(40))
                return true;
            if (ids.Contains(40) && ids.Contains(41))
                return true;
            if (ids.Contains(39) && ids.Contains(41))
                return true;
            return false;
        }


        /// <summary>
        /// True only when both 20 and 36 are present. A single one of them gives false.
        /// </summary>
        public bool IsmoreThanOneAutomatedSelected(IEnumerable<long> contentId)
        {
            List<long> ids = contentId.ToList();
            if (ids.Contains(20) && ids.Contains(36))
                return true;
            return false;
        }

        /// <summary>
        /// Returns attribute text for a heading paragraph at the given level. Levels 1 to 5 pick
        /// their own set, and any other value, including 0, negatives and 6 or more, falls to
        /// heading 6.
        /// </summary>
        private string GetTitleParagraphAttributes(int level)
        {
            string fontFamilyName, fontStretch, fontWeight, fontStyle, foreground;
            long fontSize;
            switch (level)
            {
                case 1:
                    fontFamilyName = this.Heading1FontFamilyName;
                    fontStretch = this.Heading1FontStretch;
                    fontWeight = this.Heading1FontWeight;
                    fontStyle = this.Heading1FontStyle;
                    fontSize = this.Heading1FontSize;
                    foreground = this.Heading1FontColor;
                    break;
                case 2:
                    fontFamilyName = this.Heading2FontFamilyName;
                    fontStretch = this.Heading2FontStretch;
                    fontWeight = this.Heading2FontWeight;
                    fontStyle = this.Heading2FontStyle;
                    fontSize = this.Heading2FontSize;
                    foreground = this.Heading2FontColor;
                    break;
                case 3:
                    fontFamilyName = this.Heading3FontFamilyName;
                    fontStretch = this.Heading3FontStretch;
                    fontWeight = this.Heading3FontWeight;
                    fontStyle = this.Heading3FontStyle;
                    fontSize = this.Heading3FontSize;
                    foreground = this.Heading3FontColor;
                    break;
                case 4:
                    fontFamilyName = this.Heading4FontFamilyName;
                    fontStretch = this.Heading4FontStretch;
                    fontWeight = this.Heading4FontWeight;
                    fontStyle = this.Heading4FontStyle;
                    fontSize = this.Heading4FontSize;
                    foreground = this.Heading4FontColor;
                    break;
                case 5:
                    fontFamilyName = this.Heading5FontFamilyName;
                    fontStretch = this.Heading5FontStretch;
                    fontWeight = this.Heading5FontWeight;
                    fontStyle = this.Heading5FontStyle;
                    fontSize = this.Heading5FontSize;
                    foreground = this.Heading5FontColor;
                    break;
                default:
                    fontFamilyName = this.Heading6FontFamilyName;
                    fontStretch = this.Heading6FontStretch;
                    fontWeight = this.Heading6FontWeight;
                    fontStyle = this.Heading6FontStyle;
                    fontSize = this.Heading6FontSize;
                    foreground = this.Heading6FontColor;
                    break;
            }
            // Only the family name is escaped. The other values are written as stored, so they
            // must already be valid XAML attribute values, and the colour must parse as a brush.
            return string.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"",
                fontFamilyName.ToXmlString(), fontStretch, fontWeight, fontStyle, fontSize, foreground);
        }

        /// <summary>
        /// Creates the initial section tree from the definition. The same relative XPath is used at
        /// every level, so a section is taken only when its IsIncludedByDefault attribute is true
        /// or its Id is one of the extra ids. Any child it takes must also meet the test.
        /// </summary>
        internal void Populate(IEnumerable<int> additionalPrivacyPolicySectionIds)
        {
            // Each extra id adds " or @Id = n". For example, ids 5 and 7 give
            // PrivacyPolicySection[@IsIncludedByDefault = 'true' or @Id = 5 or @Id = 7].
            string xpath = "PrivacyPolicySection[@IsIncludedByDefault = 'true'" + additionalPrivacyPolicySectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            // The definition is read afresh from Context.Employer, so Context must hold a loaded
            // employer.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // Evaluated against the document element, the relative XPath picks only its direct
            // PrivacyPolicySection children. AddSections reapplies it one level down at a time.
            this.AddSections(null, xmlDocument.DocumentElement.SelectNodes(xpath), xpath);
        }

        /// <summary>
        /// Creates sections depth first. Each parent is added to the collection and given as
        /// ParentSection before its children, so they link to it. Order restarts at 1 for each
        /// sibling group.
        /// </summary>
        private void AddSections(PrivacyPolicySection parentSection, XmlNodeList xnlSections, string xpath)
        {
            int order = 1;
            foreach (XmlElement xeSection in xnlSections)
            {
                // Variables are resolved before the emptiness test, so content that is only
                // whitespace after substitution gives null content rather than an empty XAML
                // fragment.
                string plainTextContent = xeSection.SelectSingleNode("Content[text()]") != null ? this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                PrivacyPolicySection privacyPolicySection = new PrivacyPolicySection
                {
                    Title = xeSection.GetAttribute("Title"),
                    Description = xeSection.GetAttribute("Description"),
                    Content = string.IsNullOrWhiteSpace(plainTextContent) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(plainTextContent, false),
                    ParentSection = parentSection,
                    Order = order++,
                    AdminId = int.Parse(xeSection.GetAttribute("Id")),
                    AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated")),
                    DisableDateLastUpdatedTrackingOnNextSave = true
                };
                this.PrivacyPolicySections.Add(privacyPolicySection);
                // The child query uses the same filter, so a default-included child under a parent
                // that was picked only for its id still comes in, and one not selected is left
                // out.
                this.AddSections(privacyPolicySection, xeSection.SelectNodes(xpath), xpath);
            }
        }

        /// <summary>
        /// Brings stored sections in line with a newer definition in three passes: refresh changed
        /// sections, insert newly default-included ones, then remove sections whose definition
        /// entry is gone. It ends by calling FinishPrivacyPolicySectionsDefinitionUpdate on the
        /// employer.
        /// </summary>
        public void Update()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            foreach (var section in this.PrivacyPolicySections.Where(e => e.AdminId.HasValue))
            {
                XmlElement xeSection = xmlDocument.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", section.AdminId.Value)) as XmlElement;
                if (xeSection != null)
                {
                    DateTime adminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    // A section is refreshed when it has never been stamped or its stamp is older
                    // than the definition's DateLastUpdated. An equal or newer stamp leaves it
                    // alone.
                    if (section.AdminDateLastUpdated == null || section.AdminDateLastUpdated.Value < adminDateLastUpdated)
                    {
                        // Amended sections keep their text. They are only marked updateable and
                        // flagged so the newer definition can be applied by hand.
                        if (section.IsAmended)
                        {
                            section.IsUpdateable = true;
                            section.IsFlagged = true;
                        }
                        else
                        {
                            section.Title = xeSection.GetAttribute("Title");
                            section.Description = xeSection.GetAttribute("Description");
                            section.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null;
                            // Stamping the section with the definition's date means the next
                            // Update skips it until the definition changes again.
                            section.AdminDateLastUpdated = adminDateLastUpdated;
                            section.IsFlagged = false;
                            Console.WriteLine("Updated " + section.Title);
                        }
                    }
                }
            }
            // The insert and remove passes run only when the employer has a non-empty list of
            // admin ids from the previous definition. Without it, only the refresh above happens.
            if (this.Context.Employer.PreviousPrivacyPolicyAdminIds != null && this.Context.Employer.PreviousPrivacyPolicyAdminIds.Any())
            {
                List<XmlElement> xnlNew = new List<XmlElement>();
                // Example: previous ids 4 and 9 give PrivacyPolicySection[@IsIncludedByDefault =
                // 'true' and @Id != 4 and @Id != 9]. It selects default-included sections at any
                // depth that the earlier definition did not have.
                this.AddMatchingNodesToCollection(xnlNew, xmlDocument.DocumentElement, "PrivacyPolicySection", "PrivacyPolicySection[@IsIncludedByDefault = 'true' and @Id != " + string.Join(" and @Id != ", this.Context.Employer.PreviousPrivacyPolicyAdminIds) + "]");
                if (xnlNew.Count > 0)
                {
                    foreach (XmlElement xeSection in xnlNew)
                    {
                        // New top-level elements, whose parent is not a PrivacyPolicySection, are
                        // skipped. Only nested sections are inserted here.
                        if (xeSection.ParentNode == null || xeSection.ParentNode.Name != "PrivacyPolicySection")
                            continue;
                        // The parent is matched by its AdminId. A new child of a parent missing
                        // from the policy is not added. A parent that is itself new was collected
                        // earlier and added first, so its children find it.
                        PrivacyPolicySection parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == int.Parse(((XmlElement)xeSection.ParentNode).GetAttribute("Id")));
                        if (parentSection != null)
                        {
                            string plainTextContent = xeSection.SelectSingleNode("Content[text()]") != null ? this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                            // Order is the element's one-based position among its definition
                            // siblings, capped at one past the current child count. Third of five
                            // definition children under a parent with five children gives min(3,
                            // 6) = 3. Under a parent with one child it gives min(3, 2) = 2.
                            var order = Math.Min(xeSection.ParentNode.SelectNodes("PrivacyPolicySection").OfType<XmlElement>().ToList().IndexOf(xeSection) + 1, parentSection.ChildSections.Count + 1);
                            // Siblings at or after the insertion point move up by one to make
                            // room. The list is taken first so the loop does not read a query over
                            // values it is changing.
                            foreach (var childSection in parentSection.ChildSections.Where(e => e.Order >= order).ToList())
                                childSection.Order++;
                            var privacyPolicySection = new PrivacyPolicySection
                            {
                                Title = xeSection.GetAttribute("Title"),
                                Description = xeSection.GetAttribute("Description"),
                                Content = string.IsNullOrWhiteSpace(plainTextContent) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(plainTextContent, false),
                                ParentSection = parentSection,
                                Order = order,
                                AdminId = int.Parse(xeSection.GetAttribute("Id")),
                                AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"))
                            };
                            this.PrivacyPolicySections.Add(privacyPolicySection);
                            Console.WriteLine("Added " + privacyPolicySection.Title);
                        }
                    }
                }

                // Previous ids with no element left in the new definition are the sections to
                // remove.
                foreach (var id in this.Context.Employer.PreviousPrivacyPolicyAdminIds.Where(id => xmlDocument.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", id)) == null))
                {
                    var section = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == id);
                    if (section != null)
                    {
                        // An amended section is kept as a user section, detached from the
                        // definition by clearing its AdminId and stamp, so later Updates no longer
                        // touch it.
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
                            section.Delete(this.Context);
                            Console.WriteLine("Deleted " + section.Title);
                        }
                    }
                }
            }
            // Runs after every Update, whether or not the insert and remove passes took place.
            this.Context.Employer.FinishPrivacyPolicySectionsDefinitionUpdate();
        }

        /// <summary>
        /// Collects matchXPath results at every depth. At each node it adds the matching direct
        /// children first, then recurses into each child found by searchXPath, so a parent always
        /// comes before its own descendants in the collection.
        /// </summary>
        private void AddMatchingNodesToCollection(ICollection<XmlElement> xnl, XmlNode currentNode, string searchXPath, string matchXPath)
        {
            if (currentNode == null)
                return;
            foreach (XmlElement xe in currentNode.SelectNodes(matchXPath))
                xnl.Add(xe);
            foreach (XmlElement xe in currentNode.SelectNodes(searchXPath))
                this.AddMatchingNodesToCollection(xnl, xe, searchXPath, matchXPath);
        }

        /// <summary>
        /// Adds a user-written section with no content at the end of its sibling group. AdminId is
        /// null and IsAmended is true, so Update neither refreshes nor deletes it.
        /// </summary>
        public void AddSection(PrivacyPolicySection parentSection, string title)
        {
            var siblings = this.PrivacyPolicySections.Where(e => e.ParentSection == parentSection);
            // Order is one more than the largest sibling Order, or 1 when there are no siblings. A
            // null parent means the top level.
            long order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            var privacyPolicySection = new PrivacyPolicySection
            {
                Title = title,
                Description = null,
                Content = null,
                ParentSection = parentSection,
                Order = order,
                AdminId = null,
                IsAmended = true
            };
            this.PrivacyPolicySections.Add(privacyPolicySection);
        }

        public void AddPredefinedSections(IEnumerable<long> additionalPrivacyPolicySectionIds, bool markAsUpdated)
        {
            string xpath = "//PrivacyPolicySection[@Id = -1 " + additionalPrivacyPolicySectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // The // search returns elements in document order, so a chosen parent is handled
            // before its chosen children and already exists when they look it up.
            foreach (XmlElement xeSection in xmlDocument.DocumentElement.SelectNodes(xpath))
                this.AddPredefinedSection(xeSection, markAsUpdated);
        }

        /// <summary>
        /// Adds one definition section under its matching policy section. When that parent is not
        /// yet in the policy, it first adds the parent the same way, climbing as far as needed.
        /// </summary>
        private void AddPredefinedSection(XmlElement xeSection, bool markAsUpdated)
        {
            PrivacyPolicySection parentSection = null;
            if (xeSection.ParentNode != null && xeSection.ParentNode.Name == "PrivacyPolicySection")
            {
                XmlElement xeParentSection = (XmlElement)xeSection.ParentNode;
                int parentAdminId = int.Parse(xeParentSection.GetAttribute("Id"));
                parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == parentAdminId);
                if (parentSection == null)
                {
                    this.AddPredefinedSection(xeParentSection, markAsUpdated);
                    // Looked up again after the recursive call, which has just added the parent
                    // with that AdminId.
                    parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == parentAdminId);
                }
            }
            var siblings = this.PrivacyPolicySections.Where(e => e.ParentSection == parentSection);
            // Appended after the current siblings, as in the public AddSection. Position in the
            // definition is not used here.
            long order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            var privacyPolicySection = new PrivacyPolicySection
            {
                Title = xeSection.GetAttribute("Title"),
                Description = xeSection.GetAttribute("Description"),
                Content = (xeSection.SelectSingleNode("Content[text()]") != null
                    ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false)
                    : null),
                ParentSection = parentSection,
                Order = order,
                AdminId = (xeSection.HasAttribute("Id") ? int.Parse(xeSection.GetAttribute("Id")) : (int?)null),
                DisableDateLastUpdatedTrackingOnNextSave = !markAsUpdated
            };
            this.PrivacyPolicySections.Add(privacyPolicySection);
        }

        /// <summary>
        /// Replaces each self-closing variable tag in the HTML with the value of the property its
        /// property attribute names. Content that TrimHtml reduces to nothing comes back as an
        /// empty string.
        /// </summary>
        private string ProcessVariables(string content)
        {
            if (string.IsNullOrEmpty(content.TrimHtml()))
                return string.Empty;
            var xmlVariable = new XmlDocument();
            // The pattern matches self-closing tags only, so a variable written with a separate
            // closing tag is left in the text.
            var rgxVariable = new Regex("\\<variable[^\\>]+\\/\\>");
            var variables = rgxVariable.Matches(content);
            if (variables.Count > 0)
            {
                foreach (var variable in variables.OfType<Match>())
                {
                    // Each matched tag is parsed as a small XML document to read its attribute, so
                    // a tag that is not well-formed XML, such as one with an unquoted value,
                    // throws here.
                    xmlVariable.LoadXml(variable.Value);
                    var variableElement = xmlVariable.DocumentElement;
                    var propertyValue = this.GetPropertyValue(variableElement.GetAttribute("property"));
                    // Replace swaps every copy of the exact tag text, so a repeated variable is
                    // filled on its first match. A null value becomes empty text, and a DateTime
                    // uses the pattern d MMMM, yyyy.
                    content = content.Replace(variable.Value, propertyValue == null ? "" : (propertyValue is DateTime ? ((DateTime)propertyValue).ToString("d MMMM, yyyy") : propertyValue.ToString()));
                }
            }
            return content;
        }

        private object GetPropertyValue(string propertyName)
        {
            // Looks for a public instance property on the policy first, then on the employer, so a
            // policy property hides an employer property of the same name. GetProperty is
            // case-sensitive, and an unknown name gives null.
            var propInfo = typeof(PrivacyPolicy).GetProperty(propertyName);
            object propValue = null;
            if (propInfo != null)
            {
                propValue = propInfo.GetValue(this, null);
            }
            else
            {
                propInfo = typeof(Employer).GetProperty(propertyName);
                if (propInfo != null)
                {
                    // Reading an employer property needs Context to be set and its employer
                    // loaded.
                    propValue = propInfo.GetValue(this.Context.Employer, null);
                }
            }
            return propValue;
        }
        #endregion

        /// <summary>
        /// Explicit IEntity member that passes through Entity Framework's own tracking state from
        /// the base class.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get
            {
                return base.EntityState;
            }
        }
        #endregion
    }
}
