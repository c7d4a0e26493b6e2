/*
 * Holds the handbook entity for Entity Framework: page, font, header and footer settings plus a
 * tree of HandbookSection rows, and turns them into printable output. Rendering builds one XAML
 * string (an optional cover page, a contents list, then each section's stored XAML) and parses it
 * into a FlowDocument. On a dedicated STA thread it writes that document through
 * HandbookDocumentPaginator to an XPS file, and Archive stores such a file as an ArchivedHandbook.
 * Sections are seeded and refreshed from the employer's HandbookSectionsDefinition XML, whose HTML
 * content has its variable tags filled by reflection before conversion to XAML. Context must be
 * set, by the context constructor or directly, before tracking, rendering or syncing run.
 */
namespace Belvovan.IE.BrightContracts.Data {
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
    using System.Windows.Xps.Packaging;
    using System.Xml;
    using System.Xml.Serialization;
    using Belvovan.Utilities;
    using Belvovan.Windows.Documents;

    /// <summary>
    /// Maps to the BrightContracts.Handbook entity type. DataContract with IsReference = true makes
    /// the data contract serializer write a handbook reached through several paths once and refer
    /// back to it, rather than copying it or looping.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "Handbook")]
    [DataContract(IsReference = true)]
    public class Handbook : EntityObject, IEntityWithId, IEntity, IEntityWithContext, IHasCollectionTracking, IPageSetupObject, IPageSetupColumnsObject {
        #region Primitive Properties
    
