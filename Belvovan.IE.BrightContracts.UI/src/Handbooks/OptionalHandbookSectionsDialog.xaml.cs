using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Belvovan.Windows.Controls;
using System.Xml;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Offers the predefined sections of the employer's handbook sections definition that the
    /// handbook does not hold yet (as the privacy policy's AddPrivacyPolicySectionDialog does).
    /// </summary>
    internal partial class OptionalHandbookSectionsDialog
    {
        private List<int> _usedAdminIds;

        public static readonly DependencyProperty IsContentLoadedProperty = DependencyProperty.Register("IsContentLoaded", typeof(bool), typeof(OptionalHandbookSectionsDialog));

        public bool IsContentLoaded
        {
            get { return (bool) GetValue(IsContentLoadedProperty); }
            set { SetValue(IsContentLoadedProperty, value); }
        }

        public ObservableCollection<AdditionalHandbookSectionOption> AdditionalHandbookSectionOptions { get; } = new ObservableCollection<AdditionalHandbookSectionOption>();

        public OptionalHandbookSectionsDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            _usedAdminIds = Entities.HandbookSections.Where(e => e.AdminId.HasValue).Select(e => e.AdminId.Value).ToList();

            var definition = new XmlDocument();
            definition.LoadXml(Entities.Employer.HandbookSectionsDefinition);
            var xPath = string.Format(".//HandbookSection[@Id != -1{0}]", _usedAdminIds.Aggregate("", (current, id) => current + (" and @Id != " + id)));
            AddOptions(definition.DocumentElement, xPath, 0);

            IsContentLoaded = true;
        }

        private void AddOptions(XmlElement parentElement, string xpath, int level)
        {
            foreach (XmlElement element in parentElement.SelectNodes("HandbookSection"))
            {
                var isUsed = _usedAdminIds.Contains(int.Parse(element.GetAttribute("Id")));
                if (isUsed && element.SelectNodes(xpath).Count <= 0) continue;

                AdditionalHandbookSectionOptions.Add(new AdditionalHandbookSectionOption
                    {
                        Id = int.Parse(element.GetAttribute("Id")),
                        Name = element.GetAttribute("Title"),
                        Description = element.HasAttribute("Description") ? element.GetAttribute("Description") : null,
                        HasTextContent = element.SelectSingleNode("Content") != null,
                        Indent = level * 20,
                        IsUsed = isUsed
                    });
                AddOptions(element, xpath, level + 1);
            }
        }

        public List<AdditionalHandbookSectionOption> GetSelectedHandbookSectionOptions()
        {
            return _listBox.SelectedItems.Cast<AdditionalHandbookSectionOption>().Where(e => !_usedAdminIds.Contains(e.Id)).ToList();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void ViewOriginalHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!(args.Parameter is int)) return;

            var flowDocument = Entities.Handbook.GetOriginalSectionAsDocument((int) args.Parameter);
            var filePath = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(filePath);
            using (var xpsDocument = new XpsDocument(filePath, System.IO.FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((IDocumentPaginatorSource) flowDocument).DocumentPaginator);
                new FixedDocumentViewerWindow
                    {
                        Title = flowDocument.Tag.ToString(),
                        Document = xpsDocument.GetFixedDocumentSequence(),
                        IsPrintDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                        IsExportDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                        IsPrintLandscape = Entities.Handbook.IsLandscape
                    }.ShowDialog();
                xpsDocument.Close();
            }
            System.IO.File.Delete(filePath);
        }
    }
}
