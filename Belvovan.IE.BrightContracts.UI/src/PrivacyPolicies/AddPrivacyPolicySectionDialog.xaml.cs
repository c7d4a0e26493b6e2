/*
 * Lists the optional privacy policy sections that can still be added, read from the employer's XML
 * section definition. On load it collects the admin ids of sections already present and builds an
 * XPath that matches any section not yet used. It then walks the definition tree into an indented
 * option list, and GetSelectedPrivacyPolicySectionOptions drops used entries again. A command
 * previews a section's original text through a temporary XPS file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using System.Xml;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
	internal partial class AddPrivacyPolicySectionDialog
	{
		/// <summary>
		/// Admin ids of sections already in the policy. Window_Loaded fills this list, so
		/// AddOptions and GetSelectedPrivacyPolicySectionOptions depend on the load having run.
		/// </summary>
		private List<int> _usedAdminIds;

		public static readonly DependencyProperty IsContentLoadedProperty =
			DependencyProperty.Register("IsContentLoaded", typeof(bool), typeof(AddPrivacyPolicySectionDialog));
		public bool IsContentLoaded
		{
			get { return (bool)GetValue(IsContentLoadedProperty); }
			set { SetValue(IsContentLoadedProperty, value); }
		}

		public ObservableCollection<AdditionalPrivacyPolicySectionOption> AdditionalPrivacyPolicySectionOptions { get; set; }
		public AddPrivacyPolicySectionDialog()
		{
			AdditionalPrivacyPolicySectionOptions = new ObservableCollection<AdditionalPrivacyPolicySectionOption>();
			InitializeComponent();
		}
		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= Window_Loaded;
			_usedAdminIds = Entities.PrivacyPolicySections.Where(e => e.AdminId.HasValue).Select(e => e.AdminId.Value).ToList();
			var xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(Entities.Employer.PrivacyPolicySectionsDefinition);
			// With used ids 3 and 7 this builds .//PrivacyPolicySection[@Id != -1 and @Id != 3 and
			// @Id != 7], which matches any descendant that could still be added.
			var xPath = String.Format(".//PrivacyPolicySection[@Id != -1{0}]", _usedAdminIds.Aggregate("", (current, id) => current + (" and @Id != " + id)));
			AddOptions(AdditionalPrivacyPolicySectionOptions, xmlDocument.DocumentElement, xPath, 0);
			
			IsContentLoaded = true;
		}
		private void AddOptions(ICollection<AdditionalPrivacyPolicySectionOption> options, XmlElement xeParent, string xpath, int level)
		{
			foreach (XmlElement xeOptionalSection in xeParent.SelectNodes("PrivacyPolicySection"))
			{
				var isUsed = _usedAdminIds.Contains(int.Parse(xeOptionalSection.GetAttribute("Id")));
				// A used section is skipped together with its whole subtree unless some descendant
				// still matches xpath. It is therefore kept only as a heading above addable
				// children.
				if (isUsed && xeOptionalSection.SelectNodes(xpath).Count <= 0) continue;
				options.Add(new AdditionalPrivacyPolicySectionOption
				                   	{
				                   		Id = int.Parse(xeOptionalSection.GetAttribute("Id")),
				                   		Name = xeOptionalSection.GetAttribute("Title"),
				                   		Description = xeOptionalSection.HasAttribute("Description") ? xeOptionalSection.GetAttribute("Description") : null,
				                   		HasTextContent = xeOptionalSection.SelectSingleNode("Content") != null,
				                   		Indent = level*20,
				                   		IsUsed = isUsed
				                   	});
				// Children go one level deeper, so a section at level 2 gets an Indent of 40.
				AddOptions(options, xeOptionalSection, xpath, level+1);
			}
		}
		public List<AdditionalPrivacyPolicySectionOption> GetSelectedPrivacyPolicySectionOptions()
		{
			// Removes used sections that were listed only as headings above addable children.
			return _listBox.SelectedItems.Cast<AdditionalPrivacyPolicySectionOption>().Where(e => !_usedAdminIds.Contains(e.Id)).ToList();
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
		private void ViewOriginalPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (args.Parameter == null || args.Parameter.GetType() != typeof(int)) return;
			var adminId = (int)args.Parameter;
			var flowDocument = Entities.PrivacyPolicy.GetOriginalSectionAsDocument(adminId);
			var filePath = System.IO.Path.GetTempFileName();
			// GetTempFileName creates an empty file. Deleting it lets XpsDocument create a fresh
			// package at that path.
			System.IO.File.Delete(filePath);
			using (var xpsDocument = new XpsDocument(filePath, System.IO.FileAccess.ReadWrite))
			{
				var xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
				xpsDocumentWriter.Write(((IDocumentPaginatorSource)flowDocument).DocumentPaginator);
				// The viewer reads from the open package, so it is shown modally inside the using
				// block, before the package is closed and the file deleted.
				new FixedDocumentViewerWindow
				{
					Title = flowDocument.Tag.ToString(),
					Document = xpsDocument.GetFixedDocumentSequence(),
					IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
					IsExportDisabled = ((App)Application.Current).IsTrialVersion(Entities),
					IsPrintLandscape = Entities.Handbook.IsLandscape
				}.ShowDialog();
				xpsDocument.Close();
			}
			System.IO.File.Delete(filePath);
		}
		private void HelpIconImage_MouseDown(object sender, MouseButtonEventArgs args)
		{
			// Marks the click as handled so it does not route on to parent elements.
			args.Handled = true;
		}
	}
}