        /// <summary>
        /// Entity key. Every scalar property below follows one pattern. The setter returns early on
        /// an equal value, so reassigning the current value never marks the entity modified.
        /// Otherwise ReportPropertyChanging runs before the field changes and ReportPropertyChanged
        /// after it, which is how EntityObject's change tracking records the original and new
        /// values. Keep that order in any hand-written setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public int Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    // For value types SetValidValue returns its argument unchanged, so only the
                    // two notifications around it affect tracking.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Stays 0 on a handbook that has not been given a key yet.
        /// </summary>
        private int _Id;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsSetup {
            get {
                return _IsSetup;
            }
            set {
                if (_IsSetup != value) {
                    ReportPropertyChanging("IsSetup");
                    _IsSetup = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSetup");
                }
            }
        }
        private bool _IsSetup;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public System.DateTime DateLastUpdated {
            get {
                return _DateLastUpdated;
            }
            set {
                if (_DateLastUpdated != value) {
                    ReportPropertyChanging("DateLastUpdated");
                    _DateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastUpdated");
                }
            }
        }
        /// <summary>
        /// Starts at DateTime.MinValue until something assigns it.
        /// </summary>
        private global::System.DateTime _DateLastUpdated;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsCoverPageIncluded {
            get {
                return _IsCoverPageIncluded;
            }
            set {
                if (_IsCoverPageIncluded != value) {
                    ReportPropertyChanging("IsCoverPageIncluded");
                    _IsCoverPageIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCoverPageIncluded");
                }
            }
        }
        /// <summary>
        /// New handbooks include a cover page unless told otherwise.
        /// </summary>
        private global::System.Boolean _IsCoverPageIncluded = true;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsEmployerLogoUsed {
            get {
                return _IsEmployerLogoUsed;
            }
            set {
                if (_IsEmployerLogoUsed != value) {
                    ReportPropertyChanging("IsEmployerLogoUsed");
                    _IsEmployerLogoUsed = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerLogoUsed");
                }
            }
        }
        private global::System.Boolean _IsEmployerLogoUsed = true;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double EmployerLogoScale {
            get {
                return _EmployerLogoScale;
            }
            set {
                if (_EmployerLogoScale != value) {
                    ReportPropertyChanging("EmployerLogoScale");
                    _EmployerLogoScale = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerLogoScale");
                }
            }
        }
        /// <summary>
        /// Defaults to full size, so a new handbook's logo fills its box until scaled down.
        /// </summary>
        private global::System.Double _EmployerLogoScale = 1.0;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string DisplayName {
            get {
                return _DisplayName;
            }
            set {
                if (_DisplayName != value) {
                    ReportPropertyChanging("DisplayName");
                    // Passing false makes SetValidValue throw a ConstraintException for null,
                    // because the column is non-nullable. The same applies to every string setter
                    // below that passes false.
                    _DisplayName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("DisplayName");
                }
            }
        }
        private string _DisplayName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsAddressOnCoverPage {
            get {
                return _IsAddressOnCoverPage;
            }
            set {
                if (_IsAddressOnCoverPage != value) {
                    ReportPropertyChanging("IsAddressOnCoverPage");
                    _IsAddressOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAddressOnCoverPage");
                }
            }
        }
        private global::System.Boolean _IsAddressOnCoverPage = true;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsHeaderOnCoverPage {
            get {
                return _IsHeaderOnCoverPage;
            }
            set {
                if (_IsHeaderOnCoverPage != value) {
                    ReportPropertyChanging("IsHeaderOnCoverPage");
                    _IsHeaderOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHeaderOnCoverPage");
                }
            }
        }
        private bool _IsHeaderOnCoverPage;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsFooterOnCoverPage {
            get {
                return _IsFooterOnCoverPage;
            }
            set {
                if (_IsFooterOnCoverPage != value) {
                    ReportPropertyChanging("IsFooterOnCoverPage");
                    _IsFooterOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFooterOnCoverPage");
                }
            }
        }
        private bool _IsFooterOnCoverPage;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int SectionNumberingStyleId {
            get {
                return _SectionNumberingStyleId;
            }
            set {
                if (_SectionNumberingStyleId != value) {
                    ReportPropertyChanging("SectionNumberingStyleId");
                    _SectionNumberingStyleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SectionNumberingStyleId");
                }
            }
        }
        private int _SectionNumberingStyleId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string BodyFontFamilyName {
            get {
                return _BodyFontFamilyName;
            }
            set {
                if (_BodyFontFamilyName != value) {
                    ReportPropertyChanging("BodyFontFamilyName");
                    _BodyFontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }
        private string _BodyFontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string BodyFontStretch {
            get {
                return _BodyFontStretch;
            }
            set {
                if (_BodyFontStretch != value) {
                    ReportPropertyChanging("BodyFontStretch");
                    _BodyFontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStretch");
                }
            }
        }
        private string _BodyFontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string BodyFontWeight {
            get {
                return _BodyFontWeight;
            }
            set {
                if (_BodyFontWeight != value) {
                    ReportPropertyChanging("BodyFontWeight");
                    _BodyFontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontWeight");
                }
            }
        }
        private string _BodyFontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string BodyFontStyle {
            get {
                return _BodyFontStyle;
            }
            set {
                if (_BodyFontStyle != value) {
                    ReportPropertyChanging("BodyFontStyle");
                    _BodyFontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStyle");
                }
            }
        }
        private string _BodyFontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int BodyFontSize {
            get {
                return _BodyFontSize;
            }
            set {
                if (_BodyFontSize != value) {
                    ReportPropertyChanging("BodyFontSize");
                    _BodyFontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BodyFontSize");
                }
            }
        }
        private int _BodyFontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string BodyFontColor {
            get {
                return _BodyFontColor;
            }
            set {
                if (_BodyFontColor != value) {
                    ReportPropertyChanging("BodyFontColor");
                    _BodyFontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontColor");
                }
            }
        }
        /// <summary>
        /// Black by default; each heading colour below has the same default.
        /// </summary>
        private global::System.String _BodyFontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading1FontFamilyName {
            get {
                return _Heading1FontFamilyName;
            }
            set {
                if (_Heading1FontFamilyName != value) {
                    ReportPropertyChanging("Heading1FontFamilyName");
                    _Heading1FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontFamilyName");
                }
            }
        }
        private string _Heading1FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading1FontStretch {
            get {
                return _Heading1FontStretch;
            }
            set {
                if (_Heading1FontStretch != value) {
                    ReportPropertyChanging("Heading1FontStretch");
                    _Heading1FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStretch");
                }
            }
        }
        private string _Heading1FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading1FontWeight {
            get {
                return _Heading1FontWeight;
            }
            set {
                if (_Heading1FontWeight != value) {
                    ReportPropertyChanging("Heading1FontWeight");
                    _Heading1FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontWeight");
                }
            }
        }
        private string _Heading1FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading1FontStyle {
            get {
                return _Heading1FontStyle;
            }
            set {
                if (_Heading1FontStyle != value) {
                    ReportPropertyChanging("Heading1FontStyle");
                    _Heading1FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStyle");
                }
            }
        }
        private string _Heading1FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading1FontSize {
            get {
                return _Heading1FontSize;
            }
            set {
                if (_Heading1FontSize != value) {
                    ReportPropertyChanging("Heading1FontSize");
                    _Heading1FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading1FontSize");
                }
            }
        }
        private int _Heading1FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading1FontColor {
            get {
                return _Heading1FontColor;
            }
            set {
                if (_Heading1FontColor != value) {
                    ReportPropertyChanging("Heading1FontColor");
                    _Heading1FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontColor");
                }
            }
        }
        private global::System.String _Heading1FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading2FontFamilyName {
            get {
                return _Heading2FontFamilyName;
            }
            set {
                if (_Heading2FontFamilyName != value) {
                    ReportPropertyChanging("Heading2FontFamilyName");
                    _Heading2FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontFamilyName");
                }
            }
        }
        private string _Heading2FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading2FontStretch {
            get {
                return _Heading2FontStretch;
            }
            set {
                if (_Heading2FontStretch != value) {
                    ReportPropertyChanging("Heading2FontStretch");
                    _Heading2FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontStretch");
                }
            }
        }
        private string _Heading2FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading2FontWeight {
            get {
                return _Heading2FontWeight;
            }
            set {
                if (_Heading2FontWeight != value) {
                    ReportPropertyChanging("Heading2FontWeight");
                    _Heading2FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontWeight");
                }
            }
        }
        private string _Heading2FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading2FontStyle {
            get {
                return _Heading2FontStyle;
            }
            set {
                if (_Heading2FontStyle != value) {
                    ReportPropertyChanging("Heading2FontStyle");
                    _Heading2FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontStyle");
                }
            }
        }
        private string _Heading2FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading2FontSize {
            get {
                return _Heading2FontSize;
            }
            set {
                if (_Heading2FontSize != value) {
                    ReportPropertyChanging("Heading2FontSize");
                    _Heading2FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading2FontSize");
                }
            }
        }
        private int _Heading2FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading2FontColor {
            get {
                return _Heading2FontColor;
            }
            set {
                if (_Heading2FontColor != value) {
                    ReportPropertyChanging("Heading2FontColor");
                    _Heading2FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading2FontColor");
                }
            }
        }
        private global::System.String _Heading2FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading3FontFamilyName {
            get {
                return _Heading3FontFamilyName;
            }
            set {
                if (_Heading3FontFamilyName != value) {
                    ReportPropertyChanging("Heading3FontFamilyName");
                    _Heading3FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontFamilyName");
                }
            }
        }
        private string _Heading3FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading3FontStretch {
            get {
                return _Heading3FontStretch;
            }
            set {
                if (_Heading3FontStretch != value) {
                    ReportPropertyChanging("Heading3FontStretch");
                    _Heading3FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontStretch");
                }
            }
        }
        private string _Heading3FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading3FontWeight {
            get {
                return _Heading3FontWeight;
            }
            set {
                if (_Heading3FontWeight != value) {
                    ReportPropertyChanging("Heading3FontWeight");
                    _Heading3FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontWeight");
                }
            }
        }
        private string _Heading3FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading3FontStyle {
            get {
                return _Heading3FontStyle;
            }
            set {
                if (_Heading3FontStyle != value) {
                    ReportPropertyChanging("Heading3FontStyle");
                    _Heading3FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontStyle");
                }
            }
        }
        private string _Heading3FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading3FontSize {
            get {
                return _Heading3FontSize;
            }
            set {
                if (_Heading3FontSize != value) {
                    ReportPropertyChanging("Heading3FontSize");
                    _Heading3FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading3FontSize");
                }
            }
        }
        private int _Heading3FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading3FontColor {
            get {
                return _Heading3FontColor;
            }
            set {
                if (_Heading3FontColor != value) {
                    ReportPropertyChanging("Heading3FontColor");
                    _Heading3FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading3FontColor");
                }
            }
        }
        private global::System.String _Heading3FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading4FontFamilyName {
            get {
                return _Heading4FontFamilyName;
            }
            set {
                if (_Heading4FontFamilyName != value) {
                    ReportPropertyChanging("Heading4FontFamilyName");
                    _Heading4FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontFamilyName");
                }
            }
        }
        private string _Heading4FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading4FontStretch {
            get {
                return _Heading4FontStretch;
            }
            set {
                if (_Heading4FontStretch != value) {
                    ReportPropertyChanging("Heading4FontStretch");
                    _Heading4FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontStretch");
                }
            }
        }
        private string _Heading4FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading4FontWeight {
            get {
                return _Heading4FontWeight;
            }
            set {
                if (_Heading4FontWeight != value) {
                    ReportPropertyChanging("Heading4FontWeight");
                    _Heading4FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontWeight");
                }
            }
        }
        private string _Heading4FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading4FontStyle {
            get {
                return _Heading4FontStyle;
            }
            set {
                if (_Heading4FontStyle != value) {
                    ReportPropertyChanging("Heading4FontStyle");
                    _Heading4FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontStyle");
                }
            }
        }
        private string _Heading4FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading4FontSize {
            get {
                return _Heading4FontSize;
            }
            set {
                if (_Heading4FontSize != value) {
                    ReportPropertyChanging("Heading4FontSize");
                    _Heading4FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading4FontSize");
                }
            }
        }
        private int _Heading4FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading4FontColor {
            get {
                return _Heading4FontColor;
            }
            set {
                if (_Heading4FontColor != value) {
                    ReportPropertyChanging("Heading4FontColor");
                    _Heading4FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading4FontColor");
                }
            }
        }
        private global::System.String _Heading4FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading5FontFamilyName {
            get {
                return _Heading5FontFamilyName;
            }
            set {
                if (_Heading5FontFamilyName != value) {
                    ReportPropertyChanging("Heading5FontFamilyName");
                    _Heading5FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontFamilyName");
                }
            }
        }
        private string _Heading5FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading5FontStretch {
            get {
                return _Heading5FontStretch;
            }
            set {
                if (_Heading5FontStretch != value) {
                    ReportPropertyChanging("Heading5FontStretch");
                    _Heading5FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontStretch");
                }
            }
        }
        private string _Heading5FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading5FontWeight {
            get {
                return _Heading5FontWeight;
            }
            set {
                if (_Heading5FontWeight != value) {
                    ReportPropertyChanging("Heading5FontWeight");
                    _Heading5FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontWeight");
                }
            }
        }
        private string _Heading5FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading5FontStyle {
            get {
                return _Heading5FontStyle;
            }
            set {
                if (_Heading5FontStyle != value) {
                    ReportPropertyChanging("Heading5FontStyle");
                    _Heading5FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontStyle");
                }
            }
        }
        private string _Heading5FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading5FontSize {
            get {
                return _Heading5FontSize;
            }
            set {
                if (_Heading5FontSize != value) {
                    ReportPropertyChanging("Heading5FontSize");
                    _Heading5FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading5FontSize");
                }
            }
        }
        private int _Heading5FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading5FontColor {
            get {
                return _Heading5FontColor;
            }
            set {
                if (_Heading5FontColor != value) {
                    ReportPropertyChanging("Heading5FontColor");
                    _Heading5FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading5FontColor");
                }
            }
        }
        private global::System.String _Heading5FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading6FontFamilyName {
            get {
                return _Heading6FontFamilyName;
            }
            set {
                if (_Heading6FontFamilyName != value) {
                    ReportPropertyChanging("Heading6FontFamilyName");
                    _Heading6FontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontFamilyName");
                }
            }
        }
        private string _Heading6FontFamilyName;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading6FontStretch {
            get {
                return _Heading6FontStretch;
            }
            set {
                if (_Heading6FontStretch != value) {
                    ReportPropertyChanging("Heading6FontStretch");
                    _Heading6FontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontStretch");
                }
            }
        }
        private string _Heading6FontStretch;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading6FontWeight {
            get {
                return _Heading6FontWeight;
            }
            set {
                if (_Heading6FontWeight != value) {
                    ReportPropertyChanging("Heading6FontWeight");
                    _Heading6FontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontWeight");
                }
            }
        }
        private string _Heading6FontWeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading6FontStyle {
            get {
                return _Heading6FontStyle;
            }
            set {
                if (_Heading6FontStyle != value) {
                    ReportPropertyChanging("Heading6FontStyle");
                    _Heading6FontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontStyle");
                }
            }
        }
        private string _Heading6FontStyle;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Heading6FontSize {
            get {
                return _Heading6FontSize;
            }
            set {
                if (_Heading6FontSize != value) {
                    ReportPropertyChanging("Heading6FontSize");
                    _Heading6FontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading6FontSize");
                }
            }
        }
        private int _Heading6FontSize;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Heading6FontColor {
            get {
                return _Heading6FontColor;
            }
            set {
                if (_Heading6FontColor != value) {
                    ReportPropertyChanging("Heading6FontColor");
                    _Heading6FontColor = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading6FontColor");
                }
            }
        }
        private global::System.String _Heading6FontColor = "#000000";
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Header {
            get {
                return _Header;
            }
            set {
                if (_Header != value) {
                    ReportPropertyChanging("Header");
                    // The true flag lets SetValidValue accept null, matching IsNullable = true on
                    // this column. The same holds for Footer and SignatureSheetInstructions.
                    _Header = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }
        private string _Header;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int HeaderHorizontalAlignmentId {
            get {
                return _HeaderHorizontalAlignmentId;
            }
            set {
                if (_HeaderHorizontalAlignmentId != value) {
                    ReportPropertyChanging("HeaderHorizontalAlignmentId");
                    _HeaderHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderHorizontalAlignmentId");
                }
            }
        }
        private int _HeaderHorizontalAlignmentId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int HeaderVisibilityId {
            get {
                return _HeaderVisibilityId;
            }
            set {
                if (_HeaderVisibilityId != value) {
                    ReportPropertyChanging("HeaderVisibilityId");
                    _HeaderVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderVisibilityId");
                }
            }
        }
        private int _HeaderVisibilityId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Footer {
            get {
                return _Footer;
            }
            set {
                if (_Footer != value) {
                    ReportPropertyChanging("Footer");
                    _Footer = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Footer");
                }
            }
        }
        private string _Footer;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int FooterHorizontalAlignmentId {
            get {
                return _FooterHorizontalAlignmentId;
            }
            set {
                if (_FooterHorizontalAlignmentId != value) {
                    ReportPropertyChanging("FooterHorizontalAlignmentId");
                    _FooterHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterHorizontalAlignmentId");
                }
            }
        }
        private int _FooterHorizontalAlignmentId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int FooterVisibilityId {
            get {
                return _FooterVisibilityId;
            }
            set {
                if (_FooterVisibilityId != value) {
                    ReportPropertyChanging("FooterVisibilityId");
                    _FooterVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterVisibilityId");
                }
            }
        }
        private int _FooterVisibilityId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int StartPageNumber {
            get {
                return _StartPageNumber;
            }
            set {
                if (_StartPageNumber != value) {
                    ReportPropertyChanging("StartPageNumber");
                    _StartPageNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartPageNumber");
                }
            }
        }
        private int _StartPageNumber;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int SignatureSheetType {
            get {
                return _SignatureSheetType;
            }
            set {
                if (_SignatureSheetType != value) {
                    ReportPropertyChanging("SignatureSheetType");
                    _SignatureSheetType = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SignatureSheetType");
                }
            }
        }
        private int _SignatureSheetType;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string SignatureSheetInstructions {
            get {
                return _SignatureSheetInstructions;
            }
            set {
                if (_SignatureSheetInstructions != value) {
                    ReportPropertyChanging("SignatureSheetInstructions");
                    _SignatureSheetInstructions = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SignatureSheetInstructions");
                }
            }
        }
        private string _SignatureSheetInstructions;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double PaperWidth {
            get {
                return _PaperWidth;
            }
            set {
                if (_PaperWidth != value) {
                    ReportPropertyChanging("PaperWidth");
                    _PaperWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperWidth");
                }
            }
        }
        private double _PaperWidth;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double PaperHeight {
            get {
                return _PaperHeight;
            }
            set {
                if (_PaperHeight != value) {
                    ReportPropertyChanging("PaperHeight");
                    _PaperHeight = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperHeight");
                }
            }
        }
        private double _PaperHeight;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsLandscape {
            get {
                return _IsLandscape;
            }
            set {
                if (_IsLandscape != value) {
                    ReportPropertyChanging("IsLandscape");
                    _IsLandscape = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLandscape");
                }
            }
        }
        private bool _IsLandscape;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double LeftMargin {
            get {
                return _LeftMargin;
            }
            set {
                if (_LeftMargin != value) {
                    ReportPropertyChanging("LeftMargin");
                    _LeftMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeftMargin");
                }
            }
        }
        private double _LeftMargin;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double TopMargin {
            get {
                return _TopMargin;
            }
            set {
                if (_TopMargin != value) {
                    ReportPropertyChanging("TopMargin");
                    _TopMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopMargin");
                }
            }
        }
        private double _TopMargin;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double RightMargin {
            get {
                return _RightMargin;
            }
            set {
                if (_RightMargin != value) {
                    ReportPropertyChanging("RightMargin");
                    _RightMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RightMargin");
                }
            }
        }
        private double _RightMargin;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double BottomMargin {
            get {
                return _BottomMargin;
            }
            set {
                if (_BottomMargin != value) {
                    ReportPropertyChanging("BottomMargin");
                    _BottomMargin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BottomMargin");
                }
            }
        }
        private double _BottomMargin;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int NumberOfColumns {
            get {
                return _NumberOfColumns;
            }
            set {
                if (_NumberOfColumns != value) {
                    ReportPropertyChanging("NumberOfColumns");
                    _NumberOfColumns = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfColumns");
                }
            }
        }
        private int _NumberOfColumns;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public double ColumnSpacing {
            get {
                return _ColumnSpacing;
            }
            set {
                if (_ColumnSpacing != value) {
                    ReportPropertyChanging("ColumnSpacing");
                    _ColumnSpacing = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ColumnSpacing");
                }
            }
        }
        private double _ColumnSpacing;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Child sections of this handbook at every depth, not only the top level. XmlIgnore and
        /// SoapIgnore keep it out of XML and SOAP serialization, while DataMember keeps it in data
        /// contract serialization.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HandbookHandbookSection", "HandbookSection")]
        public EntityCollection<HandbookSection> HandbookSections {
            get {
                // RelationshipManager hands back the collection for this association end.
                // InitializeCollectionTracking attaches its handler to that collection's
                // AssociationChanged event.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HandbookSection>("BrightContracts.HandbookHandbookSection", "HandbookSection");
            }
            set {
                // A null assignment is ignored. A non-null collection, such as one produced by
                // deserialization, is attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HandbookSection>("BrightContracts.HandbookHandbookSection", "HandbookSection", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "SectionNumberingStyleHandbook", "SectionNumberingStyle")]
        public SectionNumberingStyle SectionNumberingStyle {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleHandbook", "SectionNumberingStyle").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleHandbook", "SectionNumberingStyle").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<SectionNumberingStyle> SectionNumberingStyleReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleHandbook", "SectionNumberingStyle");
            }
            set {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleHandbook", "SectionNumberingStyle", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HorizontalAlignmentHandbook", "HorizontalAlignment")]
        public HorizontalAlignment HeaderHorizontalAlignment {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook", "HorizontalAlignment").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook", "HorizontalAlignment").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<HorizontalAlignment> HeaderHorizontalAlignmentReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook", "HorizontalAlignment");
            }
            set {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook", "HorizontalAlignment", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility")]
        public HeaderOrFooterVisibility HeaderVisibility {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<HeaderOrFooterVisibility> HeaderVisibilityReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility");
            }
            set {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook", "HeaderOrFooterVisibility", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HorizontalAlignmentHandbook1", "HorizontalAlignment")]
        public HorizontalAlignment FooterHorizontalAlignment {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook1", "HorizontalAlignment").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook1", "HorizontalAlignment").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<HorizontalAlignment> FooterHorizontalAlignmentReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook1", "HorizontalAlignment");
            }
            set {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentHandbook1", "HorizontalAlignment", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility")]
        public HeaderOrFooterVisibility FooterVisibility {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<HeaderOrFooterVisibility> FooterVisibilityReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility");
            }
            set {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityHandbook1", "HeaderOrFooterVisibility", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// A run of spaces from which AddToTableOfContents slices indentation with Substring.
        /// Substring throws ArgumentOutOfRangeException once the requested indent is longer than
        /// this constant.
        /// </summary>
        private const string Spaces = "                                                                                                                                                     ";

        /// <summary>
        /// Both events start with an empty delegate, so the handler can raise them without a null
        /// check. Subscribers see additions of new sections and removals of live ones.
        /// </summary>
        public event EventHandler<ItemEventArgs<HandbookSection>> HandbookSectionAdded = delegate { };
        public event EventHandler<ItemEventArgs<HandbookSection>> HandbookSectionRemoved = delegate { };

        /// <summary>
        /// The context every method here reads through: Employer, ArchivedHandbooks, Employees and
        /// IsDisposed. It is not set by materialization in this class, so a handbook built with the
        /// parameterless constructor needs it assigned.
        /// </summary>
        public Entities Context { get; set; }

        /// <summary>
        /// Parameterless constructor, as Entity Framework and the serializers require. It leaves
        /// Context null and collection tracking off, so InitializeCollectionTracking must only be
        /// called after Context is assigned.
        /// </summary>
        public Handbook() {}
        /// <summary>
        /// Context is assigned before tracking starts because the AssociationChanged handler reads
        /// Context.IsDisposed. The handbook is added to the Handbooks set last, so it enters the
        /// context as a new entity with tracking already attached.
        /// </summary>
        public Handbook(Entities context) {
            this.Context = context;
            this.InitializeCollectionTracking();
            context.Handbooks.AddObject(this);
        }
        /// <summary>
        /// Call this once per instance. Each call adds another subscription, and two subscriptions
        /// would raise every Added and Removed event twice.
        /// </summary>
        public void InitializeCollectionTracking() {
            HandbookSections.AssociationChanged += HandbookSections_AssociationChanged;
        }
        /// <summary>
        /// Turns collection changes into HandbookSectionAdded and HandbookSectionRemoved events. It
        /// does nothing once the context is disposed, so teardown of the context raises no events.
        /// </summary>
        private void HandbookSections_AssociationChanged(object sender, CollectionChangeEventArgs args) {
            if (Context.IsDisposed) {
                return;
            }

            if (args.Action == CollectionChangeAction.Add) {
                HandbookSection element = args.Element as HandbookSection;
                // Only sections in the Added state are reported. A section loaded from the store
                // joins the collection as Unchanged and is skipped, so loading a handbook does not
                // look like the user adding sections.
                if (element == null || element.EntityState != System.Data.EntityState.Added) {
                    return;
                }
                this.HandbookSectionAdded(this, new ItemEventArgs<HandbookSection>(element));
            }
            else if (args.Action == CollectionChangeAction.Remove) {
                HandbookSection element = args.Element as HandbookSection;
                // Removals caused by deleting or detaching a section are not reported. Only a
                // section that leaves the collection while still live raises
                // HandbookSectionRemoved.
                if (element == null || element.EntityState == System.Data.EntityState.Deleted || element.EntityState == System.Data.EntityState.Detached) {
                    return;
                }
                this.HandbookSectionRemoved(this, new ItemEventArgs<HandbookSection>(element));
            }
        }

        public IEnumerable<HandbookSection> GetTopLevelSections() {
            // Uses ParentSectionId, not ParentSection, to find roots, and sorts by Order
            // ascending; ties keep their collection order because OrderBy is stable. The query is
            // deferred, so every enumeration re-reads the current collection. CreateXpsDocument
            // enumerates it twice and relies on both passes giving the same order.
            return this.HandbookSections.Where(e => e.ParentSectionId == null).OrderBy(e => e.Order);
        }

        /// <summary>
        /// Stores the fully rendered handbook and a list of its sections as an ArchivedHandbook. It
        /// only adds objects to the context; the caller still has to save them.
        /// </summary>
        public void Archive() {
            // Skips the work when an archive already exists for the current DateLastUpdated.
            // Archiving twice without an update in between therefore stores one copy.
            if (Context.ArchivedHandbooks.Any(e => e.Date == this.DateLastUpdated)) {
                return;
            }

            // join: true blocks until the render thread finishes. Without it, ReadAllBytes could
            // read a file that is still empty or half written.
            string tempFileName = CreateTemporaryXpsDocument(join: true);

            ArchivedHandbook archivedHandbook = new ArchivedHandbook {
                Date = this.DateLastUpdated,
                BinaryContent = File.ReadAllBytes(tempFileName)
            };
            Context.ArchivedHandbooks.AddObject(archivedHandbook);
            // Records only each section's Id and Title, not its content. The content lives in the
            // stored XPS bytes.
            foreach (HandbookSection handbookSection in this.HandbookSections) {
                archivedHandbook.HandbookSections.Add(new ArchivedHandbookSection {
                    HandbookSectionId = handbookSection.Id,
                    Title = handbookSection.Title
                });
            }

            // A failed delete is ignored, so the archive is still added even if the temporary file
            // stays on disk.
            try { File.Delete(tempFileName); }
            catch { }
        }

        public string CreateTemporaryXpsDocument(bool join = false) {
            // With the default join: false this returns the file name at once, while the file may
            // still be being written on the render thread.
            return CreateTemporaryXpsDocument(null, null, join);
        }
        public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false) {
            // GetTempFileName creates an empty file under a unique name. CreateXpsDocument finds
            // that file present and deletes it before writing the package.
            string tempFileName = Path.GetTempFileName();
            CreateXpsDocument(tempFileName, dispatcher, dispatcherCallback, join);
            return tempFileName;
        }
        public void CreateXpsDocument(string filePath, bool join = false) {
            CreateXpsDocument(filePath, null, null, join);
        }
        /// <summary>
        /// All work runs inside the thread lambda, which reads this entity, its sections and
        /// Context.Employer from the new thread. When join is false, the caller learns of
        /// completion only through dispatcherCallback, and should not change the handbook until
        /// then.
        /// </summary>
        public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false) {
            Thread thread = new Thread(() => {
                // These converted sizes are used only to fit the logo. The FlowDocument page
                // settings are converted again further down.
                double paperWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Points);
                double paperHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Points);
                Thickness margin = new Thickness(
                    MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Points)
                );

                StringBuilder xamlBuilder = new StringBuilder();
                // The root element carries the body font settings, so every paragraph inherits
                // them unless it sets its own. po:Freeze makes the foreground brush immutable once
                // parsed.
                xamlBuilder.AppendFormat("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                    this.BodyFontFamilyName.ToXmlString(),
                    this.BodyFontStretch,
                    this.BodyFontWeight,
                    this.BodyFontStyle,
                    this.BodyFontSize,
                    this.BodyFontColor
                );
                // Stays null unless a logo file is written. Later a non-null value means the logo
                // was drawn, which switches the address flag and triggers deletion of the file.
                string tempLogoFileName = null;
                if (this.IsCoverPageIncluded) {
                    Employer employer = Context.Employer;
                    if (this.IsEmployerLogoUsed && employer.Logo != null && employer.LogoWidth.HasValue && employer.LogoHeight.HasValue) {

                        // The part of LogoMimeType after the slash is used both as the file
                        // extension and to choose the encoder.
                        string imageFormatExtension = employer.LogoMimeType.SubstringAfter("/");
                        // A GUID name keeps concurrent renders from writing the same logo file.
                        tempLogoFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + "." + imageFormatExtension);
                        using (FileStream stream = new FileStream(tempLogoFileName, FileMode.Create)) {
                            BitmapEncoder encoder;
                            switch (imageFormatExtension) {
                                case "png":
                                    // A value of png selects PNG encoding.
                                    encoder = new PngBitmapEncoder();
                                    break;
                                case "jpg":
                                    // A value of jpg selects JPEG encoding at quality 95.
                                    encoder = new JpegBitmapEncoder();
                                    ((JpegBitmapEncoder)encoder).QualityLevel = 95;
                                    break;
                                default:
                                    // Any other value is written as GIF.
                                    encoder = new GifBitmapEncoder();
                                    break;
                            }

                            // The stored bytes are decoded into one frame and re-encoded into the
                            // temporary file. Save must stay inside this using block, because the
                            // frame still reads from the memory stream.
                            using (MemoryStream ms = new MemoryStream(employer.Logo)) {
                                encoder.Frames.Add(BitmapFrame.Create(ms));
                                encoder.Save(stream);
                            }
                            stream.Close();
                        }
                        // Reports the temporary logo path to the context. The file itself is still
                        // deleted at the end of this render.
                        this.Context.OnCreatedTemporaryFile(tempLogoFileName);

                        // The logo box is the full content width and half the content height. For
                        // example, 600 by 800 content gives a 600 by 400 box, an aspect ratio of
                        // 1.5.
                        double initialWidth = paperWidth - margin.Left - margin.Right;
                        double initialHeight = (paperHeight - margin.Top - margin.Bottom) / 2;
                        double scaledImageWidth, scaledImageHeight;
                        // Compares aspect ratios to choose the limiting side. A 300 by 100 logo
                        // (ratio 3, at least 1.5) takes width 600 times the scale and height 100 ×
                        // 600 / 300 = 200. A 100 by 200 logo (ratio 0.5) takes height 400 times
                        // the scale and width 200.
                        if ((double)employer.LogoWidth.Value / (double)employer.LogoHeight.Value >= initialWidth / initialHeight) {
                            scaledImageWidth = initialWidth * this.EmployerLogoScale;
                            scaledImageHeight = employer.LogoHeight.Value * scaledImageWidth / employer.LogoWidth.Value;
                        }
                        else {
                            scaledImageHeight = initialHeight * this.EmployerLogoScale;
                            scaledImageWidth = employer.LogoWidth.Value * scaledImageHeight / employer.LogoHeight.Value;
                        }
                        // Equal left and right margins centre the image in the box. A 300-wide
                        // logo in a 600-wide box gets 150 on each side.
                        Thickness scaledImageMargin = new Thickness((initialWidth - scaledImageWidth) / 2, 0, (initialWidth - scaledImageWidth) / 2, 0);

                        // The image is referenced by its temporary path. CacheOption OnLoad makes
                        // BitmapImage read the whole file when it loads, so the file is no longer
                        // needed after the document is written.
                        xamlBuilder.AppendFormat("<Paragraph><Image Width=\"{1}\" Height=\"{2}\" Margin=\"{3} {4} {5} {6}\" RenderOptions.BitmapScalingMode=\"HighQuality\" po:Freeze=\"True\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"{0}\" /></Image.Source></Image></Paragraph>",
                            tempLogoFileName.ToXmlString(),
                            scaledImageWidth,
                            scaledImageHeight,
                            scaledImageMargin.Left,
                            scaledImageMargin.Top,
                            scaledImageMargin.Right,
                            scaledImageMargin.Bottom
                        );
                    }
                    else {
                        // Without a logo the cover shows the trade name, or the legal name when
                        // the trade name is empty. The size boost rewrites the exact FontSize="n"
                        // text that GetTitleParagraphAttributes produces, so changing that
                        // method's output format breaks this replacement silently. For example, 24
                        // becomes 30.
                        xamlBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>",
                            (!string.IsNullOrEmpty(this.Context.Employer.TradeName) ? this.Context.Employer.TradeName : this.Context.Employer.Name).ToXmlString(),
                            this.GetTitleParagraphAttributes(1).Replace("FontSize=\"" + this.Heading1FontSize + "\"", "FontSize=\"" + (this.Heading1FontSize * 1.25) + "\"")
                        );
                    }
                    // DisplayName follows at the plain heading 1 size, below the logo or name
                    // paragraph.
                    xamlBuilder.AppendFormat("<Paragraph {1} TextAlignment=\"Center\">{0}</Paragraph>",
                            this.DisplayName.ToXmlString(),
                            this.GetTitleParagraphAttributes(1)
                        );
                    if (this.IsAddressOnCoverPage) {
                        // The flag passed to GetNameAndAddress is true when the logo was drawn or
                        // a trade name was shown, that is, whenever the legal name is not already
                        // on the cover. The size is capped: with heading 1 at 24 and body at 12,
                        // Math.Min(24, 18) gives 18.
                        xamlBuilder.AppendFormat("<Paragraph FontSize=\"{1}\" TextAlignment=\"Center\">{0}</Paragraph>",
                            this.Context.Employer.GetNameAndAddress("<LineBreak />", tempLogoFileName != null || !string.IsNullOrEmpty(this.Context.Employer.TradeName)),
                            Math.Min(this.Heading1FontSize, this.BodyFontSize * 1.5)
                        );
                    }
                }

                // The contents list always starts on a new page and uses the heading 1 attributes
                // for its title.
                xamlBuilder.AppendFormat("<Paragraph {0} TextAlignment=\"Left\" BreakPageBefore=\"True\">Contents</Paragraph>",
                    this.GetTitleParagraphAttributes(1)
                );
                // Numbering lists are zero-based positions, not Order values. The first top-level
                // section gets { 0 }, and SectionNumberingStyle.Parse turns the list into the
                // printed label.
                int i = 0;
                foreach (HandbookSection handbookSection in this.GetTopLevelSections()) {
                    this.AddToTableOfContents(xamlBuilder, handbookSection, new List<int> { i++ });
                }
                // The counter restarts so body headings get the same numbers as their contents
                // entries, which holds only because both passes see the same order.
                i = 0;
                foreach (HandbookSection handbookSection in this.GetTopLevelSections()) {
                    this.AddSection(xamlBuilder, handbookSection, new List<int> { i++ });
                }
                // Sections' Content is stored XAML, appended verbatim, so parsing throws a
                // XamlParseException if any section holds markup that is not valid in the
                // presentation namespace.
                xamlBuilder.Append("</FlowDocument>");
                FlowDocument flowDocument = (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());
                // The page size and margins become the FlowDocument's page settings, so the
                // paginator cuts pages at this size.
                flowDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Points);
                flowDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Points);
                flowDocument.PagePadding = new Thickness(
                    MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Points),
                    MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Points)
                );
                flowDocument.ColumnGap = this.ColumnSpacing;
                // The content width minus the gaps, shared equally among the columns. With a page
                // 816 wide, margins of 96, 2 columns and spacing 24: (816 − 96 − 96 − 24) / 2 =
                // 300.
                flowDocument.ColumnWidth = (flowDocument.PageWidth - flowDocument.PagePadding.Left - flowDocument.PagePadding.Right - (this.ColumnSpacing * ((this.NumberOfColumns - 1)))) / this.NumberOfColumns;

                // An existing file at the target path is removed first. If it cannot be deleted,
                // the thread returns at once: no XPS is written and dispatcherCallback is not
                // called.
                if (File.Exists(filePath)) {
                    try {
                        File.Delete(filePath);
                    }
                    catch {
                        return;
                    }
                }

                using (XpsDocument document = new XpsDocument(filePath, FileAccess.ReadWrite)) {
                    // The FlowDocument paginator is wrapped in HandbookDocumentPaginator, which
                    // also receives this handbook and the employer, and the writer writes every
                    // page it yields.
                    XpsDocument.CreateXpsDocumentWriter(document).Write(new HandbookDocumentPaginator(((IDocumentPaginatorSource)flowDocument).DocumentPaginator, this, this.Context.Employer));
                    document.Close();
                }

                // Deleting the logo only after writing is required, because the image is loaded
                // while the pages are produced.
                if (tempLogoFileName != null) {
                    try { File.Delete(tempLogoFileName); }
                    catch { }
                }

                // An empty call at SystemIdle priority runs only after every queued item on this
                // thread's dispatcher has run. The dispatcher is then shut down, so the render
                // thread can end cleanly.
                flowDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
                flowDocument.Dispatcher.InvokeShutdown();

                if (dispatcher != null && dispatcherCallback != null) {
                    // Invoke is synchronous, so the render thread waits until the callback has run
                    // on the caller's dispatcher. The callback is skipped when either the
                    // dispatcher or the callback is null.
                    dispatcher.Invoke((Action)delegate { dispatcherCallback(filePath); });
                }
            });
            // WPF objects such as FlowDocument, XamlReader output and the XPS writer require a
            // single-threaded apartment, hence a dedicated STA thread rather than a pool thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // join makes the call synchronous. Otherwise the method returns as soon as the thread
            // starts.
            if (join) {
                thread.Join();
            }
        }
        /// <summary>
        /// Writes one contents paragraph per section, depth first. A top-level entry uses the
        /// heading 2 attributes with KeepWithNext, so it stays on the page with its first child.
        /// Deeper entries use body text with a 7 bottom margin and are indented by 8 × (depth − 2)
        /// spaces, which xml:space="preserve" keeps: depth 2 gets none, depth 3 gets 8 and depth 4
        /// gets 16.
        /// </summary>
        private void AddToTableOfContents(StringBuilder xamlBuilder, HandbookSection section, List<int> sectionNumbering) {
            xamlBuilder.AppendFormat("<Paragraph {3}{4} TextAlignment=\"Left\" xml:space=\"preserve\">{2}{0}{1}</Paragraph>",
                this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(),
                section.Title.ToXmlString(),
                sectionNumbering.Count > 1 ? Spaces.Substring(0, (sectionNumbering.Count - 2) * 8) : null,
                sectionNumbering.Count == 1 ? this.GetTitleParagraphAttributes(2) : null,
                sectionNumbering.Count == 1 ? @" KeepWithNext=""True""" : @" Margin=""0 0 0 7"""
            );
            int i = 0;
            // Children are ordered by Order but numbered by position, so Order values 1, 4, 9
            // still print as the first, second and third child. Each child gets a copy of the
            // parent's list plus its own index.
            foreach (HandbookSection childSection in section.ChildSections.OrderBy(e => e.Order)) {
                this.AddToTableOfContents(xamlBuilder, childSection, new List<int>(sectionNumbering) { i++ });
            }
        }
        /// <summary>
        /// Appends a section's title paragraph and stored XAML, then its children recursively. The
        /// heading level is the depth of the numbering list. KeepWithNext holds the title with the
        /// following content, and only top-level sections force a page break. doNotAddChildSections
        /// renders a single section alone.
        /// </summary>
        private void AddSection(StringBuilder xamlBuilder, HandbookSection section, List<int> sectionNumbering, bool doNotAddChildSections = false) {
            xamlBuilder.AppendFormat("<Paragraph KeepWithNext=\"true\" {2} TextAlignment=\"Left\"{3}>{0}{1}</Paragraph>",
                this.SectionNumberingStyle.Parse(sectionNumbering).ToXmlString(),
                section.Title.ToXmlString(),
                this.GetTitleParagraphAttributes(sectionNumbering.Count),
                sectionNumbering.Count == 1 ? " BreakPageBefore=\"True\"" : ""
            );
            // A null Content still yields the title paragraph. Non-null content is appended raw
            // and has to be a valid sequence of XAML blocks.
            if (section.Content != null) {
                xamlBuilder.Append(section.Content);
            }
            int i = 0;
            if (!doNotAddChildSections) {
                // Child numbering follows the same position-based rule as the contents list, so
                // body and contents labels agree.
                foreach (HandbookSection childSection in section.ChildSections.OrderBy(e => e.Order)) {
                    this.AddSection(xamlBuilder, childSection, new List<int>(sectionNumbering) { i++ });
                }
            }
        }
        /// <summary>
        /// Builds a stand-alone FlowDocument for one section, numbered as it would be in the full
        /// handbook. Children are left out. The section must belong to this handbook; otherwise the
        /// top-level position comes out as the count of all top-level sections.
        /// </summary>
        public FlowDocument GetSectionAsDocument(HandbookSection section) {
            List<int> sectionNumbering = new List<int>();
            HandbookSection currentSection = section;
            // Walks up to the root, recording the section's zero-based position among its siblings
            // at each level. For the second child of the third top-level section, the loop adds 1,
            // the top-level step adds 2, and the reversed list is { 2, 1 }.
            while (currentSection.ParentSection != null) {
                // Count() runs the query at once. If evaluation were deferred past the next line,
                // the lambda would see the reassigned currentSection.
                sectionNumbering.Add(currentSection.ParentSection.ChildSections.OrderBy(e => e.Order).TakeWhile(e => e != currentSection).Count());
                currentSection = currentSection.ParentSection;
            }
            sectionNumbering.Add(this.GetTopLevelSections().TakeWhile(e => e != currentSection).Count());
            // Positions are collected from the leaf upward, so reversing puts the top-level index
            // first, as Parse expects.
            sectionNumbering.Reverse();

            StringBuilder xamlBuilder = new StringBuilder();
            xamlBuilder.AppendFormat(
                "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                this.BodyFontFamilyName.ToXmlString(),
                this.BodyFontStretch,
                this.BodyFontWeight,
                this.BodyFontStyle,
                this.BodyFontSize,
                this.BodyFontColor
            );
            // The numbering list's length gives the heading level, so a nested section keeps its
            // nested heading style even when rendered alone.
            this.AddSection(xamlBuilder, section, sectionNumbering, true);
            xamlBuilder.Append("</FlowDocument>");
            FlowDocument flowDocument = (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());

            flowDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Points);
            flowDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Points);
            flowDocument.PagePadding = new Thickness(
                MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Points)
            );
            flowDocument.ColumnGap = this.ColumnSpacing;
            // Same page and column settings as the full render, so a previewed section wraps as it
            // would in print.
            flowDocument.ColumnWidth = (flowDocument.PageWidth - flowDocument.PagePadding.Left - flowDocument.PagePadding.Right - (this.ColumnSpacing * ((this.NumberOfColumns - 1)))) / this.NumberOfColumns;
            return flowDocument;
        }
        /// <summary>
        /// Renders the unedited definition of a predefined section, identified by its admin Id,
        /// from the employer's definition XML. It returns null when no element has that Id.
        /// </summary>
        public FlowDocument GetOriginalSectionAsDocument(int id) {
            XmlDocument sectionsDocument = new XmlDocument();
            // With no resolver, the XML loader fetches no external DTDs or entities while parsing
            // the definition.
            sectionsDocument.XmlResolver = null;
            sectionsDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            // The // path searches the whole definition tree, so the id is found at any depth.
            XmlElement xeSection = sectionsDocument.SelectSingleNode(string.Format(@"//HandbookSection[@Id = {0}]", id)) as XmlElement;
            if (xeSection == null) {
                return null;
            }

            // The level is one more than the number of HandbookSection ancestors, so a root-level
            // element gets level 1 and heading 1 styling.
            int sectionLevel = xeSection.SelectNodes("ancestor::HandbookSection").Count + 1;

            // The definition stores HTML, which has its variable tags filled and is converted to
            // XAML here, unlike the stored sections whose Content is already XAML. An element
            // without a Content child yields the title only.
            FlowDocument flowDocument = (FlowDocument)XamlReader.Parse(string.Format(
                "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:po=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/options\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\"><FlowDocument.Foreground><SolidColorBrush Color=\"{5}\" po:Freeze=\"True\" /></FlowDocument.Foreground>",
                this.BodyFontFamilyName,
                this.BodyFontStretch,
                this.BodyFontWeight,
                this.BodyFontStyle,
                this.BodyFontSize,
                this.BodyFontColor
            )
            + string.Format("<Paragraph {1} TextAlignment=\"Left\">{0}</Paragraph>",
                    xeSection.GetAttribute("Title").ToXmlString(),
                    GetTitleParagraphAttributes(sectionLevel)
            )
            + (xeSection.SelectSingleNode("Content") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null)
            + "</FlowDocument>");
            // Tag carries a display caption built from the section title.
            flowDocument.Tag = xeSection.GetAttribute("Title") + " - Original Content";

            flowDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(this.PaperWidth, 96, MeasurementUnit.Points);
            flowDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(this.PaperHeight, 96, MeasurementUnit.Points);
            flowDocument.PagePadding = new Thickness(
                MeasurementUnitUtilities.ConvertToPixels(this.LeftMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.TopMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.RightMargin, 96, MeasurementUnit.Points),
                MeasurementUnitUtilities.ConvertToPixels(this.BottomMargin, 96, MeasurementUnit.Points)
            );
            // The column width spans the whole content area, so this preview always lays out as a
            // single column.
            flowDocument.ColumnWidth = flowDocument.PageWidth - flowDocument.PagePadding.Left - flowDocument.PagePadding.Right;
            return flowDocument;
        }
        /// <summary>
        /// Returns the attribute text for a heading paragraph at the given level. Levels 1 to 5 use
        /// their own settings, and every other value, including 6, deeper levels, 0 or negatives,
        /// uses heading 6.
        /// </summary>
        private string GetTitleParagraphAttributes(int level) {
            string fontFamilyName, fontStretch, fontWeight, fontStyle, fontColor;
            int fontSize;
            if (level == 1) {
                fontFamilyName = this.Heading1FontFamilyName;
                fontStretch = this.Heading1FontStretch;
                fontWeight = this.Heading1FontWeight;
                fontStyle = this.Heading1FontStyle;
                fontSize = this.Heading1FontSize;
                fontColor = this.Heading1FontColor;
            }
            else if (level == 2) {
                fontFamilyName = this.Heading2FontFamilyName;
                fontStretch = this.Heading2FontStretch;
                fontWeight = this.Heading2FontWeight;
                fontStyle = this.Heading2FontStyle;
                fontSize = this.Heading2FontSize;
                fontColor = this.Heading2FontColor;
            }
            else if (level == 3) {
                fontFamilyName = this.Heading3FontFamilyName;
                fontStretch = this.Heading3FontStretch;
                fontWeight = this.Heading3FontWeight;
                fontStyle = this.Heading3FontStyle;
                fontSize = this.Heading3FontSize;
                fontColor = this.Heading3FontColor;
            }
            else if (level == 4) {
                fontFamilyName = this.Heading4FontFamilyName;
                fontStretch = this.Heading4FontStretch;
                fontWeight = this.Heading4FontWeight;
                fontStyle = this.Heading4FontStyle;
                fontSize = this.Heading4FontSize;
                fontColor = this.Heading4FontColor;
            }
            else if (level == 5) {
                fontFamilyName = this.Heading5FontFamilyName;
                fontStretch = this.Heading5FontStretch;
                fontWeight = this.Heading5FontWeight;
                fontStyle = this.Heading5FontStyle;
                fontSize = this.Heading5FontSize;
                fontColor = this.Heading5FontColor;
            }
            else {
                fontFamilyName = this.Heading6FontFamilyName;
                fontStretch = this.Heading6FontStretch;
                fontWeight = this.Heading6FontWeight;
                fontStyle = this.Heading6FontStyle;
                fontSize = this.Heading6FontSize;
                fontColor = this.Heading6FontColor;
            }
            // The caller on the cover page searches this output for the exact text FontSize="n",
            // so this format string and that replacement must change together.
            return string.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"",
                fontFamilyName.ToXmlString(),
                fontStretch,
                fontWeight,
                fontStyle,
                fontSize,
                fontColor
            );
        }

        internal void Populate(IEnumerable<int> additionalHandbookSectionIds) {
            string xpath = @"HandbookSection[@IsIncludedByDefault" + additionalHandbookSectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            XmlDocument sectionsDocument = new XmlDocument();
            sectionsDocument.XmlResolver = null;
            sectionsDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            // The search starts at the document element, so only root sections are picked here;
            // AddSections applies the same path level by level.
            AddSections(null, sectionsDocument.DocumentElement.SelectNodes(xpath), xpath);
        }
        /// <summary>
        /// Creates one HandbookSection per matching element and recurses with the same relative
        /// path. A child is therefore reached only if its parent was selected, and Order restarts
        /// at 1 in each sibling group.
        /// </summary>
        private void AddSections(HandbookSection parentSection, XmlNodeList xnlSections, string xpath) {
            int i = 1;
            foreach (XmlElement xeSection in xnlSections) {
                // Content[text()] requires the Content element to have a text node.
                // Whitespace-only HTML then becomes a null Content, through the IsNullOrWhiteSpace
                // check below.
                string html = xeSection.SelectSingleNode("Content[text()]") != null ? ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                // int.Parse and DateTime.Parse throw when Id or DateLastUpdated is missing,
                // because GetAttribute returns an empty string.
                // DisableDateLastUpdatedTrackingOnNextSave is set on each seeded section.
                HandbookSection newHandbookSection = new HandbookSection {
                    Title = xeSection.GetAttribute("Title"),
                    Description = xeSection.GetAttribute("Description"),
                    Content = string.IsNullOrWhiteSpace(html) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(html, false),
                    ParentSection = parentSection,
                    Order = i++,
                    AdminId = int.Parse(xeSection.GetAttribute("Id")),
                    AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated")),
                    DisableDateLastUpdatedTrackingOnNextSave = true
                };
                // Adding the section to the collection raises AssociationChanged, so subscribers
                // to HandbookSectionAdded see each seeded section, since it is in the Added state.
                this.HandbookSections.Add(newHandbookSection);

                // The parent is created and added first, so each child can point at it through
                // ParentSection.
                this.AddSections(newHandbookSection, xeSection.SelectNodes(xpath), xpath);
            }
        }
        /// <summary>
        /// Brings the handbook in line with a newer definition in three passes: refresh linked
        /// sections, add newly default sections, and drop or demote sections whose definition
        /// disappeared. It ends by calling FinishHandbookSectionsDefinitionUpdate on the employer.
        /// </summary>
        public void Update() {
            XmlDocument sectionsDocument = new XmlDocument();
            sectionsDocument.XmlResolver = null;
            sectionsDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);

            // Only sections linked to a definition element, those with a non-null AdminId, are
            // refreshed. Sections created by the user keep a null AdminId and are never touched.
            foreach (HandbookSection handbookSection in this.HandbookSections.Where(e => e.AdminId != null)) {
                XmlElement xeSection = sectionsDocument.SelectSingleNode(string.Format(@"//HandbookSection[@Id = {0}]", handbookSection.AdminId.Value)) as XmlElement;
                if (xeSection != null) {
                    DateTime dateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
                    // A section already at or past the definition's date is skipped. A null local
                    // date counts as older, so the section is refreshed.
                    if (handbookSection.AdminDateLastUpdated.HasValue && handbookSection.AdminDateLastUpdated.Value >= dateLastUpdated) {
                        continue;
                    }
                    // A section the user has amended keeps its text. It is only flagged and marked
                    // updateable, leaving the choice to whoever reviews it.
                    if (handbookSection.IsAmended) {
                        handbookSection.IsUpdateable = true;
                        handbookSection.IsFlagged = true;
                    }
                    else {
                        // An unamended section is overwritten from the definition and its date
                        // advanced. This stops it from refreshing again until the definition's
                        // date moves.
                        handbookSection.Title = xeSection.GetAttribute("Title");
                        handbookSection.Description = xeSection.GetAttribute("Description");
                        handbookSection.Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null;
                        handbookSection.AdminDateLastUpdated = dateLastUpdated;
                        handbookSection.IsFlagged = false;
                        Console.WriteLine("Updated " + handbookSection.Title);
                    }
                }
            }

            // The later passes need the employer's previous list of admin ids, and are skipped
            // when that list is null or empty.
            if (Context.Employer.PreviousHandbookAdminIds != null && Context.Employer.PreviousHandbookAdminIds.Any()) {
                // Finds default sections whose ids were not in the previous list, that is, newly
                // introduced ones. For previous ids 3 and 7 the path is
                // //HandbookSection[@IsIncludedByDefault = 'true' and @Id != 3 and @Id != 7].
                string xpath = "//HandbookSection[@IsIncludedByDefault = 'true' and @Id != " + string.Join(@" and @Id != ", Context.Employer.PreviousHandbookAdminIds) + "]";
                XmlNodeList xnlPredefinedSections = sectionsDocument.SelectNodes(xpath);
                if (xnlPredefinedSections != null && xnlPredefinedSections.Count > 0) {
                    foreach (XmlElement xeSection in xnlPredefinedSections) {
                        if (xeSection.ParentNode != null) {
                            HandbookSection parentSection;
                            // An element directly under the root becomes a top-level section.
                            // Otherwise the local section linked to the parent element's Id
                            // becomes the parent, and the element is skipped when that parent is
                            // not in this handbook.
                            if (xeSection.ParentNode.Name == "HandbookSectionsDefinition") {
                                parentSection = null;
                            }
                            else {
                                // Matches come back in document order, so a new parent is added
                                // before its new child and is found here in the same pass.
                                parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == int.Parse(((XmlElement)xeSection.ParentNode).GetAttribute("Id")));
                                if (parentSection == null) {
                                    continue;
                                }
                            }
                            string html = xeSection.SelectSingleNode("Content[text()]") != null ? ProcessVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
                            // A new section goes after its existing siblings. With 4 top-level
                            // sections it gets Order 5, and under a parent with 2 children it gets
                            // 3.
                            int order = parentSection == null ? this.GetTopLevelSections().Count() + 1 : parentSection.ChildSections.Count + 1;
                            HandbookSection newHandbookSection = new HandbookSection {
                                Title = xeSection.GetAttribute("Title"),
                                Description = xeSection.GetAttribute("Description"),
                                Content = string.IsNullOrWhiteSpace(html) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(html, false),
                                ParentSection = parentSection,
                                Order = order,
                                AdminId = int.Parse(xeSection.GetAttribute("Id")),
                                AdminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"))
                            };
                            this.HandbookSections.Add(newHandbookSection);
                            Console.WriteLine("Added " + newHandbookSection.Title);
                        }
                    }
                }

                // Previous ids that no longer appear anywhere in the definition mark sections the
                // definition dropped.
                foreach (int id in Context.Employer.PreviousHandbookAdminIds.Where(e => sectionsDocument.SelectSingleNode(string.Format(@"//HandbookSection[@Id = {0}]", e)) == null)) {
                    HandbookSection handbookSection = HandbookSections.FirstOrDefault(e => e.AdminId == id);
                    if (handbookSection != null) {
                        // Amended sections are kept but unlinked: clearing AdminId turns them into
                        // user sections, which later updates ignore.
                        if (handbookSection.IsAmended) {
                            handbookSection.AdminDateLastUpdated = null;
                            handbookSection.AdminId = null;
                            handbookSection.IsFlagged = false;
                            handbookSection.IsUpdateable = false;
                            Console.WriteLine("Demoted " + handbookSection.Title);
                        }
                        else {
                            // Unamended sections are deleted through the section's own Delete with
                            // this context.
                            handbookSection.Delete(this.Context);
                            Console.WriteLine("Deleted " + handbookSection.Title);
                        }
                    }
                }
            }

            // Called at the end whether or not the second and third passes ran.
            Context.Employer.FinishHandbookSectionsDefinitionUpdate();
        }

        /// <summary>
        /// Adds an empty section created by the user under parentSection, or at the top level when
        /// it is null. It is marked amended with no AdminId, so Update never overwrites it.
        /// </summary>
        public void AddSection(HandbookSection parentSection, string title) {
            IEnumerable<HandbookSection> siblings = HandbookSections.Where(e => e.ParentSection == parentSection);
            // Order is one past the highest among siblings, not the sibling count. Siblings with
            // Order 1, 2 and 5 give the new section 6, and an empty level gives 1.
            int order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            HandbookSection newHandbookSection = new HandbookSection {
                Title = title,
                Description = null,
                Content = null,
                ParentSection = parentSection,
                Order = order,
                AdminId = null,
                IsAmended = true
            };
            this.HandbookSections.Add(newHandbookSection);
        }

        /// <summary>
        /// Adds chosen predefined sections by admin id, bringing in missing ancestors as needed.
        /// markAsUpdated decides whether the next save records them as updated.
        /// </summary>
        public void AddPredefinedSections(IEnumerable<int> additionalHandbookSectionIds, bool markAsUpdated) {
            // The -1 term gives the predicate a first operand, so each id can be appended as an or
            // clause. For ids 4 and 8 the path is //HandbookSection[@Id = -1 or @Id = 4 or @Id =
            // 8], and an empty list matches only an Id of -1.
            string xpath = @"//HandbookSection[@Id = -1 " + additionalHandbookSectionIds.Aggregate("", (current, id) => current + " or @Id = " + id) + "]";
            XmlDocument sectionsDocument = new XmlDocument();
            sectionsDocument.XmlResolver = null;
            sectionsDocument.LoadXml(Context.Employer.HandbookSectionsDefinition);
            foreach (XmlElement xeSection in sectionsDocument.DocumentElement.SelectNodes(xpath)) {
                this.AddPredefinedSection(xeSection, markAsUpdated);
            }
        }
        /// <summary>
        /// Adds one definition element as a section, after making sure its parent chain exists
        /// locally.
        /// </summary>
        private void AddPredefinedSection(XmlElement xeSection, bool markAsUpdated) {
            HandbookSection parentSection = null;
            // Only a HandbookSection parent counts. An element under the root element gets a null
            // parent and lands at the top level.
            if (xeSection.ParentNode != null && xeSection.ParentNode.Name == "HandbookSection") {
                XmlElement xeParentSection = (XmlElement)xeSection.ParentNode;
                int parentAdminId = int.Parse(xeParentSection.GetAttribute("Id"));
                parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == parentAdminId);
                if (parentSection == null) {
                    // A missing parent is added first, recursively up the tree, then looked up
                    // again by its admin id so the child can attach to it.
                    this.AddPredefinedSection(xeParentSection, markAsUpdated);
                    parentSection = HandbookSections.FirstOrDefault(e => e.AdminId == parentAdminId);
                }
            }
            IEnumerable<HandbookSection> siblings = HandbookSections.Where(e => e.ParentSection == parentSection);
            // Order is the highest sibling Order plus one, or 1 for the first child, so the
            // section lands after existing siblings.
            int order = siblings.Any() ? siblings.Max(e => e.Order) + 1 : 1;
            // AdminId is null when the element has no Id attribute. AdminDateLastUpdated is not
            // set, which makes the first pass of Update treat the section as older than the
            // definition.
            HandbookSection newHandbookSection = new HandbookSection {
                Title = xeSection.GetAttribute("Title"),
                Description = xeSection.GetAttribute("Description"),
                Content = xeSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(ProcessVariables(xeSection.SelectSingleNode("Content").InnerText), false) : null,
                ParentSection = parentSection,
                Order = order,
                AdminId = !xeSection.HasAttribute("Id") ? null : (int?)int.Parse(xeSection.GetAttribute("Id")),
                DisableDateLastUpdatedTrackingOnNextSave = !markAsUpdated
            };
            this.HandbookSections.Add(newHandbookSection);
        }

        /// <summary>
        /// Replaces each self-closing variable tag in definition HTML with the value of the
        /// property it names. Content that TrimHtml leaves empty becomes an empty string, which
        /// callers treat as no content.
        /// </summary>
        private string ProcessVariables(string content) {
            if (string.IsNullOrEmpty(content.TrimHtml())) {
                return string.Empty;
            }

            XmlDocument xmlDocument = new XmlDocument();

            // Matches only self-closing tags of the form <variable ... />. A tag written with a
            // separate closing tag is left in the text.
            Regex regex = new Regex(@"\<variable[^\>]+\/\>");
            MatchCollection matches = regex.Matches(content);
            if (matches.Count > 0) {
                foreach (Match match in matches) {
                    // Each match is parsed on its own as a one-element XML document, so a tag that
                    // is not well-formed throws an XmlException. Reusing xmlDocument is fine
                    // because LoadXml replaces its contents.
                    xmlDocument.LoadXml(match.Value);
                    XmlElement variableElement = xmlDocument.DocumentElement;
                    object value = this.GetPropertyValue(variableElement.GetAttribute("property"));
                    // Replace swaps every copy of the same tag text at once, so a later identical
                    // match finds nothing left to replace. A null value becomes empty text, and a
                    // DateTime is written as the day without padding, the full month name in the
                    // current culture, a comma and the four-digit year.
                    content = content.Replace(match.Value, value == null ? "" : value is DateTime ? ((DateTime)value).ToString("d MMMM, yyyy") : value.ToString());
                }
            }

            return content;
        }
        /// <summary>
        /// Looks the name up first among Handbook's public properties, then among Employer's, so a
        /// name both types define reads from the handbook. The match is case-sensitive, and an
        /// unknown name yields null.
        /// </summary>
        private object GetPropertyValue(string propertyName) {
            PropertyInfo propertyInfo = typeof(Handbook).GetProperty(propertyName);
            object value = null;
            if (propertyInfo != null) {
                value = propertyInfo.GetValue(this, null);
            }
            else {
                propertyInfo = typeof(Employer).GetProperty(propertyName);
                if (propertyInfo != null) {
                    value = propertyInfo.GetValue(this.Context.Employer, null);
                }
            }
            return value;
        }

        /// <summary>
        /// Employees holding a handbook copy older than this one's DateLastUpdated who have not
        /// ignored it since. The query is composed against the context and runs when enumerated,
        /// with the DateLastUpdated value in effect at that time.
        /// </summary>
        public IQueryable<Employee> GetIgnorableEmployees() {
            return Context.Employees.Where(e => e.DateOfHandbook.HasValue && e.DateOfHandbook.Value < this.DateLastUpdated && (!e.DateLastIgnoredHandbook.HasValue || e.DateLastIgnoredHandbook.Value < this.DateLastUpdated));
        }

        /// <summary>
        /// The same set as GetIgnorableEmployees, narrowed to employees whose IsHandbookOutOfDate
        /// flag is still false.
        /// </summary>
        public IQueryable<Employee> GetUpdateableEmployees() {
            return Context.Employees.Where(e => e.DateOfHandbook.HasValue && e.DateOfHandbook.Value < this.DateLastUpdated && (!e.DateLastIgnoredHandbook.HasValue || e.DateLastIgnoredHandbook.Value < this.DateLastUpdated) && !e.IsHandbookOutOfDate);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to EntityObject's EntityState, so
        /// IEntity callers see the context's state.
        /// </summary>
        System.Data.EntityState IEntity.EntityState {
            get { return EntityState; }
        }
    }
}
