/*
 * Builds the list of optional privacy policy sections the user can still add, then hands back the
 * ones they pick. When the window loads, it gathers the admin ids of sections already in the
 * policy. It then reads the employer's section definition XML and walks its PrivacyPolicySection
 * tree depth-first into AdditionalPrivacyPolicySectionOptions, indenting each level by 20. The
 * used-id list is shared state: it prunes the tree while loading and filters the selection in
 * GetSelectedPrivacyPolicySectionOptions, so that method only makes sense after Window_Loaded has
 * run. The buttons set DialogResult and close the window; the other handlers show a section's
 * original text or its description.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Windows.Xps.Packaging;
using System.Collections.ObjectModel;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightContracts.UI.PrivacyPolicies
{
    partial class OptionalPrivacyPolicySectionsDialog
    {
        /// <summary>
        /// Stays false until the end of Window_Loaded, when the option list has been filled.
        /// </summary>
        public static readonly DependencyProperty IsContentLoadedProperty = DependencyProperty.Register("IsContentLoaded", typeof(bool), typeof(OptionalPrivacyPolicySectionsDialog));

        public bool IsContentLoaded { get { return (bool)GetValue(IsContentLoadedProperty); } set { SetValue(IsContentLoadedProperty, value); } }

        /// <summary>
        /// Created in the constructor and then filled in place by Window_Loaded, so the same
        /// collection instance is appended to rather than replaced.
        /// </summary>
        public ObservableCollection<AdditionalPrivacyPolicySectionOption> AdditionalPrivacyPolicySectionOptions { get; set; }

        /// <summary>
        /// Admin ids of the sections already present in Entities.PrivacyPolicySections; null until
        /// Window_Loaded runs.
        /// </summary>
        List<long> _usedAdminIds;

        public OptionalPrivacyPolicySectionsDialog()
        {
            AdditionalPrivacyPolicySectionOptions = new ObservableCollection<AdditionalPrivacyPolicySectionOption>();

            // InitializeComponent runs under the shared LoadComponentLock, so it never overlaps
            // other code holding that same lock.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing first makes the load run only once, even if Loaded is raised again.
            Loaded -= Window_Loaded;

            _usedAdminIds = (from e in Entities.PrivacyPolicySections where e.AdminId.HasValue select e.AdminId.Value).ToList();

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(Entities.Employer.PrivacyPolicySectionsDefinition);

            // Builds one predicate from the used ids; with used ids 5 and 9 it gives
            // ".//PrivacyPolicySection[@Id != -1 and @Id != 5 and @Id != 9 and
            // not(@IsCompulsory)]", and with none it gives "[@Id != -1 and not(@IsCompulsory)]".
            string xpath = String.Format(".//PrivacyPolicySection[@Id != -1{0} and not(@IsCompulsory)]", _usedAdminIds.Aggregate<long, string>("", (current, id) => current + " and @Id != " + id));
            AddOptions(AdditionalPrivacyPolicySectionOptions, xDoc.DocumentElement, xpath, 0);

            IsContentLoaded = true;
        }

        void AddOptions(ICollection<AdditionalPrivacyPolicySectionOption> options, XmlElement xeParent, string xpath, int level)
        {
            foreach (XmlElement xeInfo in xeParent.SelectNodes("PrivacyPolicySection"))
            {
                // A missing or non-numeric Id makes Int32.Parse throw and ends the load; the int
                // widens to long for the lookup.
                var isUsed = _usedAdminIds.Contains(Int32.Parse(xeInfo.GetAttribute("Id")));

                // A used section is kept, as a heading, only when some descendant still matches
                // the XPath; otherwise it and its whole subtree are skipped. An unused section is
                // always listed.
                if (isUsed && xeInfo.SelectNodes(xpath).Count == 0)
                {
                    continue;
                }

                // Indent grows by 20 per nesting level, so a section two levels below the top
                // (level 2) gets 40.
                options.Add(new AdditionalPrivacyPolicySectionOption()
                {
                    Id = Int32.Parse(xeInfo.GetAttribute("Id")),
                    Name = xeInfo.GetAttribute("Title"),
                    Description = xeInfo.HasAttribute("Description") ? xeInfo.GetAttribute("Description") : null,
                    HasTextContent = xeInfo.SelectSingleNode("Content") != null,
                    Indent = level * 20,
                    IsUsed = isUsed
                });

                // Recursing straight after the add keeps each child directly under its parent in
                // the flat list.
                AddOptions(options, xeInfo, xpath, level + 1);
            }
        }

        public List<AdditionalPrivacyPolicySectionOption> GetSelectedPrivacyPolicySectionOptions()
        {
            // Used entries only appear as headings, so they are dropped here even if the list box
            // let them be selected.
            return ((from AdditionalPrivacyPolicySectionOption option in _listBox.SelectedItems where !_usedAdminIds.Contains(option.Id) select option).ToList());
        }

        void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;

            Close();
        }

        void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;

            Close();
        }

        void ViewOriginalPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Only a boxed long is accepted; a null or any other type, an int included, returns
            // without showing anything.
            if (args.Parameter == null || args.Parameter.GetType() != typeof(long))
            {
                return;
            }
            long id = (long)args.Parameter;

            FlowDocument document = Entities.PrivacyPolicy.GetOriginalSectionAsDocument(id);

            // GetTempFileName creates an empty file at a unique path; it is deleted so that
            // XpsDocument can create a fresh package there.
            string filePath = System.IO.Path.GetTempFileName();
            File.Delete(filePath);
            using (XpsDocument xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((IDocumentPaginatorSource)document).DocumentPaginator);

                var window = new FixedDocumentViewerWindow() { Title = document.Tag.ToString(), Document = xpsDocument.GetFixedDocumentSequence(), IsPrintDisabled = ((App)App.Current).IsTrialVersion(Entities), IsExportDisabled = ((App)App.Current).IsTrialVersion(Entities), IsPrintLandscape = Entities.PrivacyPolicy.IsLandscape };
                // ShowDialog blocks, so the package stays open while the viewer reads from it and
                // is closed only after the viewer shuts.
                window.ShowDialog();

                xpsDocument.Close();
            }

            // Deleting after the using block means the package has already been closed and
            // disposed.
            File.Delete(filePath);
        }

        void HelpIconImage_MouseDown(object sender, RoutedEventArgs args)
        {
            // Marking the event handled stops it from routing on to ancestor elements.
            args.Handled = true;

            // The sender's DataContext is the option row the icon belongs to.
            var option = (AdditionalPrivacyPolicySectionOption)((FrameworkContentElement)sender).DataContext;

            var dialog = new PrivacyPolicySectionDescriptionDialog() { PrivacyPolicySectionTitle = option.Name, SectionDescriptionHtml = option.Description, Owner = this };
            dialog.ShowDialog();
        }
    }
}
