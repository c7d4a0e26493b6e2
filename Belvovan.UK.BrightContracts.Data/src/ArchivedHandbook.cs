/*
 * Stores an archived employee handbook and its section titles as Entity Framework entities, and
 * renders the handbook's stored XAML to an XPS file. CreateXpsDocument writes the logo bytes to a
 * temporary image file and puts its path into the XAML. It then parses a FlowDocument and writes
 * it through HandbookDocumentPaginator, all on a new STA thread. The finished path goes back
 * through a callback marshalled to the caller's dispatcher. Every mapped property setter raises
 * change notifications only when the value actually differs, so assigning an equal value leaves
 * the entity unmodified. Delete stages removal of the handbook's sections before the handbook
 * itself.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Xps;
using System.Xml.Serialization;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.Data {
    #region Entities
    /// <summary>
    /// Frozen snapshot of a handbook: employer details, logo, body font, header/footer text with
    /// their alignment and visibility codes, page settings and the full content as XAML. It also
    /// implements IPaginatableHandbook, so the paginator built in CreateXpsDocument receives the
    /// handbook itself.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContractsModel", Name = "ArchivedHandbook")]
    [DataContract(IsReference = true)]
    public class ArchivedHandbook : EntityObject, IEntity, IPaginatableHandbook {
        private long _Id;
        private DateTime _Date;
        private string _EmployerName;
        private string _EmployerTradeName;
        /// <summary>
        /// Raw image bytes; null means the handbook has no logo, and CreateXpsDocument then leaves
        /// the XAML untouched.
        /// </summary>
        private byte[] _EmployerLogo;
        private string _EmployerLogoMimeType;
        /// <summary>
        /// Defaults to true for instances created in code; values loaded from the store overwrite
        /// it.
        /// </summary>
        private bool _IsCoverPageIncluded = true;
        private bool _IsHeaderOnCoverPage;
        private bool _IsFooterOnCoverPage;
        private string _BodyFontFamilyName;
        private string _BodyFontStretch;
        private string _BodyFontWeight;
        private string _BodyFontStyle;
        private long _BodyFontSize;
        private string _Header;
        private long _HeaderHorizontalAlignmentId;
        private long _HeaderVisibilityId;
        private string _Footer;
        private long _FooterHorizontalAlignmentId;
        private long _FooterVisibilityId;
        private long _StartPageNumber;
        private bool _IsLandscape;
        /// <summary>
        /// Holds markup that is handed straight to XamlReader.Parse, so it must be XAML text whose
        /// root element is a FlowDocument.
        /// </summary>
        private string _CompressedXaml;

        /// <summary>
        /// GetTempFileName creates an empty file under that name. The worker thread deletes it
        /// before writing the XPS package. Unless join is true, the path is returned before the
        /// document exists, so callers should wait for the callback before opening it.
        /// </summary>
        public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false) {
            string filePath = System.IO.Path.GetTempFileName();
            CreateXpsDocument(filePath, dispatcher, dispatcherCallback, join);
            return filePath;
        }

        /// <summary>
        /// The file is written on a new STA thread. isCallbackQueued is computed here on the
        /// calling thread, because CheckAccess run inside the worker would always be false. If a
        /// joining caller owned the dispatcher and the worker called Invoke on it, the worker would
        /// wait on a thread blocked in Join, and neither thread could proceed.
        /// </summary>
        public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool join = false) {
            // XPSDocumentWriter runs on a STA thread and hence we can need to put this new call on an appropriate thread.
            bool isCallbackQueued = join && dispatcher != null && dispatcher.CheckAccess();
            // All WPF objects below, including the FlowDocument and its Dispatcher, belong to this
            // thread, so they are created, used and shut down entirely inside it.
            var thread = new System.Threading.Thread(() => {
                
                // Delete any existing Xps file.
                if (System.IO.File.Exists(filePath)) {
                    // If an existing file cannot be removed, the thread ends here without writing
                    // anything and without invoking the callback.
                    try {
                        System.IO.File.Delete(filePath);
                    }
                    catch { return; }
                }

                // If this handbook has an a logo, save it to a temporary file.
                string logoFilePath = null;
                string xaml;
                if (EmployerLogo != null) {
                    // Each logo gets a unique name from a new Guid, and its file extension comes
                    // from the part of the MIME type that SubstringAfter returns for the "/"
                    // separator.
                    logoFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString() + "." + EmployerLogoMimeType.SubstringAfter("/", StringComparison.Ordinal));
                    System.IO.File.WriteAllBytes(logoFilePath, EmployerLogo);
                    // The placeholder token in the markup is swapped for the on-disk logo path, so
                    // the parsed document can load the image from that file.
                    xaml = CompressedXaml.ReplaceFirst("$EMPLOYER_LOGO_FILE_PATH$", logoFilePath);
                }
                else {
                    // Without a logo, any placeholder token stays in the markup unchanged.
                    xaml = CompressedXaml;
                }

                // Convert the compressed XAML.
                FlowDocument flowDocument = (FlowDocument)XamlReader.Parse(xaml);

                // Paginate the Xps document separately so as to create all pages for the current "document".  
                using (XpsDocument document = new XpsDocument(filePath, System.IO.FileAccess.ReadWrite)) {
                    // The writer pulls pages from the paginator wrapper instead of the flow
                    // document directly. The wrapper is given both the flow document's own
                    // paginator and this handbook.
                    XpsDocumentWriter xpsdw = XpsDocument.CreateXpsDocumentWriter(document);
                    xpsdw.Write(new HandbookDocumentPaginator((flowDocument as IDocumentPaginatorSource).DocumentPaginator, this));
                    // Close finishes the package on disk before the using block disposes it. The
                    // temporary logo file is removed only after this point, because the writer has
                    // finished reading it.
                    document.Close();
                }

                // Delete the logo if appropriate.
                if (logoFilePath != null) {
                    // A failed delete is deliberately swallowed so that the callback below still
                    // runs.
                    try {
                        System.IO.File.Delete(logoFilePath);
                    }
                    catch {
                        // Ignore if this does not work, since file will be deleted when temporary files are removed.
                    }
                }

                // Allow the main thread make further progress before destroying itself, e.g. closing the XpsDocument.
                flowDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
                // The Invoke call above comes from the thread that owns this dispatcher, so the
                // SystemIdle no-op completes only after higher-priority queued work on it has run.
                // InvokeShutdown then stops the dispatcher before the thread exits.
                flowDocument.Dispatcher.InvokeShutdown();

                // Issue callback.
                if (dispatcher != null && dispatcherCallback != null) {
                    // Marshals the callback onto the caller's dispatcher, so it runs on that
                    // thread with the finished file path. Invoke is synchronous, so the worker
                    // thread stays alive until the callback returns. When the joining caller owns
                    // the dispatcher, the callback is queued instead and runs after Join returns.
                    if (isCallbackQueued) {
                        // BeginInvoke returns at once, so this worker can finish and let the
                        // caller's Join return.
                        dispatcher.BeginInvoke(new Action(() => dispatcherCallback.Invoke(filePath)));
                    }
                    else {
                        // Here the worker waits until the callback has run on the caller's thread.
                        dispatcher.Invoke(new Action(() => dispatcherCallback.Invoke(filePath)));
                    }
                }
            });

            // Set the apartment state of the thread to be STA.
            thread.SetApartmentState(ApartmentState.STA);
            // SetApartmentState must be called before Start; calling it on a running thread
            // throws.
            thread.Start();

            // Optionally join the spawned thread.
            if (join) {
                // Blocks the calling thread until the document has been written and the callback
                // has run. If the caller passes its own dispatcher here, the callback is queued on
                // it and runs once this thread next processes its dispatcher queue.
                thread.Join();
            }
        }

        /// <summary>
        /// Only stages deletions in the given context; nothing leaves the store until that context
        /// saves. Sections are deleted first, then the handbook.
        /// </summary>
        public void Delete(Entities context) {
            // ToList takes a snapshot, because DeleteObject removes each section from
            // HandbookSections while the loop would still be enumerating it.
            foreach (var section in HandbookSections.ToList()) {
                context.DeleteObject(section);
            }
            context.DeleteObject(this);
        }

        /// <summary>
        /// Entity key. The setter pattern below is shared by every scalar property: equal values
        /// return early, so no change is reported and the entity's state does not move to Modified.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id {
            get { return _Id; }
            set {
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime Date {
            get { return _Date; }
            set {
                if (_Date != value) {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string EmployerName {
            get { return _EmployerName; }
            set {
                if (_EmployerName != value) {
                    ReportPropertyChanging("EmployerName");
                    // With isNullable false, SetValidValue throws a ConstraintException for null.
                    // Each property mapped with IsNullable = false therefore rejects null, and
                    // each nullable one accepts it.
                    _EmployerName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("EmployerName");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string EmployerTradeName {
            get { return _EmployerTradeName; }
            set {
                if (_EmployerTradeName != value) {
                    ReportPropertyChanging("EmployerTradeName");
                    _EmployerTradeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerTradeName");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public byte[] EmployerLogo {
            get { return StructuralObject.GetValidValue(_EmployerLogo); }
            set {
                // BinaryEquals compares array contents, so assigning a different array holding the
                // same bytes does not count as a change. For example, two separate arrays {1, 2,
                // 3} compare equal and raise no notification.
                if (!StructuralObject.BinaryEquals(_EmployerLogo, value)) {
                    ReportPropertyChanging("EmployerLogo");
                    _EmployerLogo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerLogo");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string EmployerLogoMimeType {
            get { return _EmployerLogoMimeType; }
            set {
                if (_EmployerLogoMimeType != value) {
                    ReportPropertyChanging("EmployerLogoMimeType");
                    _EmployerLogoMimeType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerLogoMimeType");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsCoverPageIncluded {
            get { return _IsCoverPageIncluded; }
            set {
                if (_IsCoverPageIncluded != value) {
                    ReportPropertyChanging("IsCoverPageIncluded");
                    _IsCoverPageIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCoverPageIncluded");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsHeaderOnCoverPage {
            get { return _IsHeaderOnCoverPage; }
            set {
                if (_IsHeaderOnCoverPage != value) {
                    ReportPropertyChanging("IsHeaderOnCoverPage");
                    _IsHeaderOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHeaderOnCoverPage");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsFooterOnCoverPage {
            get { return _IsFooterOnCoverPage; }
            set {
                if (_IsFooterOnCoverPage != value) {
                    ReportPropertyChanging("IsFooterOnCoverPage");
                    _IsFooterOnCoverPage = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFooterOnCoverPage");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string BodyFontFamilyName {
            get { return _BodyFontFamilyName; }
            set {
                if (_BodyFontFamilyName != value) {
                    ReportPropertyChanging("BodyFontFamilyName");
                    _BodyFontFamilyName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontFamilyName");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string BodyFontStretch {
            get { return _BodyFontStretch; }
            set {
                if (_BodyFontStretch != value) {
                    ReportPropertyChanging("BodyFontStretch");
                    _BodyFontStretch = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStretch");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string BodyFontWeight {
            get { return _BodyFontWeight; }
            set {
                if (_BodyFontWeight != value) {
                    ReportPropertyChanging("BodyFontWeight");
                    _BodyFontWeight = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontWeight");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string BodyFontStyle {
            get { return _BodyFontStyle; }
            set {
                if (_BodyFontStyle != value) {
                    ReportPropertyChanging("BodyFontStyle");
                    _BodyFontStyle = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BodyFontStyle");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long BodyFontSize {
            get { return _BodyFontSize; }
            set {
                if (_BodyFontSize != value) {
                    ReportPropertyChanging("BodyFontSize");
                    _BodyFontSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BodyFontSize");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Header {
            get { return _Header; }
            set {
                if (_Header != value) {
                    ReportPropertyChanging("Header");
                    _Header = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Stored as numeric codes. This class only persists them; nothing here interprets their
        /// values.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long HeaderHorizontalAlignmentId {
            get { return _HeaderHorizontalAlignmentId; }
            set {
                if (_HeaderHorizontalAlignmentId != value) {
                    ReportPropertyChanging("HeaderHorizontalAlignmentId");
                    _HeaderHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderHorizontalAlignmentId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long HeaderVisibilityId {
            get { return _HeaderVisibilityId; }
            set {
                if (_HeaderVisibilityId != value) {
                    ReportPropertyChanging("HeaderVisibilityId");
                    _HeaderVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HeaderVisibilityId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Footer {
            get { return _Footer; }
            set {
                if (_Footer != value) {
                    ReportPropertyChanging("Footer");
                    _Footer = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Footer");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long FooterHorizontalAlignmentId {
            get { return _FooterHorizontalAlignmentId; }
            set {
                if (_FooterHorizontalAlignmentId != value) {
                    ReportPropertyChanging("FooterHorizontalAlignmentId");
                    _FooterHorizontalAlignmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterHorizontalAlignmentId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long FooterVisibilityId {
            get { return _FooterVisibilityId; }
            set {
                if (_FooterVisibilityId != value) {
                    ReportPropertyChanging("FooterVisibilityId");
                    _FooterVisibilityId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FooterVisibilityId");
                }
            }
        }

        /// <summary>
        /// Persisted as is; no range check is applied here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long StartPageNumber {
            get { return _StartPageNumber; }
            set {
                if (_StartPageNumber != value) {
                    ReportPropertyChanging("StartPageNumber");
                    _StartPageNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartPageNumber");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsLandscape {
            get { return _IsLandscape; }
            set {
                if (_IsLandscape != value) {
                    ReportPropertyChanging("IsLandscape");
                    _IsLandscape = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLandscape");
                }
            }
        }

        /// <summary>
        /// Non-nullable, so assigning null throws. The value is read only in CreateXpsDocument.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CompressedXaml {
            get { return _CompressedXaml; }
            set {
                if (_CompressedXaml != value) {
                    ReportPropertyChanging("CompressedXaml");
                    _CompressedXaml = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CompressedXaml");
                }
            }
        }

        /// <summary>
        /// Sections linked through the ArchivedHandbookArchivedHandbookSection relationship, read
        /// from the relationship manager on each access. It is excluded from XML and SOAP
        /// serialization but included in data contract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContractsModel", "ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection")]
        public EntityCollection<ArchivedHandbookSection> HandbookSections {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ArchivedHandbookSection>("BrightContractsModel.ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection");
            }
            set {
                // Assigning null is ignored. A non-null collection is attached as the related
                // collection, as happens when a serialized graph is rebuilt.
                if (value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ArchivedHandbookSection>("BrightContractsModel.ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection", value);
                }
            }
        }

        #region IEntity Members

        /// <summary>
        /// Exposes the tracking state kept by EntityObject through the IEntity interface.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState {
            get { return base.EntityState; }
        }

        #endregion
    }

    /// <summary>
    /// Archived copy of one handbook section's title. It records both the owning archived
    /// handbook's id and the id of the section it was copied from.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContractsModel", Name = "ArchivedHandbookSection")]
    [DataContract(IsReference = true)]
    public class ArchivedHandbookSection : EntityObject, IEntity {
        private long _Id;
        private long _ArchivedHandbookId;
        private long _HandbookSectionId;
        private string _Title;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id {
            get { return _Id; }
            set {
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ArchivedHandbookId {
            // Scalar link to the owning ArchivedHandbook; this class declares no navigation
            // property back to it.
            get { return _ArchivedHandbookId; }
            set {
                if (_ArchivedHandbookId != value) {
                    ReportPropertyChanging("ArchivedHandbookId");
                    _ArchivedHandbookId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ArchivedHandbookId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long HandbookSectionId {
            get { return _HandbookSectionId; }
            set {
                if (_HandbookSectionId != value) {
                    ReportPropertyChanging("HandbookSectionId");
                    _HandbookSectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HandbookSectionId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Title {
            get { return _Title; }
            set {
                if (_Title != value) {
                    ReportPropertyChanging("Title");
                    // Title is non-nullable, so null is rejected here in the same way as the
                    // handbook's required strings.
                    _Title = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                }
            }
        }

        #region IEntity Members

        /// <summary>
        /// Same explicit interface mapping as on ArchivedHandbook, so code written against IEntity
        /// can read either type's tracking state.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState {
            get { return base.EntityState; }
        }

        #endregion
    }
    #endregion
}
