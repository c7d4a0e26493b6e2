namespace Belvovan.IE.BrightContracts.Data
{
    /// <summary>
    /// Maps the class to the ContractsSettings entity type in the BrightContracts model;
    /// DataContract with IsReference=true makes the data contract serializer keep object identity,
    /// so an entity reached twice through relationships is written once and referenced after that,
    /// and cycles between related entities do not recurse without end.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="ContractsSettings")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ContractsSettings : global::System.Data.Objects.DataClasses.EntityObject, Belvovan.Windows.Documents.IPageSetupObject, Belvovan.Windows.Documents.IPageSetupColumnsObject
    {
        #region Primitive Properties

        /// <summary>
        /// Backing field for the entity key (EntityKeyProperty=true); it holds 0 in a new object
        /// until assigned or filled from the store.
        /// </summary>
        private int _Id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The inequality test stops a write of the same value from raising change
                // notifications, so reassigning an unchanged Id does not mark it modified.
                if (_Id != value)
                {
                    // ReportPropertyChanging has to run before the field is written so the tracker
                    // can capture the original value; the matching ReportPropertyChanged follows
                    // the write, and this order is kept in every setter of the class.
                    ReportPropertyChanging("Id");
                    // For an int, SetValidValue passes the value straight through; the call keeps
                    // this setter on the same pattern as the string setters, where it does check
                    // for null.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Starts as true, so a new settings object uses the employer logo until this is turned
        /// off.
        /// </summary>
        private bool _IsEmployerLogoUsed = true;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _IsEmployerLogoUsed = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerLogoUsed");
                }
            }
        }

        /// <summary>
        /// Starts at 1, a neutral multiplier; the setter makes no range check, so 0 or a negative
        /// scale is stored as given.
        /// </summary>
        private double _EmployerLogoScale = 1D;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double EmployerLogoScale
        {
            get
            {
                return _EmployerLogoScale;
            }
            set
            {
                // The setter compares doubles with !=, so if the stored value is NaN, writing NaN
                // again still counts as a change (NaN != NaN is true) and both notifications are
                // raised.
                if (_EmployerLogoScale != value)
                {
                    ReportPropertyChanging("EmployerLogoScale");
                    _EmployerLogoScale = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerLogoScale");
                }
            }
        }

        /// <summary>
        /// Plain bool with no initializer, so it is false in a new object, as is
        /// IsFooterOnFirstPage below.
        /// </summary>
        private bool _IsHeaderOnFirstPage;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHeaderOnFirstPage
        {
            get
            {
                return _IsHeaderOnFirstPage;
            }
            set
            {
                if (_IsHeaderOnFirstPage != value)
                {
                    ReportPropertyChanging("IsHeaderOnFirstPage");
                    _IsHeaderOnFirstPage = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHeaderOnFirstPage");
                }
            }
        }

        private bool _IsFooterOnFirstPage;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFooterOnFirstPage
        {
            get
            {
                return _IsFooterOnFirstPage;
            }
            set
            {
                if (_IsFooterOnFirstPage != value)
                {
                    ReportPropertyChanging("IsFooterOnFirstPage");
                    _IsFooterOnFirstPage = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFooterOnFirstPage");
                }
            }
        }

        /// <summary>
        /// Scalar id that sits alongside the SectionNumberingStyle navigation property further
        /// down; this setter writes only the field and does not itself touch the relationship held
        /// by the RelationshipManager.
        /// </summary>
        private int _SectionNumberingStyleId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SectionNumberingStyleId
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
                    _SectionNumberingStyleId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SectionNumberingStyleId");
                }
            }
        }

        /// <summary>
        /// Non-nullable in the model but with no initializer, so a new object holds null here until
        /// it is assigned; the same is true of the other Body and Heading1 font strings except the
        /// colours.
        /// </summary>
        private string _BodyFontFamilyName;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BodyFontFamilyName
        {
            get
            {
                return _BodyFontFamilyName;
            }
            set
            {
                // Null edge case: on a new object, assigning null compares null != null, which is
                // false, so the block is skipped and nothing is thrown. Assigning null after a
                // real value has been stored reaches SetValidValue and throws.
                if (_BodyFontFamilyName != value)
                {
                    ReportPropertyChanging("BodyFontFamilyName");
                    // The false argument is isNullable: SetValidValue throws a ConstraintException
                    // on null rather than returning it, so the assignment on this line never
                    // happens and the field keeps its old value.
                    _BodyFontFamilyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }

        /// <summary>
        /// Stretch, weight and style are kept as free text rather than typed values; this class
        /// stores whatever string it is given and does not check it against any list.
        /// </summary>
        private string _BodyFontStretch;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _BodyFontStretch = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStretch");
                }
            }
        }

        private string _BodyFontWeight;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _BodyFontWeight = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontWeight");
                }
            }
        }

        private string _BodyFontStyle;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _BodyFontStyle = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStyle");
                }
            }
        }

        /// <summary>
        /// Whole-number size, 0 in a new object; no minimum or maximum is enforced here.
        /// </summary>
        private int _BodyFontSize;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int BodyFontSize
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
                    _BodyFontSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BodyFontSize");
                }
            }
        }

        /// <summary>
        /// Starts as "#000000", the hex notation for black, so the body colour has a value even
        /// when never assigned, unlike the body font family, stretch, weight and style, which start
        /// as null.
        /// </summary>
        private string _BodyFontColor = "#000000";
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BodyFontColor
        {
            get
            {
                return _BodyFontColor;
            }
            set
            {
                // C# string != compares by ordinal value, not by reference, so equal text in two
                // different string instances counts as unchanged, while a case difference such as
                // "#ffffff" against "#FFFFFF" counts as a change and raises both notifications.
                if (_BodyFontColor != value)
                {
                    ReportPropertyChanging("BodyFontColor");
                    _BodyFontColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontColor");
                }
            }
        }

        /// <summary>
        /// The Heading1 group mirrors the Body group one field for another (family, stretch,
        /// weight, style, size, colour), with the same initial values and the same non-nullable
        /// rules.
        /// </summary>
        private string _Heading1FontFamilyName;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Rejects null through SetValidValue in the same way as the body font family.
                    _Heading1FontFamilyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontFamilyName");
                }
            }
        }

        private string _Heading1FontStretch;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Heading1FontStretch = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStretch");
                }
            }
        }

        private string _Heading1FontWeight;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Heading1FontWeight = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontWeight");
                }
            }
        }

        private string _Heading1FontStyle;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Heading1FontStyle = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontStyle");
                }
            }
        }

        /// <summary>
        /// Heading size, like the body size, starts at 0 and is not range-checked.
        /// </summary>
        private int _Heading1FontSize;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Heading1FontSize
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
                    _Heading1FontSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Heading1FontSize");
                }
            }
        }

        /// <summary>
        /// Same black default as BodyFontColor, so headings and body text start in the same colour.
        /// </summary>
        private string _Heading1FontColor = "#000000";
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Heading1FontColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Heading1FontColor");
                }
            }
        }

        /// <summary>
        /// Header is one of only two strings in the class marked IsNullable=true, the other being
        /// Footer; null is a valid stored value here.
        /// </summary>
        private string _Header;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // The true argument lets SetValidValue accept null, so clearing the header
                    // text succeeds instead of throwing as the font strings would.
                    _Header = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Scalar id kept next to the HedaerHorizontalAlignment navigation property, which uses the
        /// HorizontalAlignmentContractsSettings association; this setter changes only the field.
        /// </summary>
        private int _HeaderHorizontalAlignmentId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int HeaderHorizontalAlignmentId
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
                    _HeaderHorizontalAlignmentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderHorizontalAlignmentId");
                }
            }
        }

        /// <summary>
        /// Id kept next to the HeaderVisibility navigation property; like the other ids it is 0 in
        /// a new object.
        /// </summary>
        private int _HeaderVisibilityId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int HeaderVisibilityId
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
                    _HeaderVisibilityId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderVisibilityId");
                }
            }
        }

        /// <summary>
        /// Nullable in the same way as Header, so an absent footer can be stored as null.
        /// </summary>
        private string _Footer;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // The true argument lets a null footer pass SetValidValue without an
                    // exception.
                    _Footer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Footer");
                }
            }
        }

        /// <summary>
        /// Footer alignment id; its navigation partner, FooterHorizontalAlignment, uses the
        /// association name ending in 1, which is what separates it from the header alignment
        /// relationship to the same entity type.
        /// </summary>
        private int _FooterHorizontalAlignmentId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FooterHorizontalAlignmentId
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
                    _FooterHorizontalAlignmentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterHorizontalAlignmentId");
                }
            }
        }

        /// <summary>
        /// Id kept next to the FooterVisibility navigation property, whose association name also
        /// ends in 1.
        /// </summary>
        private int _FooterVisibilityId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FooterVisibilityId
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
                    _FooterVisibilityId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterVisibilityId");
                }
            }
        }

        /// <summary>
        /// Any int is stored, including 0 or a negative number; the setter makes no check.
        /// </summary>
        private int _StartPageNumber;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StartPageNumber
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
                    _StartPageNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartPageNumber");
                }
            }
        }

        /// <summary>
        /// Paper size, margins and column spacing are plain doubles with no unit fixed by this
        /// class, so anyone reading or writing them must use one consistent unit across all of
        /// them.
        /// </summary>
        private double _PaperWidth;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _PaperWidth = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperWidth");
                }
            }
        }

        private double _PaperHeight;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _PaperHeight = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaperHeight");
                }
            }
        }

        /// <summary>
        /// Orientation is held apart from PaperWidth and PaperHeight; changing it here neither
        /// swaps nor compares the two sizes.
        /// </summary>
        private bool _IsLandscape;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _IsLandscape = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLandscape");
                }
            }
        }

        /// <summary>
        /// Margins start at 0; nothing here checks them against the paper size, so a left and right
        /// margin of 300 each on a width of 500 is stored as is.
        /// </summary>
        private double _LeftMargin;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _LeftMargin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeftMargin");
                }
            }
        }

        private double _TopMargin;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _TopMargin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopMargin");
                }
            }
        }

        private double _RightMargin;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _RightMargin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RightMargin");
                }
            }
        }

        private double _BottomMargin;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _BottomMargin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BottomMargin");
                }
            }
        }

        /// <summary>
        /// Column count starts at 0 in a new object; no check enforces at least one column.
        /// </summary>
        private int _NumberOfColumns;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _NumberOfColumns = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfColumns");
                }
            }
        }

        /// <summary>
        /// Gap between columns; like the margins it starts at 0 and is not checked.
        /// </summary>
        private double _ColumnSpacing;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _ColumnSpacing = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ColumnSpacing");
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Navigation through the SectionNumberingStyleContractsSettings association to the
        /// SectionNumberingStyle role. XmlIgnore and SoapIgnore keep it out of XML and SOAP
        /// serialization, while DataMember keeps it in data contract serialization.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "SectionNumberingStyleContractsSettings", "SectionNumberingStyle")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public SectionNumberingStyle SectionNumberingStyle
        {
            get
            {
                // Reads Value from the EntityReference for this association and role; it is null
                // when no related entity is attached to that reference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleContractsSettings", "SectionNumberingStyle").Value;
            }
            // Assigning Value sets or replaces the related entity on the reference; assigning null
            // clears it.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleContractsSettings", "SectionNumberingStyle").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for example to call Load or read IsLoaded;
        /// Browsable(false) hides it from designers and property grids.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<SectionNumberingStyle> SectionNumberingStyleReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleContractsSettings", "SectionNumberingStyle");
            }
            set
            {
                // A null assignment is ignored; only a non-null reference is passed to
                // InitializeRelatedReference, which attaches an existing EntityReference, such as
                // one built during deserialization, to this entity's relationship manager.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SectionNumberingStyle>("BrightContracts.SectionNumberingStyleContractsSettings", "SectionNumberingStyle", value);
                }
            }
        }

        /// <summary>
        /// Header alignment navigation using the HorizontalAlignmentContractsSettings association
        /// and the HorizontalAlignment role; the property name is kept as
        /// HedaerHorizontalAlignment, and callers must use that spelling.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "HorizontalAlignmentContractsSettings", "HorizontalAlignment")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public HorizontalAlignment HedaerHorizontalAlignment
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings", "HorizontalAlignment").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings", "HorizontalAlignment").Value = value;
            }
        }
        /// <summary>
        /// Gives direct access to the header alignment EntityReference, hidden from property grids.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<HorizontalAlignment> HedaerHorizontalAlignmentReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings", "HorizontalAlignment");
            }
            set
            {
                // Null is skipped here, as in every Reference setter of the class.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings", "HorizontalAlignment", value);
                }
            }
        }

        /// <summary>
        /// Footer alignment uses HorizontalAlignmentContractsSettings1. Header and footer both
        /// point at HorizontalAlignment with the same role name, so the association name is the
        /// only thing that tells the two relationships apart, and these strings must not be
        /// swapped.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "HorizontalAlignmentContractsSettings1", "HorizontalAlignment")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public HorizontalAlignment FooterHorizontalAlignment
        {
            get
            {
                // Uses the same association and role strings as
                // FooterHorizontalAlignmentReference, so both properties work on one
                // EntityReference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings1", "HorizontalAlignment").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings1", "HorizontalAlignment").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<HorizontalAlignment> FooterHorizontalAlignmentReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings1", "HorizontalAlignment");
            }
            set
            {
                // Only a non-null reference is attached; null leaves the existing footer alignment
                // reference as it is.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HorizontalAlignment>("BrightContracts.HorizontalAlignmentContractsSettings1", "HorizontalAlignment", value);
                }
            }
        }

        /// <summary>
        /// Header visibility navigation through HeaderOrFooterVisibilityContractsSettings to the
        /// HeaderOrFooterVisibility role; excluded from XML and SOAP serialization but kept for
        /// data contracts.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "HeaderOrFooterVisibilityContractsSettings", "HeaderOrFooterVisibility")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public HeaderOrFooterVisibility HeaderVisibility
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "HeaderOrFooterVisibility").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "HeaderOrFooterVisibility").Value = value;
            }
        }
        /// <summary>
        /// The raw EntityReference for header visibility, for loading or inspecting the
        /// relationship.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<HeaderOrFooterVisibility> HeaderVisibilityReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "HeaderOrFooterVisibility");
            }
            set
            {
                // A null assignment does nothing; a non-null one is attached through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "HeaderOrFooterVisibility", value);
                }
            }
        }

        /// <summary>
        /// Footer visibility shares the target type and role name with header visibility, so the
        /// trailing 1 in HeaderOrFooterVisibilityContractsSettings1 is what keeps the two
        /// relationships separate.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "HeaderOrFooterVisibilityContractsSettings1", "HeaderOrFooterVisibility")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public HeaderOrFooterVisibility FooterVisibility
        {
            get
            {
                // Returns null when no visibility entity is attached to the footer's reference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "HeaderOrFooterVisibility").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "HeaderOrFooterVisibility").Value = value;
            }
        }
        /// <summary>
        /// The raw EntityReference for footer visibility, hidden from designers like the other
        /// Reference properties.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<HeaderOrFooterVisibility> FooterVisibilityReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "HeaderOrFooterVisibility");
            }
            set
            {
                // As with the other Reference setters, null is ignored and only a real reference
                // is attached.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HeaderOrFooterVisibility>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "HeaderOrFooterVisibility", value);
                }
            }
        }

        #endregion
    }
    
}
