using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    ///     Interaction logic for OptionalHandbookSectionsDialog.xaml.
    /// </summary>
    internal partial class OptionalHandbookSectionsDialog
    {
        #region Fields

        /// <summary>
        /// Admin ids of sections already in the handbook, filled in Window_Loaded. AddOptions and
        /// GetSelectedHandbookSectionOptions read it, so both need Loaded to have run first.
        /// </summary>
        private List<long> _usedAdminIds;

        /// <summary>
        ///     Identifies the <see cref="IsContentLoaded" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsContentLoadedProperty =
            DependencyProperty.Register( nameof( IsContentLoaded ), typeof( bool ),
                typeof( OptionalHandbookSectionsDialog ) );

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="OptionalHandbookSectionsDialog" /> class.
        /// </summary>
        public OptionalHandbookSectionsDialog() {
            this.AdditionalHandbookSectionOptions = new System.Collections.ObjectModel.ObservableCollection<AdditionalHandbookSectionOption>();
            lock ( Locks.LoadComponentLock ) {
                this.InitializeComponent();
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether the dialog is loaded, that is, the <see cref="Window.Loaded" /> event has been
        ///     entered.
        /// </summary>
        public bool IsContentLoaded {
            get { return (bool)this.GetValue( IsContentLoadedProperty ); }
            set { this.SetValue( IsContentLoadedProperty, value ); }
        }

        public System.Collections.ObjectModel.ObservableCollection<AdditionalHandbookSectionOption> AdditionalHandbookSectionOptions { get; set; }

        #endregion Properties

        #region Methods

        private void Window_Loaded( object sender, RoutedEventArgs args ) {
            // Unhooked so the options are built only once.
            this.Loaded -= this.Window_Loaded;
            
            this._usedAdminIds = Entities.HandbookSections.Where( e => e.AdminId.HasValue )
                .Select( e => e.AdminId.Value ).ToList();

            var xdHandbook = new XmlDocument();
            xdHandbook.LoadXml( Entities.Employer.HandbookSectionsDefinition );
            // Builds a filter for sections not yet in the handbook. With used ids 3 and 7 it
            // becomes .//HandbookSection[@Id != -1 and @Id != 3 and @Id != 7]. With no used ids,
            // only -1 is excluded.
            string xpath =
                $".//HandbookSection[@Id != -1{this._usedAdminIds.Aggregate( "", ( current, id ) => current + " and @Id != " + id )}]";
            this.AddOptions( this.AdditionalHandbookSectionOptions, xdHandbook.DocumentElement, xpath, 0 );
            this.IsContentLoaded = true;
        }

        /// <summary>
        ///     Automatically generates a list of optional handbook sections from a handbook definition XML document.
        /// </summary>
        /// <param name="options">The list that will be populated with optional handbook sections.</param>
        /// <param name="xeParent">The parent element to be scanned, add options from its child elements.</param>
        /// <param name="xpath">
        ///     The xpath expression used to identify optional sections. When only those sections are used, only
        ///     those that do not have optional child sections will be included as options.
        /// </param>
        /// <param name="level">
        ///     The level of indentation constructed as a prefix to each option name. Providing a hierarchical
        ///     view.
        /// </param>
        private void AddOptions( ICollection<AdditionalHandbookSectionOption> options,
            XmlElement xeParent, string xpath, int level ) {
            // Only direct children are scanned here; deeper levels come from the recursive call
            // below.
            foreach ( XmlElement xeHS in xeParent.SelectNodes( "HandbookSection" ) ) {
                // int.Parse throws if a section has no Id or a non-integer Id.
                var isUsed =
                    this._usedAdminIds.Contains( int.Parse( xeHS.GetAttribute( "Id" ) ) );
                // An unused section is always listed. A used section is listed, flagged IsUsed,
                // only when some descendant is still unused, so the path down to that descendant
                // stays visible. Otherwise the section and its whole subtree are skipped.
                if ( !isUsed || xeHS.SelectNodes( xpath ).Count > 0 ) {
                    // Indent is 20 per level, so a section two levels down is indented by 40.
                    options.Add( new AdditionalHandbookSectionOption {
                        Id                 = int.Parse( xeHS.GetAttribute( "Id" ) ),
                        Name               = xeHS.GetAttribute( "Title" ),
                        Description        = xeHS.HasAttribute( "Description" ) ? xeHS.GetAttribute( "Description" ) : null,
                        HasTextContent     = xeHS.SelectSingleNode( "Content" ) != null,
                        Indent             = level * 20,
                        IsUsed             = isUsed
                    } );

                    this.AddOptions( options, xeHS, xpath, level + 1 );
                }
            }
        }

        /// <summary>
        /// Used sections are dropped even if selected, so callers only get sections that still need
        /// adding.
        /// </summary>
        public List<AdditionalHandbookSectionOption> GetSelectedHandbookSectionOptions() {
            return this._listBox.SelectedItems
                .Cast<AdditionalHandbookSectionOption>()
                .Where( e=>!this._usedAdminIds.Contains( e.Id ) )
                .ToList();
        }

        #endregion Methods

        #region Event Handling

        private void OkButton_Click( object sender, RoutedEventArgs args ) {
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click( object sender, RoutedEventArgs args ) {
            this.DialogResult = false;
            this.Close();
        }

        private void ViewOriginalHandbookSection_Executed( object sender, System.Windows.Input.ExecutedRoutedEventArgs args )
        {
            // Only a boxed long is accepted; an int parameter is ignored.
            if (args.Parameter == null || args.Parameter.GetType() != typeof(long))
                return;

            var adminId = (long)args.Parameter;
            
            var document = Entities.Handbook.GetOriginalSectionAsDocument(adminId);

            // GetTempFileName creates an empty file, which is deleted so the XPS package can be
            // created at that path.
            var tempFileName = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(tempFileName);
            using (var xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(tempFileName, System.IO.FileAccess.ReadWrite))
            {
                System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((System.Windows.Documents.IDocumentPaginatorSource)document).DocumentPaginator);

                var window = new Belvovan.Windows.Controls.FixedDocumentViewerWindow
                {
                    Title = document.Tag.ToString(),
                    Document = xpsDocument.GetFixedDocumentSequence(),
                    IsPrintDisabled = ((App)System.Windows.Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = ((App)System.Windows.Application.Current).IsTrialVersion(Entities),
                    IsPrintLandscape = Entities.Handbook.IsLandscape
                };
                window.ShowDialog();
                // The package is closed before the temp file is deleted below.
                xpsDocument.Close();
            }
            System.IO.File.Delete(tempFileName);
        }

        private void HelpIconImage_MouseDown( object sender, RoutedEventArgs args )
        {
            // Marked handled so the mouse-down goes no further up the tree.
            args.Handled = true;

            // The sender must be a FrameworkContentElement whose DataContext is an option, or the
            // cast throws.
            var option = (AdditionalHandbookSectionOption)( (FrameworkContentElement)sender ).DataContext;
            new HandbookSectionDescriptionDialog
            {
                SectionTitle = option.Name,
                SectionDescriptionHtml = option.Description,
                Owner = this
            }.ShowDialog();
        }
        #endregion Event Handling
    }
}
