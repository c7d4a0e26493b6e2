/*
 * Shows a privacy policy's sections as a tree and keeps that tree, the section editor beside it
 * and the saved section order in step. Each level of the tree is a ListCollectionView over an
 * ObservableCollection of sections: the root level is built on load, and child levels are reached
 * through their TreeViewItems, so most methods work only on items currently in the visual tree.
 * Choosing a section goes out through the navigator as a path, and Navigate later receives that
 * path and shows the section. Move commands reorder a level and drag-and-drop with Alt gives a
 * section a new parent, and both then renumber Order across the tree and save. Whenever the code
 * sets the selection itself, it unhooks SelectedItemChanged first, so that the change does not
 * start another navigation.
 */
using System;
using System.Data;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Threading;
using Belvovan.IE.BrightContracts;
using Belvovan.IE.BrightContracts.Controls;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using IDataObject = System.Windows.IDataObject;
using MenuItem = System.Windows.Controls.MenuItem;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Path = System.IO.Path;
using TreeView = System.Windows.Controls.TreeView;
using UserControl = Belvovan.IE.BrightContracts.Controls.UserControl;
using DataObject = System.Windows.DataObject;
using Timer = System.Timers.Timer;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    internal partial class PrivacyPolicyControl :
        UserControl,
        INavigationPathHandler
    {
        /// <summary>
        /// Height of the band at the top and at the bottom of the tree's scroll viewer where a drag
        /// scrolls the tree; ScrollAmount is the offset added or taken away on each timer tick.
        /// </summary>
        private const int ScrollTolerance = 20;
        private const int ScrollAmount = 18;

        /// <summary>
        /// Where Alt plus the left button went down, relative to the window root; mouse moves are
        /// measured against it to decide when a drag begins.
        /// </summary>
        private Point _mouseDownPoint;
        /// <summary>
        /// True only while DragDrop.DoDragDrop is running, which blocks; mouse moves that arrive
        /// meanwhile return at once.
        /// </summary>
        private Boolean _isDragging;
        /// <summary>
        /// Auto-scroll direction while dragging: true scrolls up, false scrolls down, null stops
        /// scrolling. DragOver sets it and the timer reads it.
        /// </summary>
        private Boolean? _scrollDirection;
        /// <summary>
        /// Ticks every 50 ms on a thread-pool thread and runs only during a drag; Timer_Elapsed
        /// moves its work onto the dispatcher.
        /// </summary>
        private readonly Timer _timer = new Timer(50);

        public PrivacyPolicyControl()
        {
            InitializeComponent();
        }

        #region Properties

        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Null until UserControl_Loaded sets DataContext; if DataContext holds anything other than
        /// a PrivacyPolicy, the cast throws.
        /// </summary>
        private PrivacyPolicy PrivacyPolicy
        {
            get
            {
                return (PrivacyPolicy) DataContext;
            }
        }

        #endregion

        #region Content loaded

        private void UserControl_Loaded(Object sender, RoutedEventArgs args)
        {
            // Detaches itself so that a later Loaded event does not rebuild the tree or subscribe
            // to the policy events a second time.
            Loaded -= UserControl_Loaded;

            DataContext = Entities.PrivacyPolicy;
            // The selection handler is off while ItemsSource is replaced, so any selection change
            // this causes does not navigate.
            PrivacyPolicySectionsTreeView.SelectedItemChanged -= PrivacyPolicySectionsTreeView_SelectedItemChanged;
            // Every other method casts ItemsSource back to ListCollectionView and
            // ObservableCollection, so the root level must keep this exact shape.
            var privacyPolicySectionsCollectionView = new ListCollectionView(new ObservableCollection<PrivacyPolicySection>(PrivacyPolicy.GetTopLevelSections()));
            PrivacyPolicySectionsTreeView.ItemsSource = privacyPolicySectionsCollectionView;
            PrivacyPolicySectionsTreeView.SelectedItemChanged += PrivacyPolicySectionsTreeView_SelectedItemChanged;
            PrivacyPolicy.PrivacyPolicySectionAdded += PrivacyPolicy_PrivacyPolicySectionAdded;
            PrivacyPolicy.PrivacyPolicySectionRemoved += PrivacyPolicy_PrivacyPolicySectionRemoved;

            // Until the policy is set up, the setup control is shown, and the handler below
            // removes it once IsSetup turns true.
            if (!PrivacyPolicy.IsSetup)
            {
                SetupPrivacyPolicyControlContainer.Content = new SetupPrivacyPolicyControl();
                PrivacyPolicy.PropertyChanged += PrivacyPolicy_PropertyChanged;
            }
        }

        #endregion

        #region PrivacyPolicy property changed

        private void PrivacyPolicy_PropertyChanged(Object sender, PropertyChangedEventArgs args)
        {
            // Ignores every other property, and ignores IsSetup when it turns false; the setup
            // control is removed only when IsSetup becomes true.
            if (String.CompareOrdinal(args.PropertyName, "IsSetup") != 0 || !PrivacyPolicy.IsSetup)
            {
                return;
            }

            // Unsubscribes so this runs just once; the setup control is not brought back if
            // IsSetup turns false later.
            PrivacyPolicy.PropertyChanged -= PrivacyPolicy_PropertyChanged;

            SetupPrivacyPolicyControlContainer.Content = null;
        }

        #endregion

        #region Expand/Collapse nodes

        private void ExpandAllNodes_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            // Only TreeViewItems already in the visual tree are reached, and the filter skips
            // items that are already expanded.
            foreach (var item in PrivacyPolicySectionsTreeView.FindVisualDescendants<TreeViewItem>(e => !e.IsExpanded))
            {
                item.IsExpanded = true;
            }
        }

        private void CollapseAllNodes_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            // Mirror of expand-all: only realized items that are expanded are found and collapsed.
            foreach (var item in PrivacyPolicySectionsTreeView.FindVisualDescendants<TreeViewItem>(e => e.IsExpanded))
            {
                item.IsExpanded = false;
            }
        }

        #endregion

        #region Selection changed

        private void PrivacyPolicySectionsTreeView_SelectedItemChanged(Object sender, RoutedPropertyChangedEventArgs<Object> args)
        {
            // Guard against the rare case where the selected item is set to null.

            if (PrivacyPolicySectionsTreeView.SelectedItem == null)
            {
                return;
            }

            // Navigate to the new content.

            var navigator = this.FindNavigator();
            // Exactly one of Prevented or Allowed is expected to fire for this navigation, and
            // each handler removes both subscriptions, so they do not pile up across selections.
            navigator.Prevented += Navigator_NavigationPrevented;
            navigator.Allowed += Navigator_NavigationAllowed;
            // With a SelectedValue of 7 this builds
            // "PrivacyPolicy/NewPrivacyPolicy/Section[Id=7]"; Navigate later reads Id with
            // Int32.Parse, so SelectedValue has to format as an integer.
            navigator.Navigate(Dispatcher, String.Format("PrivacyPolicy/NewPrivacyPolicy/Section[Id={0}]", PrivacyPolicySectionsTreeView.SelectedValue));
        }

        #endregion

        #region Navigator.NavigationPrevented

        private void Navigator_NavigationPrevented(Object sender, NavigationEventArgs args)
        {
            // We need to select the policy back to what it was before.

            var navigator = this.FindNavigator();
            // Both handlers are removed first, so a later selection does not see this navigation's
            // handlers again.
            navigator.Prevented -= Navigator_NavigationPrevented;
            navigator.Allowed -= Navigator_NavigationAllowed;

            // Finds the item of the section the editor still shows, because the tree has already
            // moved its selection to the section whose navigation was refused.
            var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == PrivacyPolicySectionControl.PrivacyPolicySection);
            if (!item.IsSelected)
            {
                // Reselecting with the handler attached would start another navigation, so it is
                // unhooked around the assignment.
                PrivacyPolicySectionsTreeView.SelectedItemChanged -= PrivacyPolicySectionsTreeView_SelectedItemChanged;
                item.IsSelected = true;
                PrivacyPolicySectionsTreeView.SelectedItemChanged += PrivacyPolicySectionsTreeView_SelectedItemChanged;
            }
        }

        #endregion

        #region Navigator.NavigationAllowed

        private void Navigator_NavigationAllowed(Object sender, NavigationEventArgs args)
        {
            var navigator = this.FindNavigator();
            // Only cleans up; the new content is shown through Navigate.
            navigator.Prevented -= Navigator_NavigationPrevented;
            navigator.Allowed -= Navigator_NavigationAllowed;
        }

        #endregion

        #region PrivacyPolicy adding/removing PrivacyPolicySection

        /// <summary>
        /// Keeps the tree in step when the policy gains a section. A null ParentSectionId adds it
        /// to the end of the root collection; otherwise it goes to the end of its parent's child
        /// collection.
        /// </summary>
        private void PrivacyPolicy_PrivacyPolicySectionAdded(Object sender, ItemEventArgs<PrivacyPolicySection> args)
        {
            if (args.Item.ParentSectionId == null)
            {
                ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection).Add(args.Item);
            }
            else
            {
                // The parent is matched by Id against each realized TreeViewItem's section. If the
                // parent's item is not in the visual tree, the new section is not added to any
                // tree collection here.
                var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => ((PrivacyPolicySection) e.DataContext).Id == args.Item.ParentSectionId);
                if (item != null)
                {
                    ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection).Add(args.Item);
                }
            }
        }

        /// <summary>
        /// Removes the section from whichever collection shows it. The nearest TreeViewItem
        /// ancestor of the section's item is its parent; with no such ancestor the section is at
        /// the root.
        /// </summary>
        private void PrivacyPolicy_PrivacyPolicySectionRemoved(Object sender, ItemEventArgs<PrivacyPolicySection> args)
        {
            var parent = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == args.Item).FindVisualAncestor<TreeViewItem>();
            if (parent == null)
            {
                ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection).Remove(args.Item);
            }
            else
            {
                ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) parent.ItemsSource).SourceCollection).Remove(args.Item);
            }
        }

        #endregion

        #region Move

        /// <summary>
        /// The section comes from the command parameter, or else from the section open in the
        /// editor; with neither, nothing happens. It is moved only inside its own level.
        /// </summary>
        private void MoveToFirstPrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            ObservableCollection<PrivacyPolicySection> privacyPolicySectionCollection;
            if (privacyPolicySection.ParentSectionId==null)
            {
                // Top-level sections live in the root collection; child sections live in their
                // parent's TreeViewItem collection, which must be realized.
                privacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection.ParentSection);
                privacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection;
            }

            var index = privacyPolicySectionCollection.IndexOf(privacyPolicySection);
            // For [A, B, C], moving C (index 2) to 0 gives [C, A, B]; a section already first is
            // left where it is.
            if (index > 0)
            {
                privacyPolicySectionCollection.Move(index, 0);
            }

            // Brings the selected item into view, which is not always the item that moved when the
            // section came from the command parameter.
            PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();

            // Renumbers the whole tree from its new display order and commits.
            SavePrivacyPolicySectionOrder(false);
        }

        /// <summary>
        /// Same lookup as move-to-first, but moves the section by one place toward the start of its
        /// level.
        /// </summary>
        private void MoveUpPrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            ObservableCollection<PrivacyPolicySection> PrivacyPolicySectionCollection;
            if (privacyPolicySection.ParentSectionId == null)
            {
                PrivacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection.ParentSection);
                PrivacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection;
            }

            var index = PrivacyPolicySectionCollection.IndexOf(privacyPolicySection);
            // For [A, B, C], moving C (index 2) gives [A, C, B]; index 0 has nothing above it, so
            // it is left alone.
            if (index > 0)
            {
                PrivacyPolicySectionCollection.Move(index, index - 1);
            }

            PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();

            SavePrivacyPolicySectionOrder(false);
        }
        /// <summary>
        /// Same lookup, but moves the section by one place toward the end of its level.
        /// </summary>
        private void MoveDownPrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            ObservableCollection<PrivacyPolicySection> privacyPolicySectionCollection;
            if (privacyPolicySection.ParentSectionId == null)
            {
                privacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection.ParentSection);
                privacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection;
            }

            var index = privacyPolicySectionCollection.IndexOf(privacyPolicySection);
            // For [A, B, C], moving B (index 1) to 2 gives [A, C, B]; the last item is left alone.
            if (index < privacyPolicySectionCollection.Count - 1)
            {
                privacyPolicySectionCollection.Move(index, index + 1);
            }

            PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();

            SavePrivacyPolicySectionOrder(false);
        }

        /// <summary>
        /// Same lookup, but moves the section to the end of its level.
        /// </summary>
        private void MoveToLastHPrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            ObservableCollection<PrivacyPolicySection> PrivacyPolicySectionCollection;
            if (privacyPolicySection.ParentSectionId == null)
            {
                PrivacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection;
            }
            else
            {
                var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection.ParentSection);
                PrivacyPolicySectionCollection = (ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection;
            }

            var index = PrivacyPolicySectionCollection.IndexOf(privacyPolicySection);
            // For [A, B, C], moving A (index 0) to Count - 1 = 2 gives [B, C, A].
            if (index < PrivacyPolicySectionCollection.Count - 1)
            {
                PrivacyPolicySectionCollection.Move(index, PrivacyPolicySectionCollection.Count - 1 );
            }

            PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected).BringIntoView();

            SavePrivacyPolicySectionOrder(false);
        }

        #endregion

        #region Print

        /// <summary>
        /// Builds a print preview of one section: its FlowDocument is paginated into a temporary
        /// XPS package and shown in a modal viewer.
        /// </summary>
        private void PrintPrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            var flowDocument = privacyPolicySection.GetDocument();
            // GetTempFileName creates an empty file to reserve a unique name; the file is deleted
            // so that XpsDocument can create a new package at that path.
            var printDocumentFilePath = System.IO.Path.GetTempFileName();
            File.Delete(printDocumentFilePath);
            using (var printDocument = new XpsDocument(printDocumentFilePath, FileAccess.ReadWrite))
            {
                var writer = XpsDocument.CreateXpsDocumentWriter(printDocument);
                writer.Write(((IDocumentPaginatorSource) flowDocument).DocumentPaginator);
                // Printing and export are turned off when App.IsTrialVersion reports a trial, and
                // page orientation follows the handbook's IsLandscape.
                var fixedDocumentViewerWindow = new FixedDocumentViewerWindow
                {
                    Title = privacyPolicySection.Title,
                    Document = printDocument.GetFixedDocumentSequence(),
                    IsPrintDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                    IsPrintLandscape = Entities.Handbook.IsLandscape
                };
                // ShowDialog blocks until the viewer closes, so the package stays open for as long
                // as the user is viewing it.
                fixedDocumentViewerWindow.ShowDialog();
                printDocument.Close();
            }
            // Invoking an empty callback at SystemIdle blocks until the dispatcher has run all
            // work queued at higher priority, so that work runs before the temporary file is
            // deleted.
            flowDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(param => null), null);
            File.Delete(printDocumentFilePath);
        }

        #endregion

        #region Delete

        private void DeletePrivacyPolicySection_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            var privacyPolicySection = (args.Parameter as PrivacyPolicySection) ?? PrivacyPolicySectionControl.PrivacyPolicySection;
            if (privacyPolicySection == null)
            {
                return;
            }

            // After the delete, the order is renumbered and saved from the tree as it now stands.
            privacyPolicySection.Delete(Entities);

            SavePrivacyPolicySectionOrder(false);
        }

        #endregion

        #region Common methods

        /// <summary>
        /// Numbers sections from 1 in the order the tree shows them and saves. For a root level of
        /// [C, A, B], C gets 1, A gets 2 and B gets 3; child levels are numbered through
        /// SaveChildPrivacyPolicySectionOrder. Passing true for doNotCommit leaves the changes
        /// unsaved.
        /// </summary>
        private void SavePrivacyPolicySectionOrder(Boolean doNotCommit = false)
        {
            // DataContext is null before Loaded, when the tree has no ItemsSource yet.
            if (DataContext == null)
            {
                return;
            }

            var order = 0;
            foreach (PrivacyPolicySection privacyPolicySection in ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) PrivacyPolicySectionsTreeView.ItemsSource).SourceCollection))
            {
                order++;

                // At the root, Order is written only when it differs from the new number.
                if (privacyPolicySection.Order != order)
                {
                    privacyPolicySection.Order = order;
                }

                // Child levels are reached through the tree, since their display order lives in
                // each TreeViewItem's collection.
                if (privacyPolicySection.ChildSections.Count > 0)
                {
                    SaveChildPrivacyPolicySectionOrder(PrivacyPolicySectionsTreeView, privacyPolicySection);
                }
            }

            if (!doNotCommit)
            {
                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Numbers one section's children from 1 in display order, then goes down through deeper
        /// levels. The search starts from the parent visual passed in, so each level only looks
        /// inside the item above it.
        /// </summary>
        private void SaveChildPrivacyPolicySectionOrder( Visual parent, PrivacyPolicySection privacyPolicySection)
        {
            var item = parent.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection);
            if (item == null)
            {
                // If the section's item is not realized, its children keep their old Order and its
                // IsExpanded is not updated.
                return;
            }

            // Copies the item's expanded state onto the section, so the commit in
            // SavePrivacyPolicySectionOrder also saves it.
            privacyPolicySection.IsExpanded = item.IsExpanded;

            var order = 0;
            foreach (PrivacyPolicySection childPrivacyPolicySection in ((ObservableCollection<PrivacyPolicySection>) ((ListCollectionView) item.ItemsSource).SourceCollection))
            {
                order++;

                // Unlike the root level, child Order is written every time, even when it is
                // unchanged.
                childPrivacyPolicySection.Order = order;

                if (childPrivacyPolicySection.ChildSections.Count > 0)
                {
                    SaveChildPrivacyPolicySectionOrder(item, childPrivacyPolicySection);
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows a section given by a navigation path. Only the first instruction is read, so
        /// "Section[Id=7]" selects Id 7, and Int32.Parse throws if the value is not a whole number.
        /// </summary>
        public void Navigate(NavigationPath path)
        {
            int privacyPolicySectionId;
            
            if (path.HasInstructions())
            {
                var instruction = path.Instructions.First();
                privacyPolicySectionId = Int32.Parse(instruction["Id"]);   
            }
            else
            {
                // With no instruction, the employer's most recent section is used; -1 means none
                // was recorded, and the first section in the set is used instead. With no sections
                // at all, nothing changes.
                privacyPolicySectionId = Entities.Employer.MostRecentPrivacyPolicySectionId;
                if (privacyPolicySectionId == -1)
                {
                    var PrivacyPolicySection = Entities.PrivacyPolicySections.FirstOrDefault();
                    if (PrivacyPolicySection == null)
                    {
                        return;
                    }
                    privacyPolicySectionId = PrivacyPolicySection.Id;
                }
            }

            var privacyPolicySectionToSelect = Entities.PrivacyPolicySections.FirstOrDefault(e => e.Id == privacyPolicySectionId);
            // An Id that matches no section leaves the view as it is.
            if (privacyPolicySectionToSelect != null)
            {
                // Stores and commits the shown section, so a later navigation without an
                // instruction comes back to it.
                Entities.Employer.MostRecentPrivacyPolicySectionId = privacyPolicySectionToSelect.Id;
                Entities.SaveChanges();

                // Clears the employer details, if they were open, and puts the section editor
                // back.
                PrivacyPolicyEmployerDetailsContainer.Content = null;
                PrivacyPolicySectionControl.Visibility = Visibility.Visible;
                PrivacyPolicySectionControl.DataContext = privacyPolicySectionToSelect;
                if (PrivacyPolicySectionsTreeView.SelectedItem ==null || PrivacyPolicySectionsTreeView.SelectedItem != privacyPolicySectionToSelect)
                {
                    // The tree selection is set with its handler off; otherwise it would navigate
                    // again and come back here.
                    PrivacyPolicySectionsTreeView.SelectedItemChanged -= PrivacyPolicySectionsTreeView_SelectedItemChanged;
                    SetSelectedItem(ref PrivacyPolicySectionsTreeView, privacyPolicySectionToSelect);
                    PrivacyPolicySectionsTreeView.SelectedItemChanged += PrivacyPolicySectionsTreeView_SelectedItemChanged;
                }
            }
        }

        #region Employer details

        /// <summary>
        /// Shows the employer's details (the name and logo the privacy policy gives) in place of
        /// the section; choosing a section shows it again.
        /// </summary>
        private void PrivacyPolicyEmployerDetails_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            // Does nothing if the details are already open, or if AskToSaveChanges returns false.
            if (PrivacyPolicyEmployerDetailsContainer.Content != null || !PrivacyPolicySectionControl.AskToSaveChanges())
            {
                return;
            }

            // The section is unselected, so that choosing it again shows it.
            var item = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.IsSelected);
            if (item != null)
            {
                // Unselecting with the handler attached would run SelectedItemChanged; it is
                // unhooked around the change.
                PrivacyPolicySectionsTreeView.SelectedItemChanged -= PrivacyPolicySectionsTreeView_SelectedItemChanged;
                item.IsSelected = false;
                PrivacyPolicySectionsTreeView.SelectedItemChanged += PrivacyPolicySectionsTreeView_SelectedItemChanged;
            }

            PrivacyPolicySectionControl.Visibility = Visibility.Collapsed;
            PrivacyPolicyEmployerDetailsContainer.Content = new PrivacyPolicyEmployerDetailsControl();
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// A drag can begin only when Alt is the sole modifier held at the press. The move handler
        /// is removed first, so a press without Alt stops any tracking left over from before, and
        /// one with Alt never subscribes it twice.
        /// </summary>
        private void PrivacyPolicySectionsTreeView_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            PrivacyPolicySectionsTreeView.PreviewMouseMove -= PrivacyPolicySectionsTreeView_PreviewMouseMove;
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // GetPosition(null) measures from the window root, the same frame the move handler
                // uses.
                _mouseDownPoint = e.GetPosition(null);
                PrivacyPolicySectionsTreeView.PreviewMouseMove += PrivacyPolicySectionsTreeView_PreviewMouseMove;
            }
        }

        /// <summary>
        /// Starts a drag once the mouse has moved far enough with the left button down, then runs
        /// the whole drag here, since DoDragDrop blocks until a drop or a cancel.
        /// </summary>
        private void PrivacyPolicySectionsTreeView_PreviewMouseMove(Object sender, MouseEventArgs args)
        {
            if (_isDragging)
            {
                return;
            }

            // Get the current mouse position

            var mousePos = args.GetPosition(null);
            var diff = _mouseDownPoint - mousePos;

            if (args.LeftButton == MouseButtonState.Pressed)
            {
                // A drag starts once either axis passes the system drag distance; for example, a
                // move of 2 across and 5 down starts one if the vertical minimum is 4.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Unhooked before anything else, so each press starts at most one drag,
                    // including when no item is under the mouse.
                    PrivacyPolicySectionsTreeView.PreviewMouseMove -= PrivacyPolicySectionsTreeView_PreviewMouseMove;

                    // The dragged section comes from the TreeViewItem above the element that was
                    // pressed; if none is found, no drag starts.
                    var draggedItem = ((Visual) args.OriginalSource).FindVisualAncestor<TreeViewItem>();
                    if (draggedItem == null)
                    {
                        return;
                    }

                    // Auto-scroll, the floating title and the drop handlers are attached only for
                    // this drag and removed in the lines after DoDragDrop returns.
                    PrivacyPolicySectionsTreeViewScrollViewer.DragOver += PrivacyPolicySectionsTreeViewScrollViewer_DragOver;
                    _timer.Elapsed += Timer_Elapsed;
                    _timer.Start();

                    MyGrid.PreviewDragEnter += DragPanel_PreviewDragEnter;
                    MyGrid.PreviewDragOver += DragPanel_PreviewDragOver;
                    MyGrid.PreviewDragLeave += DragPanel_PreviewDragLeaveOrDrop;
                    MyGrid.PreviewDrop += DragPanel_PreviewDragLeaveOrDrop;

                    PrivacyPolicySectionsTreeView.DragEnter += PrivacyPolicySectionsTreeView_DragEnter;
                    PrivacyPolicySectionsTreeView.Drop += PrivacyPolicySectionsTreeView_Drop;
                    _isDragging = true;
                    var privacyPolicySection = (PrivacyPolicySection) draggedItem.DataContext;
                    // The format name "PrivacyPolicySection" is the key that DragEnter, Drop and
                    // the popup handler use to read the section back.
                    var data = new DataObject("PrivacyPolicySection", privacyPolicySection);
                    DragDrop.DoDragDrop(draggedItem, data, DragDropEffects.Move);
                    _isDragging = false;

                    PrivacyPolicySectionsTreeView.Drop -= PrivacyPolicySectionsTreeView_Drop;
                    PrivacyPolicySectionsTreeView.DragEnter -= PrivacyPolicySectionsTreeView_DragEnter;

                    MyGrid.PreviewDragEnter -= DragPanel_PreviewDragEnter;
                    MyGrid.PreviewDragOver -= DragPanel_PreviewDragOver;
                    MyGrid.PreviewDragLeave -= DragPanel_PreviewDragLeaveOrDrop;
                    MyGrid.PreviewDrop -= DragPanel_PreviewDragLeaveOrDrop;

                    _timer.Stop();
                    _timer.Elapsed -= Timer_Elapsed;
                    PrivacyPolicySectionsTreeViewScrollViewer.DragOver -= PrivacyPolicySectionsTreeViewScrollViewer_DragOver;
                    // The popup is closed here as well, in case the drag ends without a drop or
                    // leave event reaching the grid.
                    MyPopup.IsOpen = false;
                }
            }
        }

        private void Timer_Elapsed(Object sender, System.Timers.ElapsedEventArgs args)
        {
            // Elapsed runs on a thread-pool thread, so the scroll viewer and _scrollDirection are
            // only touched inside this dispatcher call.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_scrollDirection == null)
                {
                    return;
                }
                if (_scrollDirection.Value)
                {
                    // Scrolling up stops at offset 0.
                    if (PrivacyPolicySectionsTreeViewScrollViewer.VerticalOffset > 0)
                    {
                        PrivacyPolicySectionsTreeViewScrollViewer.ScrollToVerticalOffset(PrivacyPolicySectionsTreeViewScrollViewer.VerticalOffset - ScrollAmount);
                    }
                }
                else
                {
                    // Scrolling down stops at the bottom; with ExtentHeight 500 and ViewportHeight
                    // 200, the offset can rise to 300.
                    if (PrivacyPolicySectionsTreeViewScrollViewer.VerticalOffset < PrivacyPolicySectionsTreeViewScrollViewer.ExtentHeight - PrivacyPolicySectionsTreeViewScrollViewer.ViewportHeight)
                    {
                        PrivacyPolicySectionsTreeViewScrollViewer.ScrollToVerticalOffset(PrivacyPolicySectionsTreeViewScrollViewer.VerticalOffset + ScrollAmount);
                    }
                }
            }));
        }

        /// <summary>
        /// Picks the auto-scroll direction from the pointer height. With ActualHeight 300, y = 10
        /// scrolls up (below 20), y = 285 scrolls down (at least 280), and y = 150 stops scrolling.
        /// </summary>
        private void PrivacyPolicySectionsTreeViewScrollViewer_DragOver(Object sender, DragEventArgs args)
        {
            var mousePos = args.GetPosition(PrivacyPolicySectionsTreeViewScrollViewer);

            if (mousePos.Y < ScrollTolerance)
            {
                _scrollDirection = true;
                return;
            }

            if (mousePos.Y >= PrivacyPolicySectionsTreeViewScrollViewer.ActualHeight - ScrollTolerance)
            {
                _scrollDirection = false;
                return;
            }

            _scrollDirection = null;
        }

        /// <summary>
        /// Puts the dragged section's title in the popup's TextBlock and shows it once the drag
        /// enters the grid.
        /// </summary>
        private void DragPanel_PreviewDragEnter(Object sender, DragEventArgs args)
        {
            // Initial placement of the drag adorner

            MyPopup.FindDescendant<TextBlock>().Text = ((PrivacyPolicySection) args.Data.GetData("PrivacyPolicySection")).Title;
            MyPopup.IsOpen = true;
        }

        private void DragPanel_PreviewDragOver(Object sender, DragEventArgs args)
        {
            // Keeps the popup 25 right of and 10 below the pointer, in screen coordinates.
            var position = PointToScreen(args.GetPosition(this));
            MyPopup.HorizontalOffset = position.X + 25;
            MyPopup.VerticalOffset = position.Y + 10;
        }
        private void DragPanel_PreviewDragLeaveOrDrop(Object sender, DragEventArgs args)
        {
            MyPopup.IsOpen = false;
        }

        private void PrivacyPolicySectionsTreeView_DragEnter(Object sender, DragEventArgs args)
        {
            // The drop is refused when the data holds no section or when the event comes from the
            // tree itself as its source.
            if (!args.Data.GetDataPresent("PrivacyPolicySection") || sender == args.Source)
            {
                args.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Gives the dragged section a new parent: the section under the drop point. A drop on
        /// empty space, onto the section itself or onto one of its descendants does nothing, so a
        /// section cannot be moved back to the top level this way.
        /// </summary>
        private void PrivacyPolicySectionsTreeView_Drop(Object sender, DragEventArgs args)
        {
            if (!args.Data.GetDataPresent("PrivacyPolicySection"))
            {
                return;
            }

            var privacyPolicySection = (PrivacyPolicySection) args.Data.GetData("PrivacyPolicySection");
            var privacyPolicySectionAtDragLocation = ((Visual) args.OriginalSource).FindVisualAncestor<TreeViewItem>();
            if (privacyPolicySectionAtDragLocation == null)
            {
                return;
            }
            var newParentSection = (PrivacyPolicySection) privacyPolicySectionAtDragLocation.DataContext;

            if (newParentSection == privacyPolicySection)
            {
                return;
            }

            // Dropping a section onto one of its own descendants does nothing as well.
            for (var ancestor = newParentSection.ParentSection; ancestor != null; ancestor = ancestor.ParentSection)
            {
                if (ancestor == privacyPolicySection)
                {
                    return;
                }
            }
            
            // Dropping onto the current parent would change nothing, so it is explained instead of
            // asked.
            if (newParentSection == privacyPolicySection.ParentSection)
            {
                var messageDialog = new MessageDialog
                {
                    Title = "Bright Contracts",
                    Message = String.Format("'{0}' cannot be moved here.", privacyPolicySection.Title),
                    AdditionalInformation = String.Format("'{0}' is already the parent section of '{1}'.", newParentSection.Title, privacyPolicySection.Title),
                    Owner = Window.GetWindow(this)
                };
                messageDialog.ShowDialog();
                return;
            }

            var confirmationDialog = new YesNoDialog
            {
                Title = "Bright Contracts",
                Message = String.Format("Are you sure you wish to change the parent section of '{0}' to '{1}'?",privacyPolicySection.Title, newParentSection.Title),
                AdditionalInformation = null,
                Owner = Window.GetWindow(this)
            };
            // Only an explicit Yes goes on; No or closing the dialog (false) stops here.
            if (confirmationDialog.ShowDialog() == false)
            {
                return;
            }
            
            // If the privacyPolicySection being dragged is the current item then save its selection state, disabling SelectedItemChanged first...

            var isSelectedItem = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection).IsSelected;
            // Whether the context already had unsaved changes is recorded before the move, because
            // it decides below whether the move is saved.
            var hasChanges = Entities.HasChanges();

            if (isSelectedItem)
            {
                PrivacyPolicySectionsTreeView.SelectedItemChanged -= PrivacyPolicySectionsTreeView_SelectedItemChanged;
            }

            // The tree is updated by calling the same handlers the policy's added and removed
            // events use: out of the old level, parent changed, into the new parent's level.
            PrivacyPolicy_PrivacyPolicySectionRemoved(null, new ItemEventArgs<PrivacyPolicySection>(privacyPolicySection));
            privacyPolicySection.ParentSection = newParentSection;
            PrivacyPolicy_PrivacyPolicySectionAdded(null, new ItemEventArgs<PrivacyPolicySection>(privacyPolicySection));

            // Set the selected state...

            privacyPolicySectionAtDragLocation.IsExpanded = true;
            privacyPolicySectionAtDragLocation.UpdateLayout();
            var itemAtDropLocation = PrivacyPolicySectionsTreeView.FindVisualDescendant<TreeViewItem>(e => e.DataContext == privacyPolicySection);

            // ...and also expand the privacyPolicySection that it was dropped onto so that it's visible...

            if (isSelectedItem)
            {
                // Reselecting with the handler still detached keeps the editor on the same section
                // without a new navigation.
                itemAtDropLocation.IsSelected = true;
                PrivacyPolicySectionsTreeView.SelectedItemChanged += PrivacyPolicySectionsTreeView_SelectedItemChanged;
            }

            privacyPolicySectionAtDragLocation.IsExpanded = true;
            itemAtDropLocation.BringIntoView();

            // Saves only if nothing was pending before the move; otherwise the move stays unsaved
            // along with the earlier edits.
            if (!hasChanges)
            {
                SavePrivacyPolicySectionOrder(false);
            }
        }

        #endregion

        #region Get selected TreeViewItem

        // Missing from .NET - TreeView.SetSelectedItem()

        public static void SetSelectedItem(ref TreeView control, Object item)
        {
            try
            {
                // Matches the item by its DataContext, so only TreeViewItems already in the visual
                // tree can be selected.
                var tvItem = control.FindVisualDescendant<TreeViewItem>(e => e.DataContext == item);
                if (tvItem != null)
                {
                    Type type = typeof(TreeViewItem);

                    // Calls TreeViewItem's non-public Select(bool) through reflection to select
                    // the item; any exception is swallowed below, which leaves the selection as it
                    // was.
                    System.Reflection.MethodInfo method = type.GetMethod("Select", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    method.Invoke(tvItem, new object[] { true });
                    tvItem.BringIntoView();
                }
            }
            catch
            { }
        }

        #endregion

        #region Get document title

        private String GetPrivacyPolicyDocumentTitle()
        {
            // Uses the employer's trade name when it is not null or empty, otherwise the legal
            // name, as in "PrivacyPolicy - Name".
            return String.Format("PrivacyPolicy - {0}", !String.IsNullOrEmpty(Entities.Employer.TradeName) ? Entities.Employer.TradeName : Entities.Employer.Name);
        }

        #endregion

        #region Find handbook updates

        private void UpdateButton_Click(Object sender, RoutedEventArgs args)
        {
            // Pending edits are resolved first; if AskToSaveChanges returns false, nothing
            // happens.
            if (!PrivacyPolicySectionControl.AskToSaveChanges())
            {
                return;
            }

            // With an expired licence, no update runs: the dialog can open the licence window, and
            // the method then returns whichever button is pressed.
            if (((App) Application.Current).Licence.IsExpired())
            {
                var dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = String.Format("Your licence expired on {0}.", ((App) Application.Current).GetLicenceExpiryDateTime().Value.ToString("d MMMM, yyyy")),
                    AdditionalInformation = "You will need to purchase and activate a new licence to continue.",
                    YesButtonLabel = "Upgrade licence...",
                    NoButtonLabel = "Cancel",
                    Owner = Window.GetWindow(this)
                };
                if (dialog.ShowDialog() == true)
                {
                    ((App) Application.Current).ShowLicenceDialog();
                }

                return;
            }

            var confirmDialog = new YesNoDialog
            {
                Title = "Bright Contracts",
                Message = "Are you sure you want to update your handbook with the latest available content?",
                AdditionalInformation = "Sections you have changed will not be automatically updated.",
                Owner = Window.GetWindow(this)
            };

            // Only an explicit Yes runs the update; No or closing the dialog cancels it.
            if (confirmDialog.ShowDialog() != true)
            {
                return;
            }

            PrivacyPolicy.Update();
        }

        private void SkipUpdateButton_Click(Object sender, RoutedEventArgs args)
        {
            // The same expired-licence check as the update button, and it likewise returns without
            // going further.
            if (((App)Application.Current).Licence.IsExpired())
            {
                var dialog = new YesNoDialog
                {
                    Title = "Bright Contracts",
                    Message = String.Format("Your licence expired on {0}.", ((App) Application.Current).GetLicenceExpiryDateTime().Value.ToString("d MMMM, yyyy")),
                    AdditionalInformation = "You will need to purchase and activate a new licence to continue.",
                    YesButtonLabel = "Upgrade licence...",
                    NoButtonLabel = "Cancel",
                    Owner = Window.GetWindow(this)
                };
                if (dialog.ShowDialog() == true)
                {
                    ((App) Application.Current).ShowLicenceDialog();
                }

                return;
            }

            var confirmationDialog = new YesNoDialog
            {
                Title = "Bright Contracts",
                Message = "Are you sure you want to skip this update?",
                AdditionalInformation = null,
                Owner = Window.GetWindow(this)
            };
            
            confirmationDialog.ShowDialog();
        }
        #endregion

        #region Release Notes 

        private void ViewReleaseNotesHyperlink_Click(Object sender, RoutedEventArgs args)
        {
            this.FindWindow<MainWindow>();
        }

        #endregion
    }
}
