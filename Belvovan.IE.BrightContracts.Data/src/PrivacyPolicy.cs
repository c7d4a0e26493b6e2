/*
 * Represents one employer's privacy policy as an Entity Framework entity. It holds page layout,
 * body and six heading font sets, header, footer and cover-page settings, and a collection of
 * PrivacyPolicySection children arranged as a tree by ParentSection and Order. Sections are
 * created or refreshed from an XML definition stored on Context.Employer. Their HTML content has
 * variable placeholders replaced with property values from this object or the employer, then is
 * converted to XAML. Output is built as one FlowDocument XAML string (an optional cover page, then
 * each top-level section with its descendants) and parsed on a dedicated STA thread.
 * PrivacyPolicyDocumentPaginator then writes it to an XPS package. The constructor that takes a
 * context wires collection tracking; an instance made any other way needs
 * InitializeCollectionTracking called before the section-added and section-removed events are
 * raised.
 */
namespace Belvovan.IE.BrightContracts.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects.DataClasses;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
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
    using System.Windows.Xps.Packaging;
    using System.Xml;
    using Belvovan.Utilities;
    using Belvovan.Windows.Documents;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "PrivacyPolicy")]
    public partial class PrivacyPolicy : EntityObject, IEntityWithId, IEntity, IEntityWithContext, IHasCollectionTracking, IPageSetupObject, IPageSetupColumnsObject {
        #region Private Fields
        /// <summary>
        /// Backing field for the entity key; it and the fields below are written here through their
        /// property setters, so every change passes through the Entity Framework change
        /// notifications.
        /// </summary>
        private Int32 _Id;
        /// <summary>
        /// Employer name, trade name and the four address lines are nullable strings, unlike the
        /// font settings, which the setters refuse to set to null.
        /// </summary>
        private String _EmployerName;
        private String _EmployerTradeName;
        private String _EmployerAddressLine1;
        private String _EmployerAddressLine2;
        private String _EmployerAddressLine3;
        private String _EmployerAddressLine4;
        /// <summary>
        /// Paper size and the four margins are held in inches. Each document builder below converts
        /// them with MeasurementUnitUtilities at 96 pixels per inch before assigning them to a
        /// FlowDocument.
        /// </summary>
        private Double _PaperWidth;
        private Double _PaperHeight;
        /// <summary>
        /// IsLandscape is stored beside the paper size, but the document builders here take page
        /// width and height from PaperWidth and PaperHeight alone.
        /// </summary>
        private Boolean _IsLandscape;
        private Double _LeftMargin;
        private Double _TopMargin;
        private Double _RightMargin;
        private Double _BottomMargin;
        /// <summary>
        /// Column count becomes the divisor when the FlowDocument column width is computed. A value
        /// of 1 yields one column as wide as the printable area.
        /// </summary>
        private Int32 _NumberOfColumns;
        /// <summary>
        /// Column spacing is used as a pixel gap directly, with no inch conversion, unlike the
        /// margins.
        /// </summary>
        private Double _ColumnSpacing;
        private Boolean _IsSetup;
        /// <summary>
        /// Compared with each employee's policy and ignore dates when GetIgnorableEmployees and
        /// GetUpdateableEmployees build their queries.
        /// </summary>
        private DateTime _DateLastUpdated;
        /// <summary>
        /// New instances include a cover page by default, with the employer logo at full scale and
        /// the address on it. Header and footer stay off the cover page unless switched on.
        /// </summary>
        private Boolean _IsCoverPageIncluded = true;
        private Boolean _IsEmployerLogoUsed = true;
        /// <summary>
        /// Fraction of the cover-page logo box that the logo fills along its limiting side. 1 fills
        /// the box exactly; values above 1 overflow it.
        /// </summary>
        private Double _EmployerLogoScale = 1;
        private String _DisplayName;
        private Boolean _IsAddressOnCoverPage = true;
        private Boolean _IsHeaderOnCoverPage;
        private Boolean _IsFooterOnCoverPage;
        private Int32 _SectionNumberingStyleId;
        /// <summary>
        /// Body font settings are inserted verbatim into the root FlowDocument attributes. Stretch,
        /// weight and style must therefore be text the XAML parser accepts for those properties;
        /// only the family name is passed through ToXmlString first.
        /// </summary>
        private String _BodyFontFamilyName;
        private String _BodyFontStretch;
        private String _BodyFontWeight;
        private String _BodyFontStyle;
        private Int32 _BodyFontSize;
        /// <summary>
        /// Colours are kept as XAML colour strings, defaulting to the hex form shown. They end up
        /// in a SolidColorBrush Color attribute for the body and in a Foreground attribute for
        /// headings.
        /// </summary>
        private String _BodyFontColor = "#000000";
        /// <summary>
        /// Six parallel heading font sets follow. GetTitleParagraphAttributes selects one by
        /// section depth, and depth six and anything deeper share the Heading6 set.
        /// </summary>
        private String _Heading1FontFamilyName;
        private String _Heading1FontStretch;
        private String _Heading1FontWeight;
        private String _Heading1FontStyle;
        private Int32 _Heading1FontSize;
        private String _Heading1FontColor = "#000000";
        private String _Heading2FontFamilyName;
        private String _Heading2FontStretch;
        private String _Heading2FontWeight;
        private String _Heading2FontStyle;
        private Int32 _Heading2FontSize;
        private String _Heading2FontColor = "#000000";
        private String _Heading3FontFamilyName;
        private String _Heading3FontStretch;
        private String _Heading3FontWeight;
        private String _Heading3FontStyle;
        private Int32 _Heading3FontSize;
        private String _Heading3FontColor = "#000000";
        private String _Heading4FontFamilyName;
        private String _Heading4FontStretch;
        private String _Heading4FontWeight;
        private String _Heading4FontStyle;
        private Int32 _Heading4FontSize;
        private String _Heading4FontColor = "#000000";
        private String _Heading5FontFamilyName;
        private String _Heading5FontStretch;
        private String _Heading5FontWeight;
        private String _Heading5FontStyle;
        private Int32 _Heading5FontSize;
        private String _Heading5FontColor = "#000000";
        private String _Heading6FontFamilyName;
        private String _Heading6FontStretch;
        private String _Heading6FontWeight;
        private String _Heading6FontStyle;
        private Int32 _Heading6FontSize;
        private String _Heading6FontColor = "#000000";
        /// <summary>
        /// Header and footer text are nullable free text. Their alignment and visibility settings
        /// are integer ids, kept in separate fields.
        /// </summary>
        private String _Header;
        private Int32 _HeaderHorizontalAlignmentId;
        private Int32 _HeaderVisibilityId;
        private String _Footer;
        private Int32 _FooterHorizontalAlignmentId;
        private Int32 _FooterVisibilityId;
        private Int32 _StartPageNumber;
        private Int32 _SignatureSheetType;
        private String _SignatureSheetInstructions;
        #endregion
        #region Public Events
        
        /// <summary>
        /// Raised by PrivacyPolicySections_AssociationChanged when a section in the Added state
        /// joins the collection. Sections arriving in any other state, such as ones materialised
        /// from the store as Unchanged, produce no event.
        /// </summary>
        public event EventHandler<ItemEventArgs<PrivacyPolicySection>> PrivacyPolicySectionAdded;
        
        /// <summary>
        /// Raised when a section leaves the collection while it is still neither Deleted nor
        /// Detached. Removing a section by deleting or detaching it therefore raises nothing.
        /// </summary>
        public event EventHandler<ItemEventArgs<PrivacyPolicySection>> PrivacyPolicySectionRemoved;
        #endregion
        #region Public Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public Entities Context {get; set; }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id {
            // Scalar getters return the backing field with no lazy loading or conversion.
            get { return _Id; }
            set {
                // An equal value skips the whole setter, so no change events fire and the property
                // is not marked modified. Reassigning the same value therefore costs nothing on
                // SaveChanges.
                if (_Id != value) {
                    // ReportPropertyChanging must come before the write and ReportPropertyChanged
                    // after it. This lets Entity Framework capture the original value and flag the
                    // property as modified; every scalar property below repeats this three-step
                    // sequence.
                    this.ReportPropertyChanging("Id");
                    // The Int32 overload of SetValidValue returns the value unchanged; it exists
                    // to keep all generated setters uniform.
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerName {
            get { return _EmployerName; }
            set {
                // Strings are compared with the string equality operator, which compares contents,
                // so assigning an equal but distinct string instance is also a no-op.
                if (_EmployerName != value) {
                    this.ReportPropertyChanging("EmployerName");
                    // The true argument lets null through, matching IsNullable=true on the
                    // attribute; the trade name and the four address lines are set the same way.
                    _EmployerName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerTradeName {
            get { return _EmployerTradeName; }
            set {
                if (_EmployerTradeName != value) {
                    this.ReportPropertyChanging("EmployerTradeName");
                    // A null or empty trade name makes the cover page fall back to the employer's
                    // own name when no logo is drawn, although that fallback reads
                    // Context.Employer.TradeName rather than this property.
                    _EmployerTradeName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerTradeName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerAddressLine1 {
            get { return _EmployerAddressLine1; }
            set {
                if (_EmployerAddressLine1 != value) {
                    this.ReportPropertyChanging("EmployerAddressLine1");
                    // Each address line is independent and may be null. The cover-page address
                    // itself comes from Context.Employer.GetNameAndAddress, not from these
                    // properties.
                    _EmployerAddressLine1 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine1");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerAddressLine2 {
            get { return _EmployerAddressLine2; }
            set {
                if (_EmployerAddressLine2 != value) {
                    this.ReportPropertyChanging("EmployerAddressLine2");
                    _EmployerAddressLine2 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine2");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerAddressLine3 {
            get { return _EmployerAddressLine3; }
            set {
                if (_EmployerAddressLine3 != value) {
                    this.ReportPropertyChanging("EmployerAddressLine3");
                    _EmployerAddressLine3 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine3");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String EmployerAddressLine4 {
            get { return _EmployerAddressLine4; }
            set {
                if (_EmployerAddressLine4 != value) {
                    this.ReportPropertyChanging("EmployerAddressLine4");
                    _EmployerAddressLine4 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EmployerAddressLine4");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PaperWidth {
            get { return _PaperWidth; }
            set {
                if (_PaperWidth != value) {
                    this.ReportPropertyChanging("PaperWidth");
                    // SetValidValue for a Double returns the value as given. No range check is
                    // made, so a zero or negative paper size reaches the page layout arithmetic
                    // unchanged.
                    _PaperWidth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PaperWidth");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PaperHeight {
            get { return _PaperHeight; }
            set {
                if (_PaperHeight != value) {
                    this.ReportPropertyChanging("PaperHeight");
                    // Together with PaperWidth this sets FlowDocument.PageHeight, and half of the
                    // printable height bounds the cover-page logo.
                    _PaperHeight = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PaperHeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsLandscape {
            get { return _IsLandscape; }
            set {
                if (_IsLandscape != value) {
                    this.ReportPropertyChanging("IsLandscape");
                    // The Boolean overload of SetValidValue also returns its argument; no
                    // orientation swap of width and height happens when this flag changes.
                    _IsLandscape = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsLandscape");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double LeftMargin {
            get { return _LeftMargin; }
            set {
                if (_LeftMargin != value) {
                    this.ReportPropertyChanging("LeftMargin");
                    // Left and right margins are subtracted from the page width for both the logo
                    // box and the column width. Top and bottom margins only shrink the logo box
                    // height.
                    _LeftMargin = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LeftMargin");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double TopMargin {
            get { return _TopMargin; }
            set {
                if (_TopMargin != value) {
                    this.ReportPropertyChanging("TopMargin");
                    _TopMargin = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TopMargin");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double RightMargin {
            get { return _RightMargin; }
            set {
                if (_RightMargin != value) {
                    this.ReportPropertyChanging("RightMargin");
                    _RightMargin = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RightMargin");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double BottomMargin {
            get { return _BottomMargin; }
            set {
                if (_BottomMargin != value) {
                    this.ReportPropertyChanging("BottomMargin");
                    _BottomMargin = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BottomMargin");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 NumberOfColumns {
            get { return _NumberOfColumns; }
            set {
                if (_NumberOfColumns != value) {
                    this.ReportPropertyChanging("NumberOfColumns");
                    // Whole numbers only. For example, 3 columns with 20 pixels spacing on a 600
                    // pixel printable width give (600 - 2 * 20) / 3, about 186.7 pixels each.
                    _NumberOfColumns = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfColumns");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double ColumnSpacing {
            get { return _ColumnSpacing; }
            set {
                if (_ColumnSpacing != value) {
                    this.ReportPropertyChanging("ColumnSpacing");
                    // Assigned directly to FlowDocument.ColumnGap in GetSectionAsDocument and
                    // CreateXpsDocument. GetOriginalSectionAsDocument ignores it.
                    _ColumnSpacing = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ColumnSpacing");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsSetup {
            get { return _IsSetup; }
            set {
                if (_IsSetup != value) {
                    this.ReportPropertyChanging("IsSetup");
                    _IsSetup = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsSetup");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public DateTime DateLastUpdated {
            get { return _DateLastUpdated; }
            set {
                if (_DateLastUpdated != value) {
                    this.ReportPropertyChanging("DateLastUpdated");
                    // A later value here makes more employees fall into the two employee queries
                    // at the end of the class, because their policy dates become older than it.
                    _DateLastUpdated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateLastUpdated");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsCoverPageIncluded {
            get { return _IsCoverPageIncluded; }
            set {
                if (_IsCoverPageIncluded != value) {
                    this.ReportPropertyChanging("IsCoverPageIncluded");
                    // When false, CreateXpsDocument writes no logo, name, title or address
                    // paragraphs and starts directly with the first section, which carries
                    // BreakPageBefore.
                    _IsCoverPageIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsCoverPageIncluded");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsEmployerLogoUsed {
            get { return _IsEmployerLogoUsed; }
            set {
                if (_IsEmployerLogoUsed != value) {
                    this.ReportPropertyChanging("IsEmployerLogoUsed");
                    // Honoured only when the employer also has Logo bytes and both LogoWidth and
                    // LogoHeight. Otherwise the cover page shows the trade name, or the name, as a
                    // large text heading instead.
                    _IsEmployerLogoUsed = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsEmployerLogoUsed");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double EmployerLogoScale {
            get { return _EmployerLogoScale; }
            set {
                if (_EmployerLogoScale != value) {
                    this.ReportPropertyChanging("EmployerLogoScale");
                    // Multiplies the limiting dimension of the logo box. For example, 0.5 in a 624
                    // pixel wide box with a wide logo gives a 312 pixel logo width.
                    _EmployerLogoScale = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployerLogoScale");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String DisplayName {
            get { return _DisplayName; }
            set {
                if (_DisplayName != value) {
                    this.ReportPropertyChanging("DisplayName");
                    // The false argument makes a null assignment throw, matching IsNullable=false.
                    // DisplayName becomes the centred heading-1 title on the cover page.
                    _DisplayName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("DisplayName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsAddressOnCoverPage {
            get { return _IsAddressOnCoverPage; }
            set {
                if (_IsAddressOnCoverPage != value) {
                    this.ReportPropertyChanging("IsAddressOnCoverPage");
                    // Only read inside the cover-page branch, so it has no effect when
                    // IsCoverPageIncluded is false.
                    _IsAddressOnCoverPage = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsAddressOnCoverPage");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsHeaderOnCoverPage {
            get { return _IsHeaderOnCoverPage; }
            set {
                if (_IsHeaderOnCoverPage != value) {
                    this.ReportPropertyChanging("IsHeaderOnCoverPage");
                    _IsHeaderOnCoverPage = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsHeaderOnCoverPage");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsFooterOnCoverPage {
            get { return _IsFooterOnCoverPage; }
            set {
                if (_IsFooterOnCoverPage != value) {
                    this.ReportPropertyChanging("IsFooterOnCoverPage");
                    _IsFooterOnCoverPage = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsFooterOnCoverPage");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 SectionNumberingStyleId {
            get { return _SectionNumberingStyleId; }
            set {
                if (_SectionNumberingStyleId != value) {
                    this.ReportPropertyChanging("SectionNumberingStyleId");
                    _SectionNumberingStyleId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SectionNumberingStyleId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String BodyFontFamilyName {
            get { return _BodyFontFamilyName; }
            set {
                if (_BodyFontFamilyName != value) {
                    this.ReportPropertyChanging("BodyFontFamilyName");
                    // A null family name is refused here because every generated FlowDocument root
                    // needs it; the value is also the default for paragraphs that set no family of
                    // their own.
                    _BodyFontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String BodyFontStretch {
            get { return _BodyFontStretch; }
            set {
                if (_BodyFontStretch != value) {
                    this.ReportPropertyChanging("BodyFontStretch");
                    // Stretch, weight and style strings are written into attributes without
                    // escaping, so any value must already be valid XAML attribute text.
                    _BodyFontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BodyFontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String BodyFontWeight {
            get { return _BodyFontWeight; }
            set {
                if (_BodyFontWeight != value) {
                    this.ReportPropertyChanging("BodyFontWeight");
                    _BodyFontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BodyFontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String BodyFontStyle {
            get { return _BodyFontStyle; }
            set {
                if (_BodyFontStyle != value) {
                    this.ReportPropertyChanging("BodyFontStyle");
                    _BodyFontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BodyFontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 BodyFontSize {
            get { return _BodyFontSize; }
            set {
                if (_BodyFontSize != value) {
                    this.ReportPropertyChanging("BodyFontSize");
                    // Written into the root FontSize attribute. It also limits the cover-page
                    // address size to one and a half times this value.
                    _BodyFontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BodyFontSize");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String BodyFontColor {
            get { return _BodyFontColor; }
            set {
                if (_BodyFontColor != value) {
                    this.ReportPropertyChanging("BodyFontColor");
                    // Ends up in the frozen SolidColorBrush that forms the default foreground for
                    // every paragraph without its own Foreground.
                    _BodyFontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BodyFontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading1FontFamilyName {
            get { return _Heading1FontFamilyName; }
            set {
                if (_Heading1FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading1FontFamilyName");
                    _Heading1FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading1FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading1FontStretch {
            get { return _Heading1FontStretch; }
            set {
                if (_Heading1FontStretch != value) {
                    this.ReportPropertyChanging("Heading1FontStretch");
                    _Heading1FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading1FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading1FontWeight {
            get { return _Heading1FontWeight; }
            set {
                if (_Heading1FontWeight != value) {
                    this.ReportPropertyChanging("Heading1FontWeight");
                    _Heading1FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading1FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading1FontStyle {
            get { return _Heading1FontStyle; }
            set {
                if (_Heading1FontStyle != value) {
                    this.ReportPropertyChanging("Heading1FontStyle");
                    _Heading1FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading1FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading1FontSize {
            get { return _Heading1FontSize; }
            set {
                if (_Heading1FontSize != value) {
                    this.ReportPropertyChanging("Heading1FontSize");
                    // Besides styling level-1 titles, this value is searched for as text. The
                    // cover-page employer name replaces the attribute it produces with 1.25 times
                    // the value, so 24 becomes 30.
                    _Heading1FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading1FontSize");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading1FontColor {
            get { return _Heading1FontColor; }
            set {
                if (_Heading1FontColor != value) {
                    this.ReportPropertyChanging("Heading1FontColor");
                    // Level-1 colour also applies to the cover-page title and the enlarged
                    // employer name, since both use the level-1 attribute string.
                    _Heading1FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading1FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading2FontFamilyName {
            get { return _Heading2FontFamilyName; }
            set {
                if (_Heading2FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading2FontFamilyName");
                    // Heading 2 settings style second-level section titles and, in
                    // AddToTableOfContents, the entries for top-level sections.
                    _Heading2FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading2FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading2FontStretch {
            get { return _Heading2FontStretch; }
            set {
                if (_Heading2FontStretch != value) {
                    this.ReportPropertyChanging("Heading2FontStretch");
                    _Heading2FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading2FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading2FontWeight {
            get { return _Heading2FontWeight; }
            set {
                if (_Heading2FontWeight != value) {
                    this.ReportPropertyChanging("Heading2FontWeight");
                    _Heading2FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading2FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading2FontStyle {
            get { return _Heading2FontStyle; }
            set {
                if (_Heading2FontStyle != value) {
                    this.ReportPropertyChanging("Heading2FontStyle");
                    _Heading2FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading2FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading2FontSize {
            get { return _Heading2FontSize; }
            set {
                if (_Heading2FontSize != value) {
                    this.ReportPropertyChanging("Heading2FontSize");
                    _Heading2FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading2FontSize");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading2FontColor {
            get { return _Heading2FontColor; }
            set {
                if (_Heading2FontColor != value) {
                    this.ReportPropertyChanging("Heading2FontColor");
                    _Heading2FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading2FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading3FontFamilyName {
            get { return _Heading3FontFamilyName; }
            set {
                if (_Heading3FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading3FontFamilyName");
                    // Heading 3 settings style sections two levels below the top, for example a
                    // section whose index path has three entries.
                    _Heading3FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading3FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading3FontStretch {
            get { return _Heading3FontStretch; }
            set {
                if (_Heading3FontStretch != value) {
                    this.ReportPropertyChanging("Heading3FontStretch");
                    _Heading3FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading3FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading3FontWeight {
            get { return _Heading3FontWeight; }
            set {
                if (_Heading3FontWeight != value) {
                    this.ReportPropertyChanging("Heading3FontWeight");
                    _Heading3FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading3FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading3FontStyle {
            get { return _Heading3FontStyle; }
            set {
                if (_Heading3FontStyle != value) {
                    this.ReportPropertyChanging("Heading3FontStyle");
                    _Heading3FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading3FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading3FontSize {
            get { return _Heading3FontSize; }
            set {
                if (_Heading3FontSize != value) {
                    this.ReportPropertyChanging("Heading3FontSize");
                    _Heading3FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading3FontSize");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading3FontColor {
            get { return _Heading3FontColor; }
            set {
                if (_Heading3FontColor != value) {
                    this.ReportPropertyChanging("Heading3FontColor");
                    _Heading3FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading3FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading4FontFamilyName {
            get { return _Heading4FontFamilyName; }
            set {
                if (_Heading4FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading4FontFamilyName");
                    // Heading 4 settings apply to index paths of length four.
                    _Heading4FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading4FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading4FontStretch {
            get { return _Heading4FontStretch; }
            set {
                if (_Heading4FontStretch != value) {
                    this.ReportPropertyChanging("Heading4FontStretch");
                    _Heading4FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading4FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading4FontWeight {
            get { return _Heading4FontWeight; }
            set {
                if (_Heading4FontWeight != value) {
                    this.ReportPropertyChanging("Heading4FontWeight");
                    _Heading4FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading4FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading4FontStyle {
            get { return _Heading4FontStyle; }
            set {
                if (_Heading4FontStyle != value) {
                    this.ReportPropertyChanging("Heading4FontStyle");
                    _Heading4FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading4FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading4FontSize {
            get { return _Heading4FontSize; }
            set {
                if (_Heading4FontSize != value) {
                    this.ReportPropertyChanging("Heading4FontSize");
                    _Heading4FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading4FontSize");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading4FontColor {
            get { return _Heading4FontColor; }
            set {
                if (_Heading4FontColor != value) {
                    this.ReportPropertyChanging("Heading4FontColor");
                    _Heading4FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading4FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading5FontFamilyName {
            get { return _Heading5FontFamilyName; }
            set {
                if (_Heading5FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading5FontFamilyName");
                    // Heading 5 settings apply to index paths of length five.
                    _Heading5FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading5FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading5FontStretch {
            get { return _Heading5FontStretch; }
            set {
                if (_Heading5FontStretch != value) {
                    this.ReportPropertyChanging("Heading5FontStretch");
                    _Heading5FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading5FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading5FontWeight {
            get { return _Heading5FontWeight; }
            set {
                if (_Heading5FontWeight != value) {
                    this.ReportPropertyChanging("Heading5FontWeight");
                    _Heading5FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading5FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading5FontStyle {
            get { return _Heading5FontStyle; }
            set {
                if (_Heading5FontStyle != value) {
                    this.ReportPropertyChanging("Heading5FontStyle");
                    _Heading5FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading5FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading5FontSize {
            get { return _Heading5FontSize; }
            set {
                if (_Heading5FontSize != value) {
                    this.ReportPropertyChanging("Heading5FontSize");
                    _Heading5FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading5FontSize");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading5FontColor {
            get { return _Heading5FontColor; }
            set {
                if (_Heading5FontColor != value) {
                    this.ReportPropertyChanging("Heading5FontColor");
                    // Like the other colour setters, null is refused here even though the field
                    // starts with a default.
                    _Heading5FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading5FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading6FontFamilyName {
            get { return _Heading6FontFamilyName; }
            set {
                if (_Heading6FontFamilyName != value) {
                    this.ReportPropertyChanging("Heading6FontFamilyName");
                    // Heading 6 settings cover depth six and every deeper level, because
                    // GetTitleParagraphAttributes sends any level it does not recognise to this
                    // set.
                    _Heading6FontFamilyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading6FontFamilyName");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading6FontStretch {
            get { return _Heading6FontStretch; }
            set {
                if (_Heading6FontStretch != value) {
                    this.ReportPropertyChanging("Heading6FontStretch");
                    _Heading6FontStretch = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading6FontStretch");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading6FontWeight {
            get { return _Heading6FontWeight; }
            set {
                if (_Heading6FontWeight != value) {
                    this.ReportPropertyChanging("Heading6FontWeight");
                    _Heading6FontWeight = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading6FontWeight");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading6FontStyle {
            get { return _Heading6FontStyle; }
            set {
                if (_Heading6FontStyle != value) {
                    this.ReportPropertyChanging("Heading6FontStyle");
                    _Heading6FontStyle = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading6FontStyle");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 Heading6FontSize {
            get { return _Heading6FontSize; }
            set {
                if (_Heading6FontSize != value) {
                    this.ReportPropertyChanging("Heading6FontSize");
                    _Heading6FontSize = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Heading6FontSize");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Heading6FontColor {
            get { return _Heading6FontColor; }
            set {
                if (_Heading6FontColor != value) {
                    this.ReportPropertyChanging("Heading6FontColor");
                    _Heading6FontColor = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Heading6FontColor");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Header {
            get { return _Header; }
            set {
                if (_Header != value) {
                    this.ReportPropertyChanging("Header");
                    // Nullable, like Footer and SignatureSheetInstructions, so clearing the header
                    // text to null is accepted.
                    _Header = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Header");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 HeaderHorizontalAlignmentId {
            get { return _HeaderHorizontalAlignmentId; }
            set {
                if (_HeaderHorizontalAlignmentId != value) {
                    this.ReportPropertyChanging("HeaderHorizontalAlignmentId");
                    // Alignment and visibility are held as integer ids with no validation against
                    // any range in these setters.
                    _HeaderHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HeaderHorizontalAlignmentId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 HeaderVisibilityId {
            get { return _HeaderVisibilityId; }
            set {
                if (_HeaderVisibilityId != value) {
                    this.ReportPropertyChanging("HeaderVisibilityId");
                    _HeaderVisibilityId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HeaderVisibilityId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Footer {
            get { return _Footer; }
            set {
                if (_Footer != value) {
                    this.ReportPropertyChanging("Footer");
                    _Footer = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Footer");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 FooterHorizontalAlignmentId {
            get { return _FooterHorizontalAlignmentId; }
            set {
                if (_FooterHorizontalAlignmentId != value) {
                    this.ReportPropertyChanging("FooterHorizontalAlignmentId");
                    _FooterHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("FooterHorizontalAlignmentId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 FooterVisibilityId {
            get { return _FooterVisibilityId; }
            set {
                if (_FooterVisibilityId != value) {
                    this.ReportPropertyChanging("FooterVisibilityId");
                    _FooterVisibilityId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("FooterVisibilityId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 StartPageNumber {
            get { return _StartPageNumber; }
            set {
                if (_StartPageNumber != value) {
                    this.ReportPropertyChanging("StartPageNumber");
                    _StartPageNumber = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartPageNumber");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 SignatureSheetType {
            get { return _SignatureSheetType; }
            set {
                if (_SignatureSheetType != value) {
                    this.ReportPropertyChanging("SignatureSheetType");
                    _SignatureSheetType = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SignatureSheetType");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String SignatureSheetInstructions {
            get { return _SignatureSheetInstructions; }
            set {
                if (_SignatureSheetInstructions != value) {
                    this.ReportPropertyChanging("SignatureSheetInstructions");
                    _SignatureSheetInstructions = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("SignatureSheetInstructions");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection")]
        public EntityCollection<PrivacyPolicySection> PrivacyPolicySections {
            // Returns the Entity Framework related collection for this end of the relationship.
            // The relationship manager hands back the same collection on each read, so the handler
            // attached in InitializeCollectionTracking stays in effect.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrivacyPolicySection>("BrightContracts.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection"); }
            set {
                // A null assignment is ignored. A non-null one is handed to
                // InitializeRelatedCollection, which installs a deserialised collection as this
                // end of the relationship.
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrivacyPolicySection>("BrightContracts.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicySection", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle")]
        public SectionNumberingStyle SectionNumberingStyle {
            // Reading goes through the EntityReference. Section rendering calls Parse on this
            // value directly, so the related style must be loaded or attached before any document
            // is built.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle").Value = value; }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<SectionNumberingStyle> SectionNumberingStyleReference {
            // Exposes the reference itself so callers can Load it or inspect its key without
            // reading Value.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle"); }
            set {
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStylePrivacyPolicy", "SectionNumberingStyle", value);
                }
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Run of spaces sliced by AddToTableOfContents to indent nested entries eight spaces per
        /// level below the second. Its length bounds the depth that indentation can reach before
        /// Substring throws.
        /// </summary>
        private const String Spaces = "                                                                                                                                                     ";
        #endregion
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivacyPolicy"/> class.
        /// </summary>
        public PrivacyPolicy() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivacyPolicy"/> class.
        /// </summary>
        public PrivacyPolicy(Entities context) {
            // Context has to be set before tracking is hooked up, because the AssociationChanged
            // handler reads Context.IsDisposed on every change.
            this.Context = context;
            // Tracking is attached before AddObject, so sections added to the collection
            // afterwards are reported through PrivacyPolicySectionAdded.
            this.InitializeCollectionTracking();
            // Adding to the PrivacyPolicies set puts this entity in the Added state, so it is
            // inserted on the next SaveChanges.
            context.PrivacyPolicies.AddObject(this);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void InitializeCollectionTracking() {
            // Each call adds another subscription, so calling this twice doubles every added and
            // removed notification.
            this.PrivacyPolicySections.AssociationChanged += new CollectionChangeEventHandler(this.PrivacyPolicySections_AssociationChanged);
        }
        #endregion
        #region Private Methods
        private void PrivacyPolicySections_AssociationChanged(Object sender, CollectionChangeEventArgs args) {
            // Once the context reports it is disposed, association changes raise no events at all.
            if (this.Context.IsDisposed) return;
            // Only Add and Remove actions are handled; a Refresh action from the collection passes
            // through without an event.
            if (args.Action == CollectionChangeAction.Add) {
                var section = args.Element as PrivacyPolicySection;
                // Only sections in the Added state are reported, so relationship fix-up for
                // sections loaded from the store, which arrive Unchanged, stays silent.
                if (section == null || section.EntityState != System.Data.EntityState.Added) return;
                if (this.PrivacyPolicySectionAdded != null) {
                    this.PrivacyPolicySectionAdded(this, new ItemEventArgs<PrivacyPolicySection>(section));
                }
            }
            else if (args.Action == CollectionChangeAction.Remove) {
                var section = args.Element as PrivacyPolicySection;
                // A section that is Deleted or Detached is leaving because of that state change,
                // so only a live section being moved out of the collection is reported.
                if (section == null || section.EntityState == System.Data.EntityState.Deleted || section.EntityState == System.Data.EntityState.Detached) return;
                if (this.PrivacyPolicySectionRemoved != null) {
                    this.PrivacyPolicySectionRemoved(this, new ItemEventArgs<PrivacyPolicySection>(section));
                }
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IEnumerable<PrivacyPolicySection> GetTopLevelSections() {
            // Filters the loaded collection in memory for sections without a ParentSectionId and
            // sorts them by Order. Sections not yet loaded do not appear.
            return this.PrivacyPolicySections.Where(e => !e.ParentSectionId.HasValue).OrderBy(e => e.Order);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public String CreateTemporaryXpsDocument(Boolean join = false) {
            // Passes no dispatcher, so nothing signals completion. Unless join is true, the
            // returned path may still be an empty file when this returns.
            return this.CreateTemporaryXpsDocument(null, null, join);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public String CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<String> dispatcherCallback, Boolean join = false) {
            // Path.GetTempFileName creates an empty file and returns its path. CreateXpsDocument
            // deletes that file before creating the XPS package under the same name.
            String tempFilePath = Path.GetTempFileName();
            this.CreateXpsDocument(tempFilePath, dispatcher, dispatcherCallback, join);
            // With join false the path is returned while the worker thread may still be writing,
            // so callers reading the file must join or wait for the dispatcher callback.
            return tempFilePath;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void CreateXpsDocument(String filePath, Boolean join = false) {
            // Convenience overload without a completion callback; the join flag behaves as in the
            // four-argument version.
            this.CreateXpsDocument(filePath, null, null, join);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void CreateXpsDocument(String filePath, Dispatcher dispatcher, Action<String> dispatcherCallback, Boolean join = false) {
            // Every WPF object here is created on a new thread, so the XAML parse, pagination and
            // XPS write all run on that thread. Its dispatcher is shut down at the end.
            Thread thread = new Thread(() => {
                // The converted page size and padding feed the logo box calculation. The same
                // conversions are repeated on the parsed document further down.
                Double paperWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Inch);
                Double paperHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Inch);
                var padding = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Inch),
                                            MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Inch),
                                            MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Inch),
                                            MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Inch));
                // The whole document is one XAML string parsed once at the end. Any section
                // Content appended must therefore be well-formed FlowDocument block XAML in the
                // presentation namespace.
                var documentBuilder = new StringBuilder();
                // The root declares the body font and a frozen foreground brush that paragraphs
                // inherit unless they set their own. The po namespace is declared so brushes and
                // images can carry po:Freeze.
                documentBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>", this.BodyFontFamilyName.ToXmlString(), this.BodyFontStretch, this.BodyFontWeight, this.BodyFontStyle, this.BodyFontSize, this.BodyFontColor);
                // Stays null unless a logo file is written. Afterwards it decides whether the
                // address paragraph is told the name is still missing, and whether a temporary
                // image must be deleted.
                String imageFilePath = null;
                if (this.IsCoverPageIncluded) {
                    // Context.Employer is dereferenced without a check, so a cover page requires
                    // the employer to be loaded.
                    Employer employer = this.Context.Employer;
                    // All four conditions must hold; LogoWidth and LogoHeight are nullable and
                    // their Value is read unguarded below, which these checks make possible.
                    if (this.IsEmployerLogoUsed && employer.Logo != null && employer.LogoWidth != null && employer.LogoHeight != null) {
                        // bitmap source scaling mode changes to lowerQuality if the source image is scaled below 96 dpi, thus embed image as designed dimensions to avoid smush
                        String mimeSubtype = StringUtilities.SubstringAfter(employer.LogoMimeType, "/");
                        // A new Guid gives each run its own file name, with the MIME subtype as
                        // extension, so concurrent generations do not overwrite each other's
                        // images.
                        String tempFileName = Guid.NewGuid().ToString() + "." + mimeSubtype;
                        imageFilePath = Path.Combine(Path.GetTempPath(), tempFileName);
                        // FileMode.Create truncates any existing file of that name; the using
                        // block closes the stream even if encoding throws.
                        using (var imageFileStream = new FileStream(imageFilePath, FileMode.Create)) {
                            // Re-encodes the logo in the same format where possible. "jpg",
                            // "jpeg" and "png" get matching encoders, and any other subtype is
                            // written as GIF under its original extension.
                            BitmapEncoder encoder = mimeSubtype == "jpg" || mimeSubtype == "jpeg" ? new JpegBitmapEncoder { QualityLevel = 95 } as BitmapEncoder
                                                  : mimeSubtype == "png" ? new PngBitmapEncoder() as BitmapEncoder
                                                  : new GifBitmapEncoder();
                            // BitmapFrame.Create decodes the stored logo bytes, and the selected
                            // encoder writes that single frame to the temporary file.
                            using (var logoStream = new MemoryStream(employer.Logo)) {
                                encoder.Frames.Add(BitmapFrame.Create(logoStream));
                                encoder.Save(imageFileStream);
                            }
                            imageFileStream.Close();
                        }
                        // The temporary image is registered with the context before sizing; the
                        // image is also deleted by this method after the XPS package is written.
                        this.Context.OnCreatedTemporaryFile(imageFilePath);
                        // The logo box is the full printable width by half the printable height.
                        // For example, an 816 by 1056 page with 96 pixel margins all round gives
                        // 624 by 432.
                        Double containerWidth = paperWidth - padding.Left - padding.Right;
                        Double containerHeight = (paperHeight - padding.Top - padding.Bottom) * 0.5;
                        Double logoWidth, logoHeight;
                        // Compares aspect ratios to find the limiting side; the cast keeps the
                        // ratio in floating point. A 400 by 200 logo (ratio 2) in the 624 by 432
                        // box (about 1.44) is width-limited. At scale 1 that gives a width of 624
                        // and a height of 200 * 624 / 400 = 312.
                        if ((Double)employer.LogoWidth.Value / employer.LogoHeight.Value >= containerWidth / containerHeight) {
                            logoWidth = containerWidth * this.EmployerLogoScale;
                            logoHeight = employer.LogoHeight.Value * logoWidth / employer.LogoWidth.Value;
                        }
                        else {
                            // Taller logos are height-limited. A 200 by 400 logo in the same box
                            // gets a height of 432 and a width of 200 * 432 / 400 = 216 at scale
                            // 1, keeping its proportions.
                            logoHeight = containerHeight * this.EmployerLogoScale;
                            logoWidth = employer.LogoWidth.Value * logoHeight / employer.LogoHeight.Value;
                        }
                        // Equal left and right margins centre the image in the printable width. In
                        // the tall example each side gets (624 - 216) * 0.5 = 204. A scale above 1
                        // makes these margins negative.
                        var employerLogoPadding = new Thickness((containerWidth - logoWidth) * 0.5, 0, (containerWidth - logoWidth) * 0.5, 0);
                        // The image is sized explicitly rather than stretched. CacheOption OnLoad
                        // makes the bitmap read the file fully when loaded, so the bitmap no
                        // longer needs the file open after loading.
                        documentBuilder.AppendFormat("<Paragraph><Image Width=\"{1}\" Height=\"{2}\" Margin=\"{3} {4} {5} {6}\" RenderOptions.BitmapScalingMode=\"HighQuality\" po:Freeze=\"True\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"{0}\" /></Image.Source></Image></Paragraph>", imageFilePath.ToXmlString(), logoWidth, logoHeight, employerLogoPadding.Left, employerLogoPadding.Top, employerLogoPadding.Right, employerLogoPadding.Bottom);
                    }
                    else {
                        // Without a logo, the trade name (or the name when the trade name is
                        // empty) becomes a centred heading-1 paragraph. Its FontSize attribute
                        // text is replaced by 1.25 times Heading1FontSize. If the formatted size
                        // text does not match, the replacement silently does nothing.
                        documentBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>", (!String.IsNullOrEmpty(this.Context.Employer.TradeName) ? this.Context.Employer.TradeName : this.Context.Employer.Name).ToXmlString(), this.GetTitleParagraphAttributes(1).Replace("FontSize=\"" + this.Heading1FontSize + "\"", "FontSize=\"" + this.Heading1FontSize * 1.25 + "\""));
                    }
                    // The policy's DisplayName follows as a centred title at normal heading-1
                    // size, whether or not a logo was drawn.
                    documentBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>", this.DisplayName.ToXmlString(), this.GetTitleParagraphAttributes(1));
                    if (this.IsAddressOnCoverPage) {
                        // Lines are joined with LineBreak elements. The flag is true exactly when
                        // the employer's legal name has not yet appeared, because either a logo
                        // replaced the text heading or the heading showed the trade name. The size
                        // is the smaller of Heading1FontSize and 1.5 times BodyFontSize, so body
                        // 12 and heading 24 give 18.
                        documentBuilder.AppendFormat("<Paragraph FontSize=\"{1}\" TextAlignment=\"Center\">{0}</Paragraph>", this.Context.Employer.GetNameAndAddress("<LineBreak />", imageFilePath != null || !String.IsNullOrEmpty(this.Context.Employer.TradeName)), Math.Min(this.Heading1FontSize, this.BodyFontSize * 1.5));
                    }
                }
                // Top-level indices start at zero. Each index list is handed to
                // SectionNumberingStyle.Parse to produce the label text written before the title.
                Int32 sectionNumber = 0;
                foreach (PrivacyPolicySection section in this.GetTopLevelSections()) {
                    // Each top-level section gets a fresh one-element list; AddSection extends
                    // copies of it by one index per level as it recurses.
                    this.AddSection(documentBuilder, section, new List<Int32> { sectionNumber++ });
                }
                // The root must be closed before parsing, since XamlReader.Parse needs a complete
                // document.
                documentBuilder.Append("</FlowDocument>");
                // Parsing here on the worker thread ties the FlowDocument to this thread's
                // dispatcher, which is why it is shut down afterwards.
                var finalDocument = (FlowDocument)XamlReader.Parse(documentBuilder.ToString());
                finalDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Inch);
                finalDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Inch);
                finalDocument.PagePadding = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Inch),
                                                          MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Inch),
                                                          MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Inch),
                                                          MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Inch));
                // ColumnSpacing is used unconverted as the gap in pixels.
                finalDocument.ColumnGap = this.ColumnSpacing;
                // The printable width minus all gaps is shared equally. For example, 816 - 96 - 96
                // = 624, and two columns with a 24 pixel gap give (624 - 24) / 2 = 300. With zero
                // columns the double division yields an infinite or NaN width rather than an
                // exception.
                finalDocument.ColumnWidth = (finalDocument.PageWidth - finalDocument.PagePadding.Left - finalDocument.PagePadding.Right - this.ColumnSpacing * (this.NumberOfColumns - 1)) / this.NumberOfColumns;
                // Any existing file is removed first, including the empty one from
                // GetTempFileName. If deletion throws, the worker returns at once, so no document
                // is written and the callback is never invoked.
                if (File.Exists(filePath)) {
                    try {
                        File.Delete(filePath);
                    }
                    catch {
                        return;
                    }
                }
                // XpsDocument with ReadWrite creates a new package at filePath. The writer pages
                // through a PrivacyPolicyDocumentPaginator built from the FlowDocument's own
                // paginator, this policy and its employer.
                using (var document = new XpsDocument(filePath, FileAccess.ReadWrite)) {
                    var writer = XpsDocument.CreateXpsDocumentWriter(document);
                    writer.Write(new PrivacyPolicyDocumentPaginator(((IDocumentPaginatorSource)finalDocument).DocumentPaginator, this, this.Context.Employer));
                    document.Close();
                }
                // The temporary logo is removed only after Write, because the Image source refers
                // to it while the document is paginated; a failure to delete is swallowed.
                if (imageFilePath != null) {
                    try {
                        File.Delete(imageFilePath);
                    }
                    catch {}
                }
                // Queuing an empty operation at SystemIdle and waiting for it lets all pending
                // higher-priority work, such as layout and rendering, finish before shutdown.
                finalDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(obj => null), null);  // wait till the document renders within Content
                // Ends this thread's dispatcher so the worker thread can finish.
                finalDocument.Dispatcher.InvokeShutdown();
                // Runs only when both a dispatcher and a callback are supplied. Invoke marshals
                // the callback with the output path to the caller's dispatcher and blocks the
                // worker until it returns.
                if (dispatcher != null && dispatcherCallback != null) dispatcher.Invoke(new Action(() => dispatcherCallback(filePath)));
            });
            // WPF requires an STA thread for the XAML parser and its document objects, and the
            // apartment must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // With join false the call returns immediately, and completion is visible only through
            // the callback.
            if (join) thread.Join();
        }
        /// <summary>
        /// Writes one entry per section, then recurses into children sorted by Order. Top-level
        /// entries use heading-2 styling and KeepWithNext, and deeper entries get a 7 pixel bottom
        /// margin instead.
        /// </summary>
        private void AddToTableOfContents(StringBuilder xamlBuilder, PrivacyPolicySection section, List<Int32> sectionNumbering) {
            // Indentation is (depth - 2) * 8 spaces, kept by xml:space preserve. Depth 2 gets
            // none, depth 3 gets 8 and depth 4 gets 16, while depth 1 skips the Substring entirely
            // because it would be negative.
            xamlBuilder.AppendFormat("<Paragraph {3}{4} TextAlignment=\"Left\" xml:space=\"preserve\">{2}{0}{1}</Paragraph>", this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(), section.Title.ToXmlString(), sectionNumbering.Count > 1 ? Spaces.Substring(0, (sectionNumbering.Count - 2) * 8) : null, sectionNumbering.Count == 1 ? this.GetTitleParagraphAttributes(2) : null, sectionNumbering.Count == 1 ? " KeepWithNext=\"True\"" : " Margin=\"0 0 0 7\"");
            Int32 subSectionNumber = 0;
            // Children are numbered from zero in Order sequence, each with a copy of its parent's
            // list plus its own index; for example, the third child of top-level index 1 gets [1,
            // 2].
            foreach (PrivacyPolicySection subSection in section.ChildSections.OrderBy(e => e.Order)) {
                this.AddToTableOfContents(xamlBuilder, subSection, new List<Int32>(sectionNumbering) {
                    subSectionNumber++
                });
            }
        }
        /// <summary>
        /// Appends the title paragraph and the stored XAML content, then recurses into ordered
        /// children unless doNotAddChildSections is set. The length of sectionNumbering is the
        /// depth and picks the heading style.
        /// </summary>
        private void AddSection(StringBuilder xamlBuilder, PrivacyPolicySection section, List<Int32> sectionNumbering, Boolean doNotAddChildSections = false) {
            // Every depth-1 title starts a new page through BreakPageBefore, and KeepWithNext
            // keeps each title on the page with the block that follows it.
            xamlBuilder.AppendFormat("<Paragraph KeepWithNext=\"true\" {2} TextAlignment=\"Left\"{3}>{0}{1}</Paragraph>", this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(), section.Title.ToXmlString(), this.GetTitleParagraphAttributes(sectionNumbering.Count), sectionNumbering.Count == 1 ? " BreakPageBefore=\"True\"" : "");
            if (section.Content != null) {
                // Content is appended raw, so it must already be FlowDocument blocks; the
                // section-creating methods here fill it from HtmlToXamlConverter output. A null
                // Content leaves the title alone.
                xamlBuilder.Append(section.Content);
            }
            // Each call has its own counter, so numbering restarts at zero under every parent.
            Int32 subSectionNumber = 0;
            if (!doNotAddChildSections) {
                foreach (PrivacyPolicySection subSection in section.ChildSections.OrderBy(e => e.Order)) {
                    this.AddSection(xamlBuilder, subSection, new List<Int32>(sectionNumbering) {
                        subSectionNumber++
                    });
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public FlowDocument GetSectionAsDocument(PrivacyPolicySection section) {
            // Rebuilds a section's index path by walking up ParentSection links. At each level it
            // counts the siblings that precede it in Order.
            List<Int32> sectionNumbering = new List<Int32>();
            PrivacyPolicySection currentSection = section;
            while (currentSection.ParentSection != null) {
                // TakeWhile counts the siblings before the current one; if the section is third
                // among its ordered siblings, 2 is added. A section not found among its parent's
                // children gets the full sibling count.
                sectionNumbering.Add(currentSection.ParentSection.ChildSections.OrderBy(e => e.Order).TakeWhile(e => e != currentSection).Count());
                // The loop ends at the first section whose ParentSection is null, which is then
                // treated as top level.
                currentSection = currentSection.ParentSection;
            }
            // At the top, the same count is taken over GetTopLevelSections, which filters on
            // ParentSectionId rather than the ParentSection navigation.
            sectionNumbering.Add(this.GetTopLevelSections().TakeWhile(e => e != currentSection).Count());
            // Indices were collected leaf first, so reversing gives root-first order; for example,
            // [2, 0] becomes [0, 2], the third child of the first top-level section.
            sectionNumbering.Reverse();
            var xamlBuilder = new StringBuilder();
            xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>", this.BodyFontFamilyName.ToXmlString(), this.BodyFontStretch, this.BodyFontWeight, this.BodyFontStyle, this.BodyFontSize, this.BodyFontColor);
            // Only the section itself is rendered, with its title styled for its real depth and
            // numbered as in the full document. A top-level section still carries BreakPageBefore.
            this.AddSection(xamlBuilder, section, sectionNumbering, true);
            xamlBuilder.Append("</FlowDocument>");
            var finalDocument = (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());
            finalDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Inch);
            finalDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Inch);
            finalDocument.PagePadding = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Inch));
            finalDocument.ColumnGap = this.ColumnSpacing;
            // Same column arithmetic as the full document, so a single section previews in the
            // policy's column layout.
            finalDocument.ColumnWidth = (finalDocument.PageWidth - finalDocument.PagePadding.Left - finalDocument.PagePadding.Right - this.ColumnSpacing * (this.NumberOfColumns - 1)) / this.NumberOfColumns;
            return finalDocument;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public FlowDocument GetOriginalSectionAsDocument(Int32 id) {
            // Renders a section's definition version by Id from the employer's XML definition as a
            // standalone one-column document. The caption in Tag marks it as the original content.
            var xmlDocument = new XmlDocument();
            // A null XmlResolver stops the parser from fetching external DTDs or entities
            // referenced by the definition text.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // The integer id is formatted into the XPath, which then matches by number anywhere in
            // the definition tree and returns the first match.
            XmlElement xeSection = xmlDocument.SelectSingleNode(String.Format("//PrivacyPolicySection[@Id = {0}]", id)) as XmlElement;
            // An unknown id returns null rather than a document.
            if (xeSection == null) return null;
            // Depth is the count of enclosing PrivacyPolicySection elements plus one, so an
            // element nested two levels deep gets Heading3 styling.
            Int32 level = xeSection.SelectNodes("ancestor::PrivacyPolicySection").Count + 1;
            // The root attributes are concatenated directly from the body settings. The title
            // carries no section number, and the Content element's text has variables replaced and
            // is converted from HTML to XAML on the fly; a missing Content element adds nothing
            // after the title.
            var finalDocument = (FlowDocument)XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" FontFamily=\"" + this.BodyFontFamilyName + "\" FontStretch=\"" + this.BodyFontStretch + "\" FontWeight=\"" + this.BodyFontWeight + "\" FontStyle=\"" + this.BodyFontStyle + "\" FontSize=\"" + this.BodyFontSize + "\"><FlowDocument.Foreground><SolidColorBrush Color=\"" + this.BodyFontColor + "\" po:Freeze=\"True\" /></FlowDocument.Foreground>" + "<Paragraph " + this.GetTitleParagraphAttributes(level) + " TextAlignment=\"Left\">" + xeSection.GetAttribute("Title").ToXmlString() + "</Paragraph>" + (xeSection.SelectSingleNode("Content") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText)) : null) + "</FlowDocument>");
            // Tag carries a caption built from the definition title for whatever displays this
            // document.
            finalDocument.Tag = xeSection.GetAttribute("Title") + " - Original Content";
            finalDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Inch);
            finalDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Inch);
            finalDocument.PagePadding = new Thickness(MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Inch),
                                                      MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Inch));
            // ColumnWidth spans the full printable width, so this document lays out in a single
            // column whatever NumberOfColumns says.
            finalDocument.ColumnWidth = finalDocument.PageWidth - finalDocument.PagePadding.Left - finalDocument.PagePadding.Right;
            return finalDocument;
        }
        /// <summary>
        /// Maps a depth to one of six heading styles and returns them as attribute text for a
        /// Paragraph start tag. Levels 1 to 5 map directly, and every other value, including 0,
        /// negatives and anything above 5, uses heading 6.
        /// </summary>
        private String GetTitleParagraphAttributes(Int32 level) {
            String fontFamily, fontStretch, fontWeight, fontStyle;
            Int32 fontSize;
            String color;
            if (level == 1) {
                fontFamily = this.Heading1FontFamilyName;
                fontStretch = this.Heading1FontStretch;
                fontWeight = this.Heading1FontWeight;
                fontStyle = this.Heading1FontStyle;
                fontSize = this.Heading1FontSize;
                color = this.Heading1FontColor;
            }
            else if (level == 2) {
                fontFamily = this.Heading2FontFamilyName;
                fontStretch = this.Heading2FontStretch;
                fontWeight = this.Heading2FontWeight;
                fontStyle = this.Heading2FontStyle;
                fontSize = this.Heading2FontSize;
                color = this.Heading2FontColor;
            }
            else if (level == 3) {
                fontFamily = this.Heading3FontFamilyName;
                fontStretch = this.Heading3FontStretch;
                fontWeight = this.Heading3FontWeight;
                fontStyle = this.Heading3FontStyle;
                fontSize = this.Heading3FontSize;
                color = this.Heading3FontColor;
            }
            else if (level == 4) {
                fontFamily = this.Heading4FontFamilyName;
                fontStretch = this.Heading4FontStretch;
                fontWeight = this.Heading4FontWeight;
                fontStyle = this.Heading4FontStyle;
                fontSize = this.Heading4FontSize;
                color = this.Heading4FontColor;
            }
            else if (level == 5) {
                fontFamily = this.Heading5FontFamilyName;
                fontStretch = this.Heading5FontStretch;
                fontWeight = this.Heading5FontWeight;
                fontStyle = this.Heading5FontStyle;
                fontSize = this.Heading5FontSize;
                color = this.Heading5FontColor;
            }
            else {
                fontFamily = this.Heading6FontFamilyName;
                fontStretch = this.Heading6FontStretch;
                fontWeight = this.Heading6FontWeight;
                fontStyle = this.Heading6FontStyle;
                fontSize = this.Heading6FontSize;
                color = this.Heading6FontColor;
            }
            // Only the family name goes through ToXmlString. The exact FontSize text formatted
            // here is what the cover page searches for when it enlarges the employer name.
            return String.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"", fontFamily.ToXmlString(), fontStretch, fontWeight, fontStyle, fontSize, color);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void Refresh() {
            // Unconditionally overwrites title, description and content of sections whose AdminId
            // is one of three fixed ids, taken from the current definition. Unlike Update, it
            // ignores dates and amendments, then clears IsFlagged.
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // Filters the loaded collection; sections with those ids but no matching definition
            // element are left untouched.
            foreach (PrivacyPolicySection section in this.PrivacyPolicySections.Where(e => e.AdminId == 32 || e.AdminId == 29 || e.AdminId == 30)) {
                XmlElement xeSection = xmlDocument.SelectSingleNode(String.Format("//PrivacyPolicySection[@Id = {0}]", section.AdminId)) as XmlElement;
                if (xeSection != null) {
                    // DateTime.Parse uses the current culture and throws on a missing or malformed
                    // DateLastUpdated attribute. A missing attribute gives an empty string here.
                    DateTime dateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    section.Title = xeSection.GetAttribute("Title");
                    section.Description = xeSection.GetAttribute("Description");
                    // Content[text()] matches only a Content element with a text child, so an
                    // empty element yields null content rather than converted empty text.
                    section.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText)) : null;
                    section.AdminDateLastUpdated = dateLastUpdated;
                    section.IsFlagged = false;
                    // Progress goes to the console for each refreshed section.
                    Console.WriteLine("Updated " + section.Title);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public Boolean IsRequiredAutomatedSectionSelected(IEnumerable<Int32> contentId) {
            // The ids are enumerated once into a list; the result is true if either 20 or 36 is
            // present, so [5, 36] gives true and an empty input gives false. A null argument
            // throws from ToList.
            List<Int32> Automated = contentId.ToList();
            if (Automated.Contains(20) || Automated.Contains(36)) {
                return true;
            }
            return false;
        }
        public Boolean IsAutomatedOption2SectionSelected(IEnumerable<Int32> contentId)
        {
            // True only for 36; 20 alone gives false here although it passes
            // IsRequiredAutomatedSectionSelected.
            List<Int32> Automated = contentId.ToList();
            // Option 2
            if (Automated.Contains(36))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public Boolean IsRequiredInternationalSectionSelected(IEnumerable<Int32> contentId)
        {
            // True when any one of 39, 40 or 41 is present, for example [7, 41].
            List<Int32> Track = contentId.ToList();
            if (Track.Contains(39) || Track.Contains(40) || Track.Contains(41))
            {
                return true;
            }
            return false;
        }
        public Boolean IsmorethanOneInternationPolicySelected(IEnumerable<Int32> contentId)
        {
            List<Int32> Track = contentId.ToList();
            // True for all three together, and for 39 with 40, 40 with 41 or 39 with 41.
            if (Track.Contains(39) && Track.Contains(40) && Track.Contains(41))
            {
                return true;
            }
            if (Track.Contains(39) && Track.Contains(40))
            {
                return true;
            }
            if (Track.Contains(40) && Track.Contains(41))
            {
                return true;
            }
            // [41, 39, 7] fails the first three tests and returns true here; [40] alone falls
            // through to false.
            if (Track.Contains(39) && Track.Contains(41))
            {
                return true;
            }
            return false;
        }
        public Boolean IsmoreThanOneAutomatedSelected(IEnumerable<Int32> contentId)
        {
            // Either id alone returns false, and repeated ids in the input change nothing because
            // only presence is tested.
            List<Int32> Automated = contentId.ToList();
            //  If selects OSH and OSH-O2 - invalid
            if (Automated.Contains(20) && Automated.Contains(36))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        internal void Populate(IEnumerable<Int32> additionalPrivacyPolicySectionIds) {
            // The ids extend the predicate with or terms, so ids 12 and 15 give
            // PrivacyPolicySection[@IsIncludedByDefault or @Id = 12 or @Id = 15]. The bare
            // @IsIncludedByDefault test is true whenever the attribute exists, whatever its value,
            // and an empty id list leaves only that test.
            String content = "PrivacyPolicySection[@IsIncludedByDefault" + additionalPrivacyPolicySectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // The path is relative and evaluated from the root element, so only matching top-level
            // elements are picked first.
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // AddSections reuses the same relative path against each added element, so a nested
            // section is included only when its parent element also matched.
            this.AddSections(null, xmlDocument.DocumentElement.SelectNodes(content), content);
        }
        /// <summary>
        /// Depth-first: each matching element becomes a section numbered from 1 among its siblings,
        /// then its own matching children are added beneath it before the next sibling.
        /// </summary>
        private void AddSections(PrivacyPolicySection parentSection, XmlNodeList xnlSections, String xpath) {
            // Order starts at 1 per call, so each parent's children are numbered independently.
            Int32 order = 1;
            foreach (XmlElement xeSection in xnlSections) {
                // ProcessVariables returns an empty string when nothing survives TrimHtml, and the
                // whitespace test below turns that into null content.
                String contentUnparsed = xeSection.SelectSingleNode("Content[text()]") != null ? this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                // Each section keeps the definition Id and DateLastUpdated so Update can match it
                // later. Int32.Parse and DateTime.Parse throw if either attribute is missing, and
                // the tracking switch is set for every section created this way.
                var section = new PrivacyPolicySection {
                    Title = xeSection.GetAttribute("Title"),
                    Description = xeSection.GetAttribute("Description"),
                    Content = String.IsNullOrWhiteSpace(contentUnparsed) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(contentUnparsed),
                    ParentSection = parentSection,
                    Order = order++,
                    AdminId = Int32.Parse(xeSection.GetAttribute("Id")),
                    AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated")),
                    DisableDateLastUpdatedTrackingOnNextSave = true
                };
                // Adding to the collection raises the AssociationChanged handler when tracking is
                // initialised; the recursion then passes this section as the parent of its
                // children.
                this.PrivacyPolicySections.Add(section);
                this.AddSections(section, xeSection.SelectNodes(xpath), xpath);
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void RefreshPrivacyPolicySectionDefintion() {
            // Replaces the employer's stored definition with the copy embedded in this assembly
            // under the named manifest resource. A missing resource yields a null stream, and
            // StreamReader throws on it.
            using (var streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Belvovan.IE.BrightContracts.Data.Resources.PrivacyPolicySectionsDefinition.xml"))) {
                this.Context.Employer.PrivacyPolicySectionsDefinition = streamReader.ReadToEnd();
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void Update() {
            // select sections in employee privacy policy where admin ids are not null
            // -> update title, description, content for non-flagged admin sections
            // -> select and add admin sections in definition which are flagged 'IsIncludedByDefault' and doesn't exist in employee privacy policy yet
            // -> select admin sections in definition with ids previously in employee privacy policy yet no longer in definition -> remove admin sections from employee privacy policy if they are not flagged updated, otherwise just remove admin id and date
            var xmlDocument = new XmlDocument();
            // A null resolver keeps the parser from resolving external DTDs or entities in the
            // stored definition.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // Only sections linked to the definition are visited; sections added by hand through
            // AddSection have a null AdminId.
            foreach (PrivacyPolicySection section in this.PrivacyPolicySections.Where(e => e.AdminId != null)) {
                XmlElement xeSection = xmlDocument.SelectSingleNode(String.Format("//PrivacyPolicySection[@Id = {0}]", section.AdminId)) as XmlElement;
                if (xeSection != null) {
                    DateTime dateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    // A section whose stored admin date is not older than the definition's is
                    // skipped. A null stored date makes the comparison false, so such a section is
                    // always processed.
                    if (section.AdminDateLastUpdated != null && section.AdminDateLastUpdated >= dateLastUpdated) continue;
                    // Amended sections keep the user's text and are only flagged as updateable.
                    // Their dates stay as they were, so they remain candidates on every later run.
                    if (section.IsAmended) {
                        section.IsUpdateable = true;
                        section.IsFlagged = true;
                    }
                    else {
                        section.Title = xeSection.GetAttribute("Title");
                        section.Description = xeSection.GetAttribute("Description");
                        // Unamended sections take the definition text, with variables replaced and
                        // converted to XAML, plus its date, and any earlier flag is cleared.
                        section.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText)) : null;
                        section.AdminDateLastUpdated = dateLastUpdated;
                        section.IsFlagged = false;
                        Console.WriteLine("Updated " + section.Title);
                    }
                }
            }
            // Additions and removals run only when the employer has recorded previous admin ids;
            // with none, only the in-place refresh above happens before the update is finished.
            if (this.Context.Employer.PreviousPrivacyPolicyAdminIds != null && this.Context.Employer.PreviousPrivacyPolicyAdminIds.Any()) {
                // With previous ids 3 and 8 the query becomes
                // //PrivacyPolicySection[@IsIncludedByDefault = 'true' and @Id != 3 and @Id != 8],
                // meaning default sections whose ids were not in the previous definition.
                String xpath = "//PrivacyPolicySection[@IsIncludedByDefault = 'true' and @Id != " + String.Join(" and @Id != ", this.Context.Employer.PreviousPrivacyPolicyAdminIds) + "]";
                XmlNodeList xnlRecentlyAddedAdminSections = xmlDocument.SelectNodes(xpath);
                if (xnlRecentlyAddedAdminSections != null && xnlRecentlyAddedAdminSections.Count > 0) {
                    foreach (XmlElement xeSection in xnlRecentlyAddedAdminSections) {
                        if (xeSection.ParentNode != null) {
                            PrivacyPolicySection parentSection;
                            // An element directly under the PrivacyPolicySectionsDefinition root
                            // becomes top level. Otherwise its parent must already exist in the
                            // policy by AdminId, or the element is skipped.
                            if (xeSection.ParentNode.Name != "PrivacyPolicySectionsDefinition") {
                                // SelectNodes returns document order, so a new parent added
                                // earlier in this loop is already in the collection when its new
                                // children are processed.
                                parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == Int32.Parse(((XmlElement)xeSection.ParentNode).GetAttribute("Id")));
                                if (parentSection == null) continue;
                            }
                            else {
                                parentSection = null;
                            }
                            String contentUnparsed = xeSection.SelectSingleNode("Content[text()]") != null ? this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                            // New sections go after existing siblings, with order set to the
                            // current sibling count plus one; three top-level sections give 4.
                            Int32 order = parentSection == null ? this.GetTopLevelSections().Count() + 1 : parentSection.ChildSections.Count + 1;
                            // These sections keep their definition Id and date so later runs of
                            // Update treat them like any other linked section.
                            var admin = new PrivacyPolicySection {
                                Title = xeSection.GetAttribute("Title"),
                                Description = xeSection.GetAttribute("Description"),
                                Content = String.IsNullOrWhiteSpace(contentUnparsed) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(contentUnparsed),
                                ParentSection = parentSection,
                                Order = order,
                                AdminId = Int32.Parse(xeSection.GetAttribute("Id")),
                                AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"))
                            };
                            this.PrivacyPolicySections.Add(admin);
                            Console.WriteLine("Added " + admin.Title);
                        }
                    }
                }
                // Previous ids that no longer match any element in the new definition. The Where
                // is deferred, so the XPath lookups run as the loop iterates.
                IEnumerable<Int32> idsRemoved = this.Context.Employer.PreviousPrivacyPolicyAdminIds.Where(id => xmlDocument.SelectSingleNode(String.Format("//PrivacyPolicySection[@Id = {0}]", id)) == null);
                foreach (Int32 id in idsRemoved) {
                    PrivacyPolicySection admin = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == id);
                    if (admin != null) {
                        // Amended sections survive as user sections with their admin link, date
                        // and flags cleared, so Update no longer touches them. Unamended ones are
                        // deleted through Delete with the context.
                        if (admin.IsAmended) {
                            admin.AdminDateLastUpdated = null;
                            admin.AdminId = null;
                            admin.IsFlagged = false;
                            admin.IsUpdateable = false;
                            Console.WriteLine("Demoted " + admin.Title);
                        }
                        else {
                            admin.Delete(this.Context);
                            Console.WriteLine("Deleted " + admin.Title);
                        }
                    }
                }
            }
            // Called after both branches, so the employer finishes the definition update even when
            // no previous ids were recorded.
            this.Context.Employer.FinishPrivacyPolicySectionsDefinitionUpdate();
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddSection(PrivacyPolicySection parentSection, String title) {
            // Siblings are found by reference comparison of ParentSection across the loaded
            // collection; a null parentSection selects sections at the top.
            IEnumerable<PrivacyPolicySection> siblings = this.PrivacyPolicySections.Where(e => e.ParentSection == parentSection);
            // Order is one past the largest sibling Order, so siblings at 1, 2 and 5 give 6; with
            // no siblings the new section gets 1.
            Int32 order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            // Marked IsAmended with no AdminId, so Update's refresh and removal passes, which
            // match on AdminId, never select it.
            var section = new PrivacyPolicySection {
                Title = title,
                Description = null,
                Content = null,
                ParentSection = parentSection,
                Order = order,
                AdminId = null,
                IsAmended = true
            };
            this.PrivacyPolicySections.Add(section);
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public void AddPredefinedSections(IEnumerable<Int32> additionalPrivacyPolicySectionIds, Boolean markAsUpdated) {
            // The leading @Id = -1 term gives the predicate a first operand for each appended or
            // term. Ids 4 and 9 give //PrivacyPolicySection[@Id = -1  or @Id = 4 or @Id = 9], and
            // an empty list selects nothing unless an element carries Id -1.
            String xpath = "//PrivacyPolicySection[@Id = -1 " + additionalPrivacyPolicySectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(this.Context.Employer.PrivacyPolicySectionsDefinition);
            // The // path searches the whole definition tree, so nested sections are found as well
            // as top-level ones.
            XmlNodeList xnlPredefinedSections = xmlDocument.DocumentElement.SelectNodes(xpath);
            foreach (XmlElement xeSection in xnlPredefinedSections) {
                // Elements arrive in document order, so a listed parent is added before its listed
                // children and is then found by AdminId instead of being added again.
                this.AddPredefinedSection(xeSection, markAsUpdated);
            }
        }
        private void AddPredefinedSection(XmlElement xeSection, Boolean markAsUpdated) {
            PrivacyPolicySection parentSection = null;
            // For an element nested in another section, the parent policy section is looked up by
            // AdminId. If absent, the parent element is added first, recursively up to the top,
            // and then looked up again.
            if (xeSection.ParentNode != null && xeSection.ParentNode.Name == "PrivacyPolicySection") {
                var xeParentSection = (XmlElement)xeSection.ParentNode;
                Int32 parentAdminId = Int32.Parse(xeParentSection.GetAttribute("Id"));
                parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == parentAdminId);
                if (parentSection == null) {
                    this.AddPredefinedSection(xeParentSection, markAsUpdated);
                    parentSection = this.PrivacyPolicySections.FirstOrDefault(e => e.AdminId == parentAdminId);
                }
            }
            IEnumerable<PrivacyPolicySection> siblings = this.PrivacyPolicySections.Where(e => e.ParentSection == parentSection);
            // Appends after the largest existing sibling Order, as in the public AddSection.
            Int32 order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            // Unlike Populate and Update, no AdminDateLastUpdated is stored. An element without an
            // Id gets a null AdminId, and date tracking is disabled exactly when markAsUpdated is
            // false.
            var section = new PrivacyPolicySection {
                Title = xeSection.GetAttribute("Title"),
                Description = xeSection.GetAttribute("Description"),
                Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(this.ProcessVariables(xeSection.SelectSingleNode("Content").InnerText)) : null,
                ParentSection = parentSection,
                Order = order,
                AdminId = xeSection.HasAttribute("Id") ? Int32.Parse(xeSection.GetAttribute("Id")) : (Int32?)null,
                DisableDateLastUpdatedTrackingOnNextSave = !markAsUpdated
            };
            // The new section joins the collection before any caller's next element is processed,
            // so later lookups by AdminId can find it as a parent.
            this.PrivacyPolicySections.Add(section);
        }
        /// <summary>
        /// Replaces each self-closing variable element in HTML content with the value of the named
        /// property, looked up on this policy first and otherwise on the employer.
        /// </summary>
        private String ProcessVariables(String content) {
            // Content that TrimHtml reduces to nothing returns an empty string, which the callers
            // treat as having no content.
            if (String.IsNullOrEmpty(StringUtilities.TrimHtml(content))) return String.Empty;
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // The pattern matches '<variable' through the first '/>' with no '>' in between, for
            // example <variable property="DisplayName" />; a variable tag written with a separate
            // closing tag is not matched.
            var regex = new Regex("\\<variable[^\\>]+\\/\\>");
            MatchCollection matches = regex.Matches(content);
            if (matches.Count > 0) {
                foreach (Match isolatedVariable in matches) {
                    // Each match is loaded on its own as a one-element XML document to read its
                    // property attribute; a match that is not well-formed XML makes LoadXml throw.
                    xmlDocument.LoadXml(isolatedVariable.Value);
                    XmlElement xeVariable = xmlDocument.DocumentElement;
                    Object propertyValue = this.GetPropertyValue(xeVariable.GetAttribute("property"));
                    // Null values become empty text, and dates use the pattern d MMMM, yyyy with
                    // the current culture's month names; other values use ToString. Replace
                    // substitutes every occurrence of an identical tag at once, so a repeated
                    // match later finds nothing left to replace.
                    content = content.Replace(isolatedVariable.Value, propertyValue == null ? "" : propertyValue is DateTime ? ((DateTime)propertyValue).ToString("d MMMM, yyyy") : propertyValue.ToString());
                }
            }
            return content;
        }
        private Object GetPropertyValue(String propertyName) {
            // GetProperty looks up a public instance or static property by exact, case-sensitive
            // name, starting with PrivacyPolicy. A name present on both types therefore resolves
            // to the policy.
            PropertyInfo predefPropInfo = typeof(PrivacyPolicy).GetProperty(propertyName);
            Object value = null;
            if (predefPropInfo != null) {
                value = predefPropInfo.GetValue(this, null);
            }
            else {
                // Names found on neither type give null, which ProcessVariables writes as empty
                // text; an empty property attribute also ends up here.
                predefPropInfo = typeof(Employer).GetProperty(propertyName);
                if (predefPropInfo != null) {
                    value = predefPropInfo.GetValue(this.Context.Employer, null);
                }
            }
            return value;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IQueryable<Employee> GetIgnorableEmployees() {
            // Composes a store query for employees with a policy date before DateLastUpdated who
            // have not ignored the policy since then. An employee with an earlier policy date and
            // a null ignore date is included; one who ignored after DateLastUpdated is not.
            return this.Context.Employees.Where(e => e.DateOfPrivacyPolicy != null && e.DateOfPrivacyPolicy.Value < this.DateLastUpdated && (e.DateLastIgnoredPrivacyPolicy == null || e.DateLastIgnoredPrivacyPolicy.Value < this.DateLastUpdated));
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IQueryable<Employee> GetUpdateableEmployees() {
            // The same filter plus !IsPrivacyPolicyOutOfDate, so its results are always a subset
            // of GetIgnorableEmployees.
            return this.Context.Employees.Where(e => e.DateOfPrivacyPolicy != null && e.DateOfPrivacyPolicy.Value < this.DateLastUpdated && (e.DateLastIgnoredPrivacyPolicy == null || e.DateLastIgnoredPrivacyPolicy.Value < this.DateLastUpdated) && !e.IsPrivacyPolicyOutOfDate);
        }
        #endregion
        #region IEntity Members
        /// <summary>
        /// Explicit IEntity implementation that exposes the Entity Framework state of this object
        /// under the interface.
        /// </summary>
        System.Data.EntityState IEntity.EntityState {
            get { return this.EntityState; }
        }
        #endregion
    }
}
