namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Printing;
    using System.Reflection;
    using System.Windows;
    using Window = System.Windows.Window;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;
    using Microsoft.Win32;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;
    using PdfSharp.Pdf.Security;
    using PdfSharp.Xps;
    using Belvovan.IE.BrightContracts.Controls;
    using Belvovan.IE.BrightContracts.Data;
    using Belvovan.IE.BrightContracts.UI;
    using Belvovan.IE.BrightContracts.UI.EmployeesAndContracts;
    using Belvovan.Utilities;
    using Belvovan.Windows;
    using Belvovan.Windows.Controls;
    using Belvovan.Windows.Documents;
    using Belvovan.Windows.Navigation;

    /// <summary>
    /// Interaction logic for MainControl.xaml.
    /// </summary>
    internal partial class MainControl : Belvovan.IE.BrightContracts.Controls.UserControl, INavigationPathHandler
    {
        /// <summary>
        /// Height of the band at the top and bottom of the scroll viewer that triggers auto-scroll
        /// during a drag.
        /// </summary>
        private const int ScrollTolerance = 20;
        /// <summary>
        /// Vertical offset applied on each timer tick while auto-scrolling.
        /// </summary>
        private const int ScrollAmount = 18;

        /// <summary>
        /// Each 50 ms tick scrolls by ScrollAmount, so a drag held in an edge zone moves about 18 ×
        /// 20 = 360 units per second.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer(50);

        private Point _mouseDownPoint;
        private bool _isDragging;
        /// <summary>
        /// true scrolls up, false scrolls down, null means no scrolling.
        /// </summary>
        private bool? _scrollDirection;

        /// <summary>
        /// Initializes a new instance of the MainControl class.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the navigation path for the control.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets the handbook.
        /// </summary>
        private Handbook Handbook
        {
            get { return (Handbook)this.DataContext; }
        }

        /// <summary>
        /// Occurs when the user control is loaded.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // NOTE: Remove the event handler.
            this.Loaded -= this.UserControl_Loaded;

            // NOTE: This is a hack to get around binding issue where data appears in tree view but not selected.
            this.DataContext = Entities.Handbook;

            // NOTE: Temporarily remove event handler to prevent recursive navigation.
            this.HandbookSectionsTreeView.SelectedItemChanged -= this.HandbookSectionsTreeView_SelectedItemChanged;

            // NOTE: Explicitly populate the tree view.
            ListCollectionView listCollectionView = new ListCollectionView(new ObservableCollection<HandbookSection>(this.Handbook.GetTopLevelSections()));
            // The root ItemsSource must stay a ListCollectionView over an ObservableCollection.
            // The add, remove, move and order code casts SourceCollection to exactly these types,
            // and any other type would throw InvalidCastException there.
            this.HandbookSectionsTreeView.ItemsSource = listCollectionView;

            // NOTE: Add the event handler again.
            this.HandbookSectionsTreeView.SelectedItemChanged += this.HandbookSectionsTreeView_SelectedItemChanged;

            // NOTE: Register for the 'HandbookSectionAdded' event to manually update the tree view.
            this.Handbook.HandbookSectionAdded += this.Handbook_HandbookSectionAdded;

            // NOTE: Register for the 'HandbookSectionRemoved' event to manually update the tree view.
            this.Handbook.HandbookSectionRemoved += this.Handbook_HandbookSectionRemoved;

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Display the handbook setup control if not already setup.
            if (!this.Handbook.IsSetup)
            {
                // This ContentControl comes after the DockPanel in the same Grid cell, so the
                // setup control is drawn over the whole editor.
                this.SetupHandbookControlContainer.Content = new SetupHandbookControl();

                // NOTE: Register for property changed events on the handbook.
                this.Handbook.PropertyChanged += this.Handbook_PropertyChanged;
            }
        }

        /// <summary>
        /// Occurs when a property on the handbook has changed.
        /// </summary>
        /// <param name="sender">The sender for the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Handbook_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // NOTE: Need to hide the setup handbook control after the property changes.
            if (string.CompareOrdinal(args.PropertyName, "IsSetup") != 0 || !this.Handbook.IsSetup)
            {
                return;
            }

            // Detached before the overlay is cleared, so the handler only ever completes once.
            this.Handbook.PropertyChanged -= this.Handbook_PropertyChanged;
            this.SetupHandbookControlContainer.Content = null;
        }

        /// <summary>
        /// Occurs when the selected item in the tree view has changed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookSectionsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> args)
        {
            // A null selection, such as after a removal, does not navigate.
            if (this.HandbookSectionsTreeView.SelectedItem == null)
            {
                return;
            }

            // Both outcome handlers are attached for each navigation attempt. Whichever outcome
            // fires detaches both, so the pairs do not accumulate.
            Navigator navigator = this.FindNavigator();
            navigator.Prevented += this.Navigator_NavigationPrevented;
            navigator.Allowed += this.Navigator_NavigationAllowed;

            // SelectedValuePath is "Id", so SelectedValue is the section Id. The path format must
            // match what SetPath parses.
            navigator.Navigate(this.Dispatcher, string.Format("Handbook/Section[Id={0}]", this.HandbookSectionsTreeView.SelectedValue));
        }

        /// <summary>
        /// Occurs when the navigation was prevented for the control.
        /// </summary>
        /// <param name="sender">The sender for the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Navigator_NavigationPrevented(object sender, NavigationEventArgs args)
        {
            Navigator navigator = this.FindNavigator();
            navigator.Prevented -= this.Navigator_NavigationPrevented;
            navigator.Allowed -= this.Navigator_NavigationAllowed;

            // NOTE: Reset the selection in the tree view back to the handbook section control.
            TreeViewItem selectedTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, this.HandbookSectionControl.HandbookSection));
            if (!selectedTreeViewItem.IsSelected)
            {
                // NOTE: Temporarily remove event handler to prevent recursive navigation.
                this.HandbookSectionsTreeView.SelectedItemChanged -= this.HandbookSectionsTreeView_SelectedItemChanged;
                selectedTreeViewItem.IsSelected = true;

                // NOTE: Add the event handler again.
                this.HandbookSectionsTreeView.SelectedItemChanged += this.HandbookSectionsTreeView_SelectedItemChanged;
            }
        }

        /// <summary>
        /// Occurs when the navigation is allowed for the control.
        /// </summary>
        /// <param name="sender">The sender for the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Navigator_NavigationAllowed(object sender, NavigationEventArgs args)
        {
            Navigator navigator = this.FindNavigator();
            navigator.Prevented -= this.Navigator_NavigationPrevented;
            navigator.Allowed -= this.Navigator_NavigationAllowed;
        }

        /// <summary>
        /// Occurs when a handbook section has been added.
        /// </summary>
        /// <param name="sender">The sender for the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Handbook_HandbookSectionAdded(object sender, ItemEventArgs<HandbookSection> args)
        {
            // NOTE: We are adding a top-level handbook section.
            if (!args.Item.ParentSectionId.HasValue)
            {
                ((ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection).Add(args.Item);
            }
            else
            {
                // Child sections are only added when the parent already has a generated container.
                // Otherwise the tree view is left unchanged here.
                TreeViewItem treeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ((HandbookSection)e.DataContext).Id == args.Item.ParentSectionId);
                if (treeViewItem != null)
                {
                    ((ObservableCollection<HandbookSection>)((ListCollectionView)treeViewItem.ItemsSource).SourceCollection).Add(args.Item);
                }
            }
        }

        /// <summary>
        /// Occurs when a handbook section has been removed.
        /// </summary>
        /// <param name="sender">The sender for the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Handbook_HandbookSectionRemoved(object sender, ItemEventArgs<HandbookSection> args)
        {
            // The enclosing TreeViewItem of the removed item's container is its parent. If there
            // is none, the item is top-level and is removed from the root collection.
            TreeViewItem relevantTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, args.Item)).FindVisualAncestor<TreeViewItem>();
            if (relevantTreeViewItem == null)
            {
                ((ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection).Remove(args.Item);
            }
            else
            {
                ((ObservableCollection<HandbookSection>)((ListCollectionView)relevantTreeViewItem.ItemsSource).SourceCollection).Remove(args.Item);
            }
        }

        #region Print and Export Commands

        /// <summary>
        /// Occurs when the HandbookCoverPage command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookCoverPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Pending edits are committed before the dialog opens, so the dialog starts from saved
            // state.
            Entities.SaveChanges();
            new CoverPageDialog { DataContext = this.Handbook, Owner = Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// Occurs when the StylesAndFonts command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void StylesAndFonts_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.SaveChanges();
            new StylesAndFontsDialog { DataContext = this.Handbook, Owner = Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// Occurs when the HeaderAndFooter command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HeaderAndFooter_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.SaveChanges();
            new HeaderAndFooterDialog { DataContext = this.Handbook, Owner = Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// Occurs when the SignaturePage command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void SignaturePage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.SaveChanges();
            new SignaturePageDialog { DataContext = this.Handbook, Owner = Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// Occurs when the PageSetup command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void PageSetup_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Pending edits are committed before the dialog opens. A second commit happens only
            // when the user confirms with OK.
            Entities.SaveChanges();

            PageSetupDialog dialog = new PageSetupDialog(this.Handbook) { Owner = Window.GetWindow(this), Title = "Page Setup", Header = "Handbook", OkButtonLabel = "OK" };
            if (dialog.ShowDialog() == true)
            {
                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Occurs when the PrintPreview command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void PrintPreview_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Ask to save changes.
            if (!this.HandbookSectionControl.AskToSaveChanges())
            {
                return;
            }

            // In trial mode only the licence prompt is shown. Choosing Yes opens the licence
            // dialog, and choosing No does nothing.
            if (((App)Application.Current).IsTrialVersion(Entities))
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Display the trial mode invalid operation dialog.
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "You are using Bright Contracts in Trial mode, which does not allow printing or exporting of handbooks, contracts or privacy policies.",
                    AdditionalInformation = "To print or export handbooks, contracts or privacy policies, you must purchase a Standard or Bureau licence at www.licence-store.example. If you already have a Standard licence, please ensure you have opened an employer file with the correct registered employer name.",
                    YesButtonLabel = "Enter Licence Key...",
                    NoButtonLabel = "Cancel",
                    IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/bc-48x48.png")),
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                FixedDocumentViewerWindow window = new FixedDocumentViewerWindow
                {
                    Title = this.GetHandbookDocumentTitle(),
                    IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = true,
                    IsIndeterminateLoading = true,
                    IsPrintLandscape = this.Handbook.IsLandscape
                };

                // The window is shown before the document is generated, so its loading indicator
                // is visible while the XPS file is built.
                this.FindWindow<MainWindow>().RegisterChildWindow(window);
                window.Show();

                this.Handbook.CreateTemporaryXpsDocument(
                    this.Dispatcher,
                    (filePath) =>
                        {
                            ((App)Application.Current).TrackTemporaryFile(filePath);

                            // NOTE: Need to check if the window has been closed since the operation started.
                            if (!window.IsLoaded)
                            {
                                try
                                {
                                    File.Delete(filePath);
                                }
                                catch
                                {
                                    // NOTE: Do nothing...
                                }

                                return;
                            }

                            // NOTE: Use XpsDocument for large document fixed document viewing.
                            XpsDocument document = new XpsDocument(filePath, FileAccess.Read);
                            window.Closed += (s, a) =>
                                {
                                    document.Close();
                                    try
                                    {
                                        File.Delete(filePath);
                                    }
                                    catch
                                    {
                                        // NOTE: Do nothing...
                                    }
                                };

                            // The loading indicator is cleared just before the finished document
                            // is assigned.
                            window.IsIndeterminateLoading = false;
                            window.Document = document.GetFixedDocumentSequence();
                        },
                    false);
            }
        }

        /// <summary>
        /// Occurs when the Print command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Ask to save changes.
            if (!this.HandbookSectionControl.AskToSaveChanges())
            {
                return;
            }

            if (((App)Application.Current).IsTrialVersion(Entities))
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Display the trial mode invalid operation dialog.
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "You are using Bright Contracts in Trial mode, which does not allow printing or exporting of handbooks, contracts or privacy policies.",
                    AdditionalInformation = "To print or export handbooks, contracts or privacy policies, you must purchase a Standard or Bureau licence at www.licence-store.example. If you already have a Standard licence, please ensure you have opened an employer file with the correct registered employer name.",
                    YesButtonLabel = "Enter Licence Key...",
                    NoButtonLabel = "Cancel",
                    IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/bc-48x48.png")),
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                PrintDialog printDialog = new PrintDialog();

                // NOTE: Fix the print ticket to avoid issue with mers700b1.dll on Vista 64-bit.
                printDialog.FixPrintTicket();
                // Set before the dialog opens, so the handbook's orientation is the default the
                // user sees.
                printDialog.PrintTicket.PageOrientation = this.Handbook.IsLandscape ? PageOrientation.Landscape : PageOrientation.Portrait;

                // Cancelling here happens before any temporary document is generated.
                if (printDialog.ShowDialog() != true)
                {
                    return;
                }

                this.Handbook.CreateTemporaryXpsDocument(
                    this.Dispatcher,
                    (filePath) =>
                        {
                            ((App)Application.Current).TrackTemporaryFile(filePath);

                            // Printing runs inside the using block. The file is deleted only after
                            // the package is closed and disposed, since an open package holds the
                            // file.
                            using (XpsDocument document = new XpsDocument(filePath, FileAccess.Read))
                            {
                                printDialog.PrintDocument(document.GetFixedDocumentSequence().DocumentPaginator, this.GetHandbookDocumentTitle());
                                document.Close();
                            }

                            try
                            {
                                File.Delete(filePath);
                            }
                            catch
                            {
                                // NOTE: Do nothing...
                            }
                        },
                    false);
            }
        }

        /// <summary>
        /// Occurs when the ExportPdf command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void ExportPdf_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Ask to save changes.
            if (!this.HandbookSectionControl.AskToSaveChanges())
            {
                return;
            }

            if (((App)Application.Current).IsTrialVersion(Entities))
            {
                // NOTE: Display the trial mode invalid operation dialog.
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "You are using Bright Contracts in Trial mode, which does not allow printing or exporting of handbooks, contracts or privacy policies.",
                    AdditionalInformation = "To print or export handbooks, contracts or privacy policies, you must purchase a Standard or Bureau licence at www.licence-store.example. If you already have a Standard licence, please ensure you have opened an employer file with the correct registered employer name.",
                    YesButtonLabel = "Enter Licence Key...",
                    NoButtonLabel = "Cancel",
                    IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/bc-48x48.png")),
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Export options.
                ExportPdfDialog exportDialog = new ExportPdfDialog { Owner = Window.GetWindow(this) };
                // Cancelling either the options dialog or the save dialog ends the export before
                // any work is done.
                if (exportDialog.ShowDialog() != true)
                {
                    return;
                }

                SaveFileDialog dialog = new SaveFileDialog
                {
                    FileName = this.GetHandbookDocumentTitle(),
                    Filter = "PDF Documents (*.pdf)|*.pdf",
                    OverwritePrompt = true,
                    AddExtension = true
                };

                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                // NOTE: Delete the selected file first to prevent having to move file.
                if (!DeleteExistingFile(dialog.FileName))
                {
                    return;
                }

                this.Handbook.CreateTemporaryXpsDocument(
                    this.Dispatcher,
                    (filePath) =>
                        {
                            ((App)Application.Current).TrackTemporaryFile(filePath);

                            // NOTE: Check if a password is required.
                            if (exportDialog.IsPasswordRequired)
                            {
                                // NOTE: Need a physical file in order to set the password.
                                string temporaryPdfFilename = System.IO.Path.GetTempFileName();
                                ((App)Application.Current).TrackTemporaryFile(temporaryPdfFilename);
                                XpsConverter.Convert(filePath, temporaryPdfFilename, 0);

                                // Setting UserPassword makes PDFsharp encrypt the saved file, so a
                                // password is required to open it. Only this protected copy is
                                // written to the chosen path.
                                using (PdfDocument document = PdfReader.Open(temporaryPdfFilename, PdfDocumentOpenMode.Modify))
                                {
                                    PdfSecuritySettings securitySettings = document.SecuritySettings;
                                    securitySettings.UserPassword = exportDialog.Password;
                                    document.Save(dialog.FileName);
                                }

                                // Both deletes share one try, so if the first fails the second is
                                // skipped.
                                try
                                {
                                    File.Delete(temporaryPdfFilename);
                                    File.Delete(filePath);
                                }
                                catch
                                {
                                    // NOTE: Do nothing...
                                }
                            }
                            else
                            {
                                XpsConverter.Convert(filePath, dialog.FileName, 0);
                                try
                                {
                                    File.Delete(filePath);
                                }
                                catch
                                {
                                    // NOTE: Do nothing...
                                }
                            }

                            // Opens the exported file with its associated application through the
                            // shell.
                            if (exportDialog.IsAutoOpen)
                            {
                                Process.Start(dialog.FileName);
                            }
                        },
                    false);
            }
        }

        /// <summary>
        /// Occurs when the ExportXps command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void ExportXps_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Ask to save changes.
            if (!this.HandbookSectionControl.AskToSaveChanges())
            {
                return;
            }

            if (((App)Application.Current).IsTrialVersion(Entities))
            {
                // NOTE: Display the trial mode invalid operation dialog.
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "You are using Bright Contracts in Trial mode, which does not allow printing or exporting of handbooks, contracts or privacy policies.",
                    AdditionalInformation = "To print or export handbooks, contracts or privacy policies, you must purchase a Standard or Bureau licence at www.licence-store.example. If you already have a Standard licence, please ensure you have opened an employer file with the correct registered employer name.",
                    YesButtonLabel = "Enter Licence Key...",
                    NoButtonLabel = "Cancel",
                    IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/bc-48x48.png")),
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog
                {
                    FileName = this.GetHandbookDocumentTitle(),
                    Filter = "XPS Documents (*.xps)|*.xps",
                    OverwritePrompt = true,
                    AddExtension = true
                };

                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                // NOTE: Delete the selected file first to prevent having to move file.
                // An existing file is removed before CreateXpsDocument writes to that path.
                if (!DeleteExistingFile(dialog.FileName))
                {
                    return;
                }

                this.Handbook.CreateXpsDocument(dialog.FileName, false);
            }
        }

        /// <summary>
        /// Deletes an existing file at the chosen path; a file in use is reported and false returned.
        /// </summary>
        private bool DeleteExistingFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                    new MessageDialog
                    {
                        Title = "Bright Contracts",
                        Message = "The selected file is in use by another process and cannot be overwritten.",
                        Owner = Window.GetWindow(this)
                    }.ShowDialog();

                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Node Commands

        /// <summary>
        /// Occurs when the ExpandAllNodes command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void ExpandAllNodes_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            foreach (TreeViewItem treeViewItem in this.HandbookSectionsTreeView.FindVisualDescendants<TreeViewItem>(e => !e.IsExpanded, true))
            {
                treeViewItem.IsExpanded = true;
            }
        }

        /// <summary>
        /// Occurs when the CollapseAllNodes command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void CollapseAllNodes_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            foreach (TreeViewItem treeViewItem in this.HandbookSectionsTreeView.FindVisualDescendants<TreeViewItem>(e => e.IsExpanded, true))
            {
                treeViewItem.IsExpanded = false;
            }
        }

        #endregion

        #region Handbook Section Commands

        /// <summary>
        /// Occurs when the AddHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void AddHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Make sure all changes are commited first!
            Entities.SaveChanges();

            // NOTE: Keep a local reference to the parent handbook section since the dialog may change the context to the newly added subsection.
            HandbookSection parentHandbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            // With no command parameter and no section shown, there is no parent to add under.
            if (parentHandbookSection == null)
            {
                return;
            }

            AddHandbookSectionDialog dialog = new AddHandbookSectionDialog(this.Handbook, parentHandbookSection) { OwnerControl = this };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The parent chosen in the dialog is used for the add, while the navigation below goes
            // to the section captured earlier.
            this.Handbook.AddSection(dialog.ParentSection, dialog.SectionTitle);
            Entities.SaveChanges();

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Navigate to the parent handbook section to guarantee both binding and tree view selection.
            this.FindNavigator().Navigate(this.Dispatcher, string.Format("Handbook/Section[Id={0}]", parentHandbookSection.Id));
        }

        /// <summary>
        /// Occurs when the OptionalHandbookSections command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void OptionalHandbookSections_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // NOTE: Make sure all changes are commited first!
            Entities.SaveChanges();

            OptionalHandbookSectionsDialog dialog = new OptionalHandbookSectionsDialog { OwnerControl = this };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            List<AdditionalHandbookSectionOption> handbookSections = dialog.GetSelectedHandbookSectionOptions();
            // An empty selection adds nothing and does not commit.
            if (handbookSections.Count == 0)
            {
                return;
            }

            this.Handbook.AddPredefinedSections(handbookSections.Select(e => e.Id), true);
            Entities.SaveChanges();
        }

        /// <summary>
        /// Occurs when the MoveToFirstHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void MoveToFirstHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            ObservableCollection<HandbookSection> containingHandbookSection;
            if (!handbookSection.ParentSectionId.HasValue)
            {
                // Siblings of a top-level section come from the root collection. Otherwise they
                // come from the parent container's ItemsSource, which must also be a
                // ListCollectionView over an ObservableCollection.
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                TreeViewItem relevantTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection.ParentSection));
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)relevantTreeViewItem.ItemsSource).SourceCollection;
            }

            int index = containingHandbookSection.IndexOf(handbookSection);
            // Index 0 is already first, and -1 means the section is not in the collection. Either
            // way nothing moves. For example, Move(2, 0) on [A, B, C] gives [C, A, B].
            if (index > 0)
            {
                containingHandbookSection.Move(index, 0);
            }

            this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();
            // The move only changed the view's collection. This call writes Order values from the
            // tree and commits.
            this.SaveHandbookSectionOrder();
        }

        /// <summary>
        /// Occurs when the MoveUpHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void MoveUpHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            ObservableCollection<HandbookSection> containingHandbookSection;
            if (!handbookSection.ParentSectionId.HasValue)
            {
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                TreeViewItem relevantTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection.ParentSection));
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)relevantTreeViewItem.ItemsSource).SourceCollection;
            }

            int index = containingHandbookSection.IndexOf(handbookSection);
            // A section already first, or not found, stays where it is.
            if (index > 0)
            {
                containingHandbookSection.Move(index, index - 1);
            }

            this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();

            this.SaveHandbookSectionOrder();
        }

        /// <summary>
        /// Occurs when the MoveDownHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void MoveDownHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            ObservableCollection<HandbookSection> containingHandbookSection;
            if (!handbookSection.ParentSectionId.HasValue)
            {
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                TreeViewItem relevantTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection.ParentSection));
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)relevantTreeViewItem.ItemsSource).SourceCollection;
            }

            int index = containingHandbookSection.IndexOf(handbookSection);
            // A section already last stays where it is.
            if (index < containingHandbookSection.Count - 1)
            {
                containingHandbookSection.Move(index, index + 1);
            }

            this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();
            this.SaveHandbookSectionOrder();
        }

        /// <summary>
        /// Occurs when the MoveToLastHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void MoveToLastHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            ObservableCollection<HandbookSection> containingHandbookSection;
            if (!handbookSection.ParentSectionId.HasValue)
            {
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                TreeViewItem relevantTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection.ParentSection));
                containingHandbookSection = (ObservableCollection<HandbookSection>)((ListCollectionView)relevantTreeViewItem.ItemsSource).SourceCollection;
            }

            int index = containingHandbookSection.IndexOf(handbookSection);
            if (index < containingHandbookSection.Count - 1)
            {
                // Move(0, 2) on [A, B, C] gives [B, C, A].
                containingHandbookSection.Move(index, containingHandbookSection.Count - 1);
            }

            this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();
            this.SaveHandbookSectionOrder();
        }

        #endregion

        #region Node Commands
        /// <summary>
        /// Occurs when the PrintHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void PrintHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            FlowDocument document = handbookSection.GetDocument();

            // The file GetTempFileName creates is deleted at once, so XpsDocument can create a new
            // package under that unique name.
            string temporaryXpsFilename = System.IO.Path.GetTempFileName();
            File.Delete(temporaryXpsFilename);

            using (XpsDocument xpsDocument = new XpsDocument(temporaryXpsFilename, FileAccess.ReadWrite))
            {
                //////////////////////////////////////////////////////////////////////////
                // NOTE: Convert the flow document to a fixed document for printing.
                XpsDocumentWriter xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                // Paginating the flow document writes it into the package as fixed pages.
                xpsDocumentWriter.Write(((IDocumentPaginatorSource)document).DocumentPaginator);

                // The viewer is modal and sits inside the using block, because the package must
                // stay open while its pages are displayed.
                new FixedDocumentViewerWindow
                {
                    Title = handbookSection.Title,
                    Document = xpsDocument.GetFixedDocumentSequence(),
                    IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                    IsPrintLandscape = Entities.Handbook.IsLandscape
                }.ShowDialog();

                xpsDocument.Close();
            }

            // Invoking a no-op at SystemIdle priority blocks until every queued dispatcher
            // operation with a higher priority has run. This lets pending work on the document
            // finish before the temporary file is deleted.
            document.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(e => { return null; }), null);

            File.Delete(temporaryXpsFilename);
        }

        /// <summary>
        /// Occurs when the DeleteHandbookSection command has been executed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void DeleteHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandbookSection handbookSection = args.Parameter as HandbookSection ?? this.HandbookSectionControl.HandbookSection;
            if (handbookSection == null)
            {
                return;
            }

            // Sections with an AdminId get the dedicated dialog. Sections without one are
            // described to the user as manually added.
            if (handbookSection.AdminId != null)
            {
                if (new DeleteHandbookSectionDialog { Title = "Bright Contracts", DataContext = handbookSection, Owner = Window.GetWindow(this) }.ShowDialog() != true)
                {
                    return;
                }
            }
            else
            {
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = string.Format("Are you sure to want to delete '{0}'?", handbookSection.Title),
                    AdditionalInformation = "This section was added manually, and is not part of the recommended handbook content. This action cannot be undone." + (handbookSection.ChildSections.Any() ? " Any subsections will also be deleted." : string.Empty),
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() != true)
                {
                    return;
                }
            }

            handbookSection.Delete(Entities);
            // Order values are rewritten from what the tree shows, then committed. For example,
            // after deleting B from [A, B, C], A=1 and C=2.
            this.SaveHandbookSectionOrder();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Saves the order of the handbook sections from the tree view.
        /// </summary>
        /// <param name="doNotCommit">Do not commit the changes.</param>
        private void SaveHandbookSectionOrder(bool doNotCommit = false)
        {
            // Before Loaded has set the DataContext there is no tree to read from, so nothing is
            // saved.
            if (this.DataContext == null)
            {
                return;
            }

            // Top-level sections are numbered from 1 in the order the tree shows them. Three
            // sections get 1, 2 and 3.
            int currentOrder = 0;
            foreach (HandbookSection handbookSection in (ObservableCollection<HandbookSection>)((ListCollectionView)this.HandbookSectionsTreeView.ItemsSource).SourceCollection)
            {
                currentOrder++;
                // Only writes when the value differs, so top-level sections already in place are
                // not assigned again.
                if (handbookSection.Order != currentOrder)
                {
                    handbookSection.Order = currentOrder;
                }

                if (handbookSection.ChildSections.Count > 0)
                {
                    this.SaveChildHandbookSectionOrder(this.HandbookSectionsTreeView, handbookSection);
                }
            }

            if (!doNotCommit)
            {
                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Saves the order of the child handbook sections from the tree view.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="handbookSection">The handbook section.</param>
        private void SaveChildHandbookSectionOrder(Visual parent, HandbookSection handbookSection)
        {
            // Child order is read from the generated TreeViewItem, not the model. If no container
            // is found, this subtree's order and expanded state are left as they were.
            TreeViewItem container = parent.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection));
            if (container == null)
            {
                return;
            }

            // NOTE: While we're here, save the expanded state!
            handbookSection.IsExpanded = container.IsExpanded;

            int currentOrder = 0;
            foreach (HandbookSection childHandbookSection in (ObservableCollection<HandbookSection>)((ListCollectionView)container.ItemsSource).SourceCollection)
            {
                currentOrder++;
                // Child orders are 1-based within each sibling list, following display order. For
                // example, children shown as [C, A, B] get C=1, A=2, B=3.
                childHandbookSection.Order = currentOrder;

                if (childHandbookSection.ChildSections.Count > 0)
                {
                    // The search is rooted at this container so that only its descendants are
                    // matched.
                    this.SaveChildHandbookSectionOrder(container, childHandbookSection);
                }
            }
        }

        /// <summary>
        /// Sets the current path.
        /// </summary>
        /// <param name="path">The navigation path.</param>
        public void Navigate(NavigationPath path)
        {
            ////////////////////////////////////////////////////////////////////////
            // NOTE: The path should have at least one instruction.
            if (!path.HasInstructions())
            {
                return;
            }

            NavigationInstruction instruction = path.Instructions.First();

            ////////////////////////////////////////////////////////////////////////
            // NOTE: When we recieve an instruction we need to set the handbook section.
            int handbookSectionId = int.Parse(instruction["Id"]);
            HandbookSection handbookSection = Entities.HandbookSections.FirstOrDefault(e => e.Id == handbookSectionId);

            // An Id with no matching section is ignored.
            if (handbookSection != null)
            {
                // The most recent section is persisted immediately. This SaveChanges also commits
                // any other pending edits in the context.
                Entities.Employer.MostRecentHandbookSectionId = handbookSection.Id;
                Entities.SaveChanges();

                this.HandbookSectionControl.DataContext = handbookSection;

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Hide the old selection indicator.
                if (this.HandbookSectionsTreeView.SelectedItem == null || !ReferenceEquals(this.HandbookSectionsTreeView.SelectedItem, handbookSection))
                {
                    // NOTE: Temporarily remove event handler to prevent recursive navigation.
                    this.HandbookSectionsTreeView.SelectedItemChanged -= this.HandbookSectionsTreeView_SelectedItemChanged;
                    // The selection is set with the handler detached, so it does not start a
                    // second navigation.
                    SetSelectedItem(ref this.HandbookSectionsTreeView, handbookSection);

                    // NOTE: Add the event handler again.
                    this.HandbookSectionsTreeView.SelectedItemChanged += this.HandbookSectionsTreeView_SelectedItemChanged;
                }
            }
        }
        #endregion

        #region Shared Methods

        /// <summary>
        /// Handles the OnPreviewMouseLeftButtonDown event for the Handbook Sections TreeView
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void HandbookSectionsTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging only starts while Alt alone is held. A plain click keeps normal selection
            // behaviour, and Alt combined with other modifiers does not match.
            this.HandbookSectionsTreeView.PreviewMouseMove -= this.HandbookSectionsTreeView_PreviewMouseMove;
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // Recorded relative to the window root, matching the GetPosition(null) used in the
                // move handler.
                _mouseDownPoint = e.GetPosition(null);
                this.HandbookSectionsTreeView.PreviewMouseMove += this.HandbookSectionsTreeView_PreviewMouseMove;
            }
        }

        /// <summary>
        /// Occurs when the handbook sections tree view preview mouse move event occurs.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookSectionsTreeView_PreviewMouseMove(object sender, MouseEventArgs args)
        {
            // DoDragDrop below does not return until the drop completes or is cancelled. This flag
            // stops a second drag from starting while one is in progress.
            if (_isDragging)
            {
                return;
            }

            Point point = args.GetPosition(null);
            Vector diff = _mouseDownPoint - point;

            if (args.LeftButton == MouseButtonState.Pressed)
            {
                // A drag only starts once the pointer has moved beyond the system drag threshold
                // on either axis.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    ////////////////////////////////////////////////////////////////////////
                    // NOTE: Hot track the popup with the mouse by tracking previewdragenter and previewdragleave on grid.
                    this.HandbookSectionsTreeView.PreviewMouseMove -= this.HandbookSectionsTreeView_PreviewMouseMove;

                    TreeViewItem treeViewItem = ((Visual)args.OriginalSource).FindVisualAncestor<TreeViewItem>();
                    if (treeViewItem == null)
                    {
                        return;
                    }

                    ////////////////////////////////////////////////////////////////////////
                    // NOTE: Track for scrolling.
                    this.HandbookSectionsTreeViewScrollViewer.DragOver += this.HandbookSectionsTreeViewScrollViewer_DragOver;
                    _timer.Elapsed += this.Timer_Elapsed;
                    _timer.Start();

                    this.MyGrid.PreviewDragEnter += this.DragPanel_PreviewDragEnter;
                    this.MyGrid.PreviewDragOver += this.DragPanel_PreviewDragOver;
                    this.MyGrid.PreviewDragLeave += this.DragPanel_PreviewDragLeaveOrDrop;
                    this.MyGrid.PreviewDrop += this.DragPanel_PreviewDragLeaveOrDrop;

                    this.HandbookSectionsTreeView.DragEnter += this.HandbookSectionsTreeView_DragEnter;
                    this.HandbookSectionsTreeView.Drop += this.HandbookSectionsTreeView_Drop;

                    _isDragging = true;

                    HandbookSection handbookSection = (HandbookSection)treeViewItem.DataContext;

                    // The format name "HandbookSection" must match the names used in
                    // GetDataPresent and GetData in the drag enter, drop and popup handlers.
                    DataObject dataObject = new DataObject("HandbookSection", handbookSection);
                    DragDrop.DoDragDrop(treeViewItem, dataObject, DragDropEffects.Move);

                    // From here on, everything attached above is detached. This runs because
                    // DoDragDrop has returned, whether the drag ended in a drop or was cancelled.
                    _isDragging = false;

                    this.HandbookSectionsTreeView.Drop -= this.HandbookSectionsTreeView_Drop;
                    this.HandbookSectionsTreeView.DragEnter -= this.HandbookSectionsTreeView_DragEnter;

                    this.MyGrid.PreviewDragEnter -= this.DragPanel_PreviewDragEnter;
                    this.MyGrid.PreviewDragOver -= this.DragPanel_PreviewDragOver;
                    this.MyGrid.PreviewDragLeave -= this.DragPanel_PreviewDragLeaveOrDrop;
                    this.MyGrid.PreviewDrop -= this.DragPanel_PreviewDragLeaveOrDrop;

                    _timer.Stop();
                    _timer.Elapsed -= this.Timer_Elapsed;

                    this.HandbookSectionsTreeViewScrollViewer.DragOver -= this.HandbookSectionsTreeViewScrollViewer_DragOver;

                    // Closes the popup however the drag ended, including a cancel that raised no
                    // leave or drop on the grid.
                    this.MyPopup.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Occurs when the timer elapses.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
            // Elapsed is raised on a thread-pool thread, and the ScrollViewer may only be touched
            // on its own UI thread, so the scroll is marshalled through the Dispatcher.
            this.Dispatcher.BeginInvoke(
                new Action(() =>
                { // NOTE: We need to invoke on the main thread.
                    // A null direction means the pointer is in the middle band, so a tick does
                    // nothing.
                    if (!_scrollDirection.HasValue)
                    {
                        return;
                    }

                    if (_scrollDirection.Value)
                    {
                        // Scrolling up only happens while the offset is above zero.
                        if (this.HandbookSectionsTreeViewScrollViewer.VerticalOffset > 0)
                        {
                            this.HandbookSectionsTreeViewScrollViewer.ScrollToVerticalOffset(this.HandbookSectionsTreeViewScrollViewer.VerticalOffset - ScrollAmount);
                        }
                    }
                    else
                    {
                        // Scrolling down stops once the offset reaches ExtentHeight minus
                        // ViewportHeight. With an extent of 1000 and a viewport of 400, that limit
                        // is 600.
                        if (this.HandbookSectionsTreeViewScrollViewer.VerticalOffset < this.HandbookSectionsTreeViewScrollViewer.ExtentHeight - this.HandbookSectionsTreeViewScrollViewer.ViewportHeight)
                        {
                            this.HandbookSectionsTreeViewScrollViewer.ScrollToVerticalOffset(this.HandbookSectionsTreeViewScrollViewer.VerticalOffset + ScrollAmount);
                        }
                    }
                }));
        }

        /// <summary>
        /// Occurs when the handbook sections tree view scroll viewer drag over event occurs.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookSectionsTreeViewScrollViewer_DragOver(object sender, DragEventArgs args)
        {
            Point point = args.GetPosition(this.HandbookSectionsTreeViewScrollViewer);
            // The top and bottom 20 units act as scroll zones. With ActualHeight 500, Y below 20
            // scrolls up, Y of 480 or more scrolls down, and anything between stops scrolling.
            if (point.Y < ScrollTolerance)
            {
                _scrollDirection = true;
            }
            else
            {
                if (point.Y >= this.HandbookSectionsTreeViewScrollViewer.ActualHeight - ScrollTolerance)
                {
                    _scrollDirection = false;
                }
                else
                {
                    _scrollDirection = null;
                }
            }
        }

        /// <summary>
        /// Occurs when the drag panel preview drag enter event has occurred.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void DragPanel_PreviewDragEnter(object sender, DragEventArgs args)
        {
            // The popup holds a single TextBlock, which shows the title of the section being
            // dragged.
            this.MyPopup.FindDescendant<TextBlock>().Text = ((HandbookSection)args.Data.GetData("HandbookSection")).Title;
            this.MyPopup.IsOpen = true;
        }

        /// <summary>
        /// Occurs when the drag panel preview drag over event has occurred.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void DragPanel_PreviewDragOver(object sender, DragEventArgs args)
        {
            // The popup uses AbsolutePoint placement, so its offsets are in screen coordinates. A
            // pointer at screen (400, 300) puts the popup at (425, 310), clear of the cursor.
            Point currentPoint = this.PointToScreen(args.GetPosition(this));
            this.MyPopup.HorizontalOffset = currentPoint.X + 25;
            this.MyPopup.VerticalOffset = currentPoint.Y + 10;
        }

        /// <summary>
        /// Occurs when the drag panel preview drag leave or drop event has occurred.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void DragPanel_PreviewDragLeaveOrDrop(object sender, DragEventArgs args)
        {
            this.MyPopup.IsOpen = false;
        }

        /// <summary>
        /// Occurs when the handbook sections tree view drag enter event has occurred.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookSectionsTreeView_DragEnter(object sender, DragEventArgs args)
        {
            // Refuses the drag when the data lacks the "HandbookSection" format or the event's
            // Source is the tree view itself.
            if (!args.Data.GetDataPresent("HandbookSection") || ReferenceEquals(sender, args.Source))
            {
                args.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Occurs when the handbook sections tree view drop event has occurred.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void HandbookSectionsTreeView_Drop(object sender, DragEventArgs args)
        {
            if (!args.Data.GetDataPresent("HandbookSection"))
            {
                return;
            }

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Fix for binding in tree view once item is in new parent.
            HandbookSection handbookSection = (HandbookSection)args.Data.GetData("HandbookSection");

            TreeViewItem relevantVisualTreeViewItem = ((Visual)args.OriginalSource).FindVisualAncestor<TreeViewItem>();
            if (relevantVisualTreeViewItem == null)
            {
                return;
            }

            HandbookSection relevantVisualHandbookSection = (HandbookSection)relevantVisualTreeViewItem.DataContext;

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Under no circumstances can we allow something to get dropped on itself.
            if (relevantVisualHandbookSection == handbookSection)
            {
                return;
            }

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Check if we're being dropped on the current parent.
            if (relevantVisualHandbookSection == handbookSection.ParentSection)
            {
                new MessageDialog { Title = "Bright Contracts", Message = string.Format("'{0}' cannot be moved here.", handbookSection.Title), AdditionalInformation = string.Format("'{0}' is already the parent section of '{1}'.", relevantVisualHandbookSection.Title, handbookSection.Title), Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            ////////////////////////////////////////////////////////////////////////
            // NOTE: Could the visual parent tree view item belong to a child of the dragged item?
            if (relevantVisualHandbookSection.IsDescendantOf(handbookSection))
            {
                new MessageDialog { Title = "Bright Contracts", Message = string.Format("'{0}' cannot be moved here.", handbookSection.Title), AdditionalInformation = string.Format("'{0}' is currently a descendant section of '{1}'.", relevantVisualHandbookSection.Title, handbookSection.Title), Owner = Window.GetWindow(this) }.ShowDialog();
            }
            else
            {
                // Only an explicit No (false) cancels the move.
                if (new YesNoDialog { Title = "Bright Contracts", Message = string.Format("Are you sure you wish to change the parent section of '{0}' to '{1}'?", handbookSection.Title, relevantVisualHandbookSection.Title), AdditionalInformation = null, Owner = Window.GetWindow(this) }.ShowDialog() == false)
                {
                    return;
                }

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Check if the item was selected beforehand.
                bool wasSelectedBeforehand = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection)).IsSelected;
                // Captured before the reparent, because the reparent itself creates pending
                // changes.
                bool hadChangesBeforehand = Entities.HasChanges();

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Temporarily remove event handler to prevent recursive navigation.
                if (wasSelectedBeforehand)
                {
                    // Removing the selected item changes the tree's selection, which would
                    // otherwise trigger a navigation.
                    this.HandbookSectionsTreeView.SelectedItemChanged -= this.HandbookSectionsTreeView_SelectedItemChanged;
                }

                // The removal runs first, while the item's container still sits under its old
                // parent. The add runs after ParentSection is reassigned, because it looks up the
                // target container by ParentSectionId.
                this.Handbook_HandbookSectionRemoved(null, new ItemEventArgs<HandbookSection>(handbookSection));
                handbookSection.ParentSection = relevantVisualHandbookSection;
                this.Handbook_HandbookSectionAdded(null, new ItemEventArgs<HandbookSection>(handbookSection));

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Set the added was selected beforehand.
                relevantVisualTreeViewItem.IsExpanded = true;
                relevantVisualTreeViewItem.UpdateLayout();
                TreeViewItem newSelectedTreeViewItem = this.HandbookSectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, handbookSection));
                if (wasSelectedBeforehand)
                {
                    newSelectedTreeViewItem.IsSelected = true;

                    // NOTE: Add the event handler again.
                    this.HandbookSectionsTreeView.SelectedItemChanged += this.HandbookSectionsTreeView_SelectedItemChanged;
                }

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Ensure the node is expanded to the level required.
                relevantVisualTreeViewItem.IsExpanded = true;

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Ensure the changed node is in view.
                newSelectedTreeViewItem.BringIntoView();

                ////////////////////////////////////////////////////////////////////////
                // NOTE: Save the changes if we had no changes beforehand.
                if (!hadChangesBeforehand)
                {
                    this.SaveHandbookSectionOrder();
                }
            }
        }

        /// <summary>
        /// Sets the selected item.
        /// </summary>
        /// <param name="control">The tree view.</param>
        /// <param name="item">The item to become selected.</param>
        public static void SetSelectedItem(ref TreeView control, object item)
        {
            try
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Find the tree view item related to the model.
                TreeViewItem container = control.FindVisualDescendant<TreeViewItem>(e => ReferenceEquals(e.DataContext, item));

                if (container != null)
                {
                    ////////////////////////////////////////////////////////////////////////
                    // NOTE: Select is internal, so we find the method and invoke it.
                    MethodInfo selectMethod = typeof(TreeViewItem).GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic);
                    selectMethod.Invoke(container, new object[] { true });

                    ////////////////////////////////////////////////////////////////////////
                    // NOTE: Bring the visual into view.
                    container.BringIntoView();
                }
            }
            catch
            {
                // NOTE: Do nothing...
            }
        }

        /// <summary>
        /// Gets the title used for the document.
        /// </summary>
        /// <returns>The handbook document title.</returns>
        private string GetHandbookDocumentTitle()
        {
            // TradeName is preferred. When it is null or empty, Name is used, giving "Handbook - "
            // followed by the employer's Name.
            return string.Format("Handbook - {0}", !string.IsNullOrEmpty(Entities.Employer.TradeName) ? Entities.Employer.TradeName : Entities.Employer.Name);
        }

        #endregion

        /// <summary>
        /// Occurs when the Update button has been clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void UpdateButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.HandbookSectionControl.AskToSaveChanges())
            {
                return;
            }

            // An expired licence blocks both applying and skipping content updates.
            if (((App)Application.Current).Licence.IsExpired())
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Display the licence expired dialog.
                YesNoDialog licenceExpiredDialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = string.Format("Your licence expired on {0}.", ((App)Application.Current).GetLicenceExpiryDateTime().Value.ToString("d MMMM, yyyy")),
                    AdditionalInformation = "You will need to purchase and activate a new licence to continue.",
                    YesButtonLabel = "Upgrade licence...",
                    NoButtonLabel = "Cancel",
                    Owner = Window.GetWindow(this)
                };

                if (licenceExpiredDialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "Are you sure you want to update your handbook with the latest available content?",
                    AdditionalInformation = "Sections you have changed will not be automatically updated.",
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                // The main window must accept the new definition before any content is changed.
                // Only then is the handbook updated, the shown section refreshed, and everything
                // committed.
                if (this.FindWindow<MainWindow>().AcceptUpdateForHandbookSectionsDefinition())
                {
                    this.Handbook.Update();
                    this.HandbookSectionControl.RefreshContent();

                    Entities.SaveChanges();

                    new UpdatedHandbookSectionsDialog { Owner = Window.GetWindow(this) }.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Occurs when the skip update button has been clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void SkipUpdateButton_Click(object sender, RoutedEventArgs args)
        {
            if (((App)Application.Current).Licence.IsExpired())
            {
                ////////////////////////////////////////////////////////////////////////
                // NOTE: Display the licence expired dialog.
                YesNoDialog licenceExpiredDialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = string.Format("Your licence expired on {0}.", ((App)Application.Current).GetLicenceExpiryDateTime().Value.ToString("d MMMM, yyyy")),
                    AdditionalInformation = "You will need to purchase and activate a new licence to continue.",
                    YesButtonLabel = "Upgrade licence...",
                    NoButtonLabel = "Cancel",
                    Owner = Window.GetWindow(this)
                };

                if (licenceExpiredDialog.ShowDialog() == true)
                {
                    ((App)Application.Current).ShowLicenceDialog();
                }
            }
            else
            {
                YesNoDialog dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = "Are you sure you want to skip this update? Bright Contracts will check for updated Handbook content the next time you open this company.",
                    AdditionalInformation = null,
                    Owner = Window.GetWindow(this)
                };

                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                // The actual skip is handled by the main window.
                this.FindWindow<MainWindow>().SkipUpdateForHandbookSectionsDefinition();
            }
        }

        /// <summary>
        /// Occurs when the view release notes hyperlink has been clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments.</param>
        private void ViewReleaseNotesHyperlink_Click(object sender, RoutedEventArgs args)
        {
            MainWindow window = this.FindWindow<MainWindow>();
            ReleaseNotesDialog dialog = new ReleaseNotesDialog(window.AvailableHandbookSectionsDefinitionReleaseNotes) { Owner = window };
            dialog.ShowDialog();
        }
    }
}
