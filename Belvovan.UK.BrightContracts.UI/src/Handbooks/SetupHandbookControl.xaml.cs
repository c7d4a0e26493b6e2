/*
 * Lets the user pick optional sections to add to a handbook, then marks it as set up. On load it
 * parses the employer's section-definition XML and lists each section that has no
 * IsIncludedByDefault attribute. OK adds the selected section ids to the Handbook held in the
 * DataContext. Cancel adds nothing and continues only after a confirmation dialog. Both paths then
 * set IsSetup and save through Entities. A command renders an original section to a temporary XPS
 * file for preview, and a help icon shows a section's description.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Xml.XPath;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using static Belvovan.Windows.Extensions;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Utilities;

#endregion

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
  /// <summary>
  /// Interaction logic for SetupHandbookControl.xaml
  /// </summary>
  internal partial class SetupHandbookControl : UserControl
  {
    /// <summary>
    /// The cast throws unless the DataContext is a Handbook.
    /// </summary>
    private Handbook Handbook                                { get { return (Handbook) DataContext; } }

    public List<AdditionalHandbookSectionOption> AdditionalHandbookSectionOptions { get; set; }


    public SetupHandbookControl()
    {
      lock (Locks.LoadComponentLock)
        InitializeComponent();
    }


    void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
      Loaded -= UserControl_Loaded;

      var handbookOptionsDefinition = new XmlDocument();
      handbookOptionsDefinition.LoadXml( Entities.Employer.HandbookSectionsDefinition );
      AdditionalHandbookSectionOptions = new List <AdditionalHandbookSectionOption>();
      // The XPath matches HandbookSection elements at any depth. Sections carrying
      // IsIncludedByDefault at all, even with the value false, are left out. A missing or
      // non-numeric Id makes Int32.Parse throw.
      foreach(XmlElement handbookSectionElt in handbookOptionsDefinition.SelectNodes( "//HandbookSection[not(@IsIncludedByDefault)]" ))
        AdditionalHandbookSectionOptions.Add( new AdditionalHandbookSectionOption {
                                                                                     Id             = Int32.Parse( handbookSectionElt.GetAttribute( "Id" ) ), 
                                                                                     Name           = handbookSectionElt.GetAttribute( "Title" ),
                                                                                     Description    = handbookSectionElt.HasAttribute( "Description" ) ? handbookSectionElt.GetAttribute( "Description" ) : null,
                                                                                     HasTextContent = (handbookSectionElt.SelectSingleNode( "Content" ) != null)
                                                                                   } );
      // The binding is set only after the list is filled, so the ListBox reads the complete list.
      // It finds this control as its nearest SetupHandbookControl ancestor.
      ListBox.SetBinding( System.Windows.Controls.ListBox.ItemsSourceProperty, new System.Windows.Data.Binding( "AdditionalHandbookSectionOptions" ) { RelativeSource = new System.Windows.Data.RelativeSource( System.Windows.Data.RelativeSourceMode.FindAncestor, typeof( SetupHandbookControl ), 1 ) } );
    }


    void OkButton_Click(object sender, RoutedEventArgs args)
    {
      // Only the ids of the selected options are passed. An empty selection still marks the
      // handbook as set up.
      Handbook.AddPredefinedSections( ListBox.SelectedItems.Cast <AdditionalHandbookSectionOption>().Select( e => e.Id ), false );

      Handbook.IsSetup = true;
      Entities.SaveChanges();
    }


    void CancelButton_Click(object sender, RoutedEventArgs args)
    {
      bool? isOk = new NoOptionalSectionsDialog { Title = "Bright Contracts", Owner = Window.GetWindow( this ) }.ShowDialog();
      // A null or false result leaves the handbook unchanged and not set up.
      if (!(isOk ?? false))
        return;

      Handbook.IsSetup = true;
      Entities.SaveChanges();
    }


    void ViewOriginalHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // Only a boxed Int64 id is accepted, so an Int32 or any other type is ignored silently.
      if ((args.Parameter == null) ||
          (args.Parameter.GetType() != typeof( Int64 )))
        return;

      long      handbookSectionId = (Int64) args.Parameter;
      FlowDocument flowDocument = Entities.Handbook.GetOriginalSectionAsDocument( handbookSectionId );
      // GetTempFileName creates an empty file at a unique path. That file is deleted so the XPS
      // package is created fresh there.
      string xpsFileName = Path.GetTempFileName();
      File.Delete( xpsFileName );
      using (var xpsPackage = new System.Windows.Xps.Packaging.XpsDocument( xpsFileName, FileAccess.ReadWrite ))
      {
        System.Windows.Xps.XpsDocumentWriter xpsDocumentWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter( xpsPackage );
        xpsDocumentWriter.Write( ((IDocumentPaginatorSource) flowDocument).DocumentPaginator );
        // ShowDialog blocks, so the package stays open while the viewer reads its pages. The
        // package is closed and the file deleted only after the viewer exits. A null Tag on the
        // document would throw here.
        new FixedDocumentViewerWindow { Title             = flowDocument.Tag.ToString(),
                                        Document          = xpsPackage.GetFixedDocumentSequence(),
                                        IsPrintDisabled   = ((App) Application.Current).IsTrialVersion( Entities ),
                                        IsExportDisabled  = ((App) Application.Current).IsTrialVersion( Entities ),
                                        IsPrintLandscape  = Entities.Handbook.IsLandscape
                                      }.ShowDialog();
        xpsPackage.Close();
      }
      File.Delete( xpsFileName );
    }


    void HelpIconImage_MouseDown(object sender, RoutedEventArgs args)
    {
      // Marking the event handled stops it bubbling on to enclosing elements.
      args.Handled = true;
      AdditionalHandbookSectionOption additionalHandbookSectionOption = (AdditionalHandbookSectionOption) ((FrameworkContentElement) sender).DataContext;
      new HandbookSectionDescriptionDialog { SectionTitle = additionalHandbookSectionOption.Name, SectionDescriptionHtml = additionalHandbookSectionOption.Description, Owner = Window.GetWindow( this ) }.ShowDialog();
    }
  }
}
