/*
 * Shows a paginated document in a window and offers Print, Send As Email and Export PDF commands,
 * each enabled by flags on the DocumentInfo held as the DataContext. The document is either passed
 * in directly or built one page at a time from an AsyncronousFixedDocumentBuilder once the window
 * loads, with progress exposed through LoadedNumberOfPages against TotalNumberOfPages. When the
 * viewer's document binding updates, the inner ScrollViewer is captured in _scrollViewer; this
 * enables click-and-drag scrolling from stored origin mouse and offset points, and keeps the view
 * centred during zooms using stored mid-point ratios. On close, bindings, command bindings, data
 * contexts and disposable elements are released and fixed page children are cleared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using PdfSharp.Xps;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using PageOrientation = System.Printing.PageOrientation;

namespace Belvovan.Windows.Controls
{
  /// <summary>
  ///   Interaction logic for FixedDocumentViewerWindow.xaml
  /// </summary>
  public partial class FixedDocumentViewerWindow : StateSavingWindow, IEmailDocumentControlHost
  {
    #region Private Data Members
    /// <summary>
    ///   Stores the scroll viewer object from the control template (for scrolling by dragging with the mouse).
    /// </summary>
    private ScrollViewer _scrollViewer;

    /// <summary>
    ///   Stores mouse position at the time of a mouse left button down event (for scrolling by click).
    /// </summary>
    private Point _originMousePosition;

    /// <summary>
    ///   Stores scroll offset position at the time of a mouse left button down event (for scrolling by click).
    /// </summary>
    private Point _originScrollOffset;

    /// <summary>
    ///   Stores scroll extents height and width ratios (for scroll wheel zooming).
    /// </summary>
    private Size _scrollMidRatios;
    #endregion
    #region Public Events
    /// <summary>
    /// Raised only after the print dialog is confirmed and PrintDocument returns without throwing;
    /// it is not raised when the dialog is cancelled or a PrintSystemException is caught.
    /// </summary>
    public event EventHandler Printed;
    #endregion
    #region Dependency Properties
    /// <summary>
    /// Registered without metadata, so the page counts default to 0 and the flags to false until
    /// Window_Loaded sets them during progressive loading.
    /// </summary>
    public static readonly DependencyProperty TotalNumberOfPagesProperty = DependencyProperty.Register("TotalNumberOfPages", typeof(int), typeof(FixedDocumentViewerWindow));
    public static readonly DependencyProperty LoadedNumberOfPagesProperty = DependencyProperty.Register("LoadedNumberOfPages", typeof(int), typeof(FixedDocumentViewerWindow));
    public static readonly DependencyProperty IsDocumentLoadedProperty = DependencyProperty.Register("IsDocumentLoaded", typeof(bool), typeof(FixedDocumentViewerWindow));
    public static readonly DependencyProperty IsIndeterminateLoadingProperty = DependencyProperty.Register("IsIndeterminateLoading", typeof(bool), typeof(FixedDocumentViewerWindow));
    public int TotalNumberOfPages
    {
      get { return (int)GetValue(TotalNumberOfPagesProperty); }
      set { SetValue(TotalNumberOfPagesProperty, value); }
    }
    public int LoadedNumberOfPages
    {
      get { return (int)GetValue(LoadedNumberOfPagesProperty); }
      set { SetValue(LoadedNumberOfPagesProperty, value); }
    }
    public bool IsDocumentLoaded
    {
      get { return (bool)GetValue(IsDocumentLoadedProperty); }
      set { SetValue(IsDocumentLoadedProperty, value); }
    }
    public bool IsIndeterminateLoading
    {
      get { return (bool)GetValue(IsIndeterminateLoadingProperty); }
      set { SetValue(IsIndeterminateLoadingProperty, value); }
    }

    /// <summary>
    /// The source shown by the viewer; while it is null, CommandBinding_CanExecute disables every
    /// command that gets past the DocumentInfo checks.
    /// </summary>
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(IDocumentPaginatorSource), typeof(FixedDocumentViewerWindow));
    public IDocumentPaginatorSource Document
    {
      get { return (IDocumentPaginatorSource)GetValue(DocumentProperty); }
      set { SetValue(DocumentProperty, value); }
    }

    public static readonly DependencyProperty IsEmailControlVisibleProperty = DependencyProperty.Register("IsEmailControlVisible", typeof(bool), typeof(FixedDocumentViewerWindow));
    public bool IsEmailControlVisible
    {
      get { return (bool)GetValue(IsEmailControlVisibleProperty); }
      set { SetValue(IsEmailControlVisibleProperty, value); }
    }

    /// <summary>
    /// Casts the DataContext, so it is null when the DataContext is null; CommandBinding_CanExecute
    /// checks for that before reading any flag.
    /// </summary>
    public DocumentInfo DocumentInfo
    {
      get { return (DocumentInfo)DataContext; }
    }
    #endregion
    #region Public Properties
    /// <summary>
    /// When non-null, Window_Loaded pulls pages from this builder and assigns its FixedDocument to
    /// Document only once every page has been added.
    /// </summary>
    protected AsyncronousFixedDocumentBuilder AsyncronousFixedDocumentBuilder { get; set; }
    #endregion
    /// <summary>
    /// Each constructor assigns the DataContext before InitializeComponent, so the markup's
    /// bindings see the DocumentInfo as soon as they are created.
    /// </summary>
    public FixedDocumentViewerWindow()
    {
      DataContext = new DocumentInfo();
      InitializeComponent();
    }
    public FixedDocumentViewerWindow(DocumentInfo documentInfo)
    {
      DataContext = documentInfo;
      InitializeComponent();
    }
    public FixedDocumentViewerWindow(IDocumentPaginatorSource document, DocumentInfo documentInfo)
    {
      DataContext = documentInfo;
      Document = document;
      InitializeComponent();
    }
    /// <summary>
    /// Document stays null with this constructor until the background build in Window_Loaded
    /// finishes, which keeps the commands disabled until then.
    /// </summary>
    public FixedDocumentViewerWindow(AsyncronousFixedDocumentBuilder documentBuilder, DocumentInfo documentInfo)
    {
      DataContext = documentInfo;
      AsyncronousFixedDocumentBuilder = documentBuilder;
      InitializeComponent();
    }
    #region Event Function
    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Unsubscribing first means the setup below, including the Closed cleanup and page loading,
      // runs at most once.
      Loaded -= Window_Loaded;
      Closed += (s, a) =>
        {
          // Union merges logical and visual descendants and drops elements found by both walks, so
          // each element is cleared once; content elements below each one are cleared as well.
          foreach (FrameworkElement element in this.FindThisOrDescendants<FrameworkElement>(true).Union(this.FindThisOrVisualDescendants<FrameworkElement>(true)))
          {
            BindingOperations.ClearAllBindings(element);
            element.CommandBindings.Clear();
            if (element.GetType().GetInterfaces().Contains(typeof(IDisposable)))
              ((IDisposable)element).Dispose();
            element.DataContext = null;
            foreach (FrameworkContentElement child in element.FindChildren<FrameworkContentElement>())
            {
              BindingOperations.ClearAllBindings(child);
              child.CommandBindings.Clear();
              if (child.GetType().GetInterfaces().Contains(typeof(IDisposable)))
                ((IDisposable)child).Dispose();
              child.DataContext = null;
            }
          }
        };
      // The navigation panel's first mouse down starts zoom tracking; see
      // ToolbarBorder_PreviewMouseDown.
      NavigationPanelBorder.PreviewMouseDown += ToolbarBorder_PreviewMouseDown;
      if (AsyncronousFixedDocumentBuilder != null)
      {
        TotalNumberOfPages = AsyncronousFixedDocumentBuilder.ProjectedNumberOfPages;
        LoadedNumberOfPages = 0;
        // Background priority lets the window render before building starts. AddNextPage returns
        // true while pages remain, and DoEvents pumps the queue after each page so the progress
        // display repaints. The do-while counts the final call too: if three calls return true,
        // true, false, LoadedNumberOfPages ends at 3.
        this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
          {
            bool pagesOutstanding;
            do
            {
              pagesOutstanding = AsyncronousFixedDocumentBuilder.AddNextPage();
              this.LoadedNumberOfPages++;
              DoEvents();
            }
            while (pagesOutstanding);
            IsDocumentLoaded = true;
            this.Document = AsyncronousFixedDocumentBuilder.FixedDocument;
          }));
      }
    }

    /// <summary>
    /// Empties every FixedPage, then a synchronous Invoke at SystemIdle priority returns only after
    /// the document's dispatcher has run all work queued at higher priority.
    /// </summary>
    private void Window_Closed(object sender, EventArgs args)
    {
      if (this.Document is FixedDocument)
      {
        foreach (FixedPage fixedPage in ((FixedDocument)this.Document).Pages.Select(pageContent => pageContent.Child))
          fixedPage.Children.Clear();
        // This next call seems to ensure everything is released by the time we return. I can't find an MSDN API which seems suitable, hence this:
        ((FixedDocument)this.Document).Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
      }
    }
    /// <summary>
    /// Blocks the caller while the dispatcher processes everything queued above Background
    /// priority, such as input and rendering, and then returns.
    /// </summary>
    private static void DoEvents()
    {
      // Create new nested message pump.
      var nestedFrame = new DispatcherFrame(exitWhenRequested: true);

      // Dispatch a callback to the current message queue, when getting called,
      // this callback will end the nested message loop.
      // note that the priority of this callback should be lower than the that of UI event messages.
      Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(arg =>
      {
        var frame = arg as DispatcherFrame;
        frame.Continue = false;     // stops the nested message loop by ask the frame to exit its message loop
      }), nestedFrame);

      // pump message until frame.Continue is set to false
      Dispatcher.PushFrame(nestedFrame);
    }

    /// <summary>
    /// Checks run in order: no DataContext disables everything, then each command's own
    /// DocumentInfo flag and disable property, and finally any remaining command needs a non-null
    /// Document. Handled stops the query from routing further.
    /// </summary>
    private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs args)
    {
      if (DataContext == null)
        args.CanExecute = false;
      else if (args.Command == ApplicationCommands.Print && (!DocumentInfo.IsPrintable || IsPrintDisabled))
        args.CanExecute = false;
      else if (args.Command == Commands.SendAsEmail && !DocumentInfo.IsEmailable)
        args.CanExecute = false;
      else if (args.Command == Commands.ExportPdf && (!DocumentInfo.IsExportable || IsExportDisabled))
        args.CanExecute = false;
      else
        args.CanExecute = Document != null;
      args.Handled = true;
    }
    private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;
      // Repeats the CanExecute gate, so a direct invocation still does nothing while printing is
      // not allowed.
      if (!DocumentInfo.IsPrintable || IsPrintDisabled)
        return;
      try
      {
        ThreadSafePrintDialog printDialog = new ThreadSafePrintDialog
        {
          IsPageRangeEnabled = this.DocumentInfo.IsPageRangeEnabled
        };

        // Landscape is preselected when the page is wider than tall or IsPrintLandscape is set;
        // for example, a 1123 by 794 page prints landscape.
        if (DocumentInfo.PageWidth > DocumentInfo.PageHeight || IsPrintLandscape)
        {
          printDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
        }
        if ((bool)printDialog.ShowDialog(this))
        {
          // A user-chosen page range wraps the viewer's paginator in PageRangeDocumentPaginator;
          // otherwise every page is printed. The job takes DocumentInfo.Title, or the window title
          // when that is null.
          printDialog.PrintDocument((printDialog.PageRangeSelection == PageRangeSelection.UserPages) ? new PageRangeDocumentPaginator(this.DocumentViewer.Document.DocumentPaginator, printDialog.PageRange) : this.DocumentViewer.Document.DocumentPaginator, DocumentInfo.Title ?? this.Title);
          if (Printed != null)
            Printed(this, EventArgs.Empty);
        }
      }
      catch (PrintSystemException)
      {
        // Only PrintSystemException is caught here; any other exception leaves the handler.
        new MessageDialog
        {
          Title = this.Title,
          Message = "A printing error occurred.",
          AdditionalInformation = "Please ensure your printer is connected and installed with the latest drivers. If you are using Windows XP, please ensure your system is up to date with the latest service pack and system updates (if you are using Windows XP and see this message consistently, try installing the Microsoft XML Paper Specification Essentials Pack).",
          Owner = this
        }.ShowDialog();
      }
    }
    /// <summary>
    /// Only reveals the email control; EmailDocumentControl_Finished hides it again.
    /// </summary>
    private void SendAsEmail_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      if (!DocumentInfo.IsEmailable)
        return;
      IsEmailControlVisible = true;
    }
    /// <summary>
    /// Export flow: options dialog, save dialog, removal of any existing target, writing the
    /// viewer's pages to a temporary XPS file, conversion with PdfSharp, optional password
    /// protection, optional opening, then removal of the temporary file. Cancelling either dialog
    /// returns before any file is touched.
    /// </summary>
    private void ExportPdf_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      if (!DocumentInfo.IsExportable || IsExportDisabled)
        return;
      ExportPdfDialog exportPdfDialog = new ExportPdfDialog(DocumentInfo) { Owner = this };
      if (!exportPdfDialog.ShowDialog().GetValueOrDefault())
        return;
      SaveFileDialog saveFileDialog = new SaveFileDialog
        {
          InitialDirectory = GetExportDirectory(),
          FileName = GetExportFileName(),
          Filter = "PDF Documents (*.pdf)|*.pdf",
          OverwritePrompt = true,
          AddExtension = true
        };
      if (!saveFileDialog.ShowDialog().GetValueOrDefault())
        return;
      // Failure to delete is ignored here; a locked target then fails at save or conversion, which
      // shows the error dialog.
      if (File.Exists(saveFileDialog.FileName))
      { // try to avoid throwing an exception if the file is in use
        try
        {
          File.Delete(saveFileDialog.FileName);
        }
        catch
        {
        }
      }
      string xpsFilename = Path.GetTempFileName();
      if (File.Exists(xpsFilename))
        File.Delete(xpsFilename); // if we don't do this, PdfSharp generates a blank PDF with no explanation, so we remove the created but unused temporary file
      // The temporary XPS file is opened for writing and closed explicitly, so the converter below
      // can read the complete file.
      using (XpsDocument xpsDocument = new XpsDocument(xpsFilename, FileAccess.Write))
      {
        XpsDocumentWriter xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
        xpsDocumentWriter.Write(DocumentViewer.Document.DocumentPaginator);
        xpsDocument.Close();
      }
      bool isErrorFree = true;
      // With a password, conversion goes to a second temporary file, which is reopened in Modify
      // mode so the user password can be set before saving to the chosen path.
      if (exportPdfDialog.IsPasswordRequired) // password seems to plus the file size hugely...
      {
        string pdfFilename = Path.GetTempFileName();
        XpsConverter.Convert(xpsFilename, pdfFilename, 0); // 0, 75 or 99 options noted in documentation
        PdfDocument pdfDocument = PdfReader.Open(pdfFilename, PdfDocumentOpenMode.Modify);
        PdfSecuritySettings pdfSecuritySettings = pdfDocument.SecuritySettings;
        pdfSecuritySettings.UserPassword = exportPdfDialog.Password;
        try
        {
          pdfDocument.Save(saveFileDialog.FileName);
        }
        catch
        {
          new MessageDialog
            {
              Title = "PDF",
              Message = "An error occurred exporting the PDF file.",
              AdditionalInformation = "Please ensure you have access to the selected export location, that the location is not read-only, and that you are not trying to overwrite a file which is in use by another process (e.g. opened in Adobe Reader).",
              Owner = this
            }.ShowDialog();
          // Clearing this flag stops the file from being auto-opened after a failed save.
          isErrorFree = false;
        }
        try
        {
          // The intermediate PDF is removed whether or not the save succeeded, and a failed delete
          // is ignored.
          File.Delete(pdfFilename);
        }
        catch
        {
        }
      }
      else
      {
        try
        {
          // Without a password the XPS file is converted straight to the chosen path.
          XpsConverter.Convert(xpsFilename, saveFileDialog.FileName, 0);
        }
        catch
        {
          new MessageDialog
          {
            Title = "PDF",
            Message = "An error occurred exporting the PDF file.",
            AdditionalInformation = "Please ensure you have access to the selected export location, that the location is not read-only, and that you are not trying to overwrite a file which is in use by another process (e.g. opened in Adobe Reader).",
            Owner = this
          }.ShowDialog();
          isErrorFree = false;
        }
      }
      // Opening happens only when export succeeded and the user asked for it; Process.Start with a
      // file path hands the file to whichever application is associated with .pdf.
      if (isErrorFree && exportPdfDialog.IsAutoOpen)
      {
        try
        {
          Process.Start(saveFileDialog.FileName);
        }
        catch (Exception)
        {
          new MessageDialog
            {
              Title = "PDF",
              Message = "The PDF file was created, but it could not be opened.",
              AdditionalInformation = "An application which can open and view PDF files does not seem to be installed on your computer.",
              Owner = this
            }.ShowDialog();
        }
      }
      // The temporary XPS file is removed last, on every path that reaches here, and a failed
      // delete is ignored.
      try
      {
        File.Delete(xpsFilename);
      }
      catch
      {
      }
    }
    private void DocumentViewer_TargetUpdated(object sender, DataTransferEventArgs args)
    {
      if (DocumentViewer.Document != null)
      {
        // to workaround memory leak bug in DocumentViewer, grab the inner ScrollViewer and set its Cursor - http://stackoverflow.com/questions/5956218/documentviewer-memory-leak
        // http://connect.microsoft.com/VisualStudio/feedback/details/98839
        _scrollViewer = (ScrollViewer)DocumentViewer.Template.FindName("PART_ContentHost", DocumentViewer);
        try
        {
          // The open-hand cursor comes from an embedded resource; if loading fails the default
          // cursor stays.
          _scrollViewer.Cursor = new Cursor(Application.GetResourceStream(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Cursors/grab.cur")).Stream);
        }
        catch { };
      }
      args.Handled = true;
    }
    /// <summary>
    /// One-shot: once _scrollViewer exists, the handler removes itself, seeds the mid-point ratios
    /// from the current position and starts listening for scroll changes. Before then it returns
    /// and stays subscribed.
    /// </summary>
    private void ToolbarBorder_PreviewMouseDown(object sender, MouseButtonEventArgs args)
    {
      if (_scrollViewer == null)
        return;
      NavigationPanelBorder.PreviewMouseDown -= ToolbarBorder_PreviewMouseDown;
      UpdateScrollMidRatios();
      _scrollViewer.ScrollChanged += PART_ContentHost_ScrollChanged;
    }
    /// <summary>
    /// Starts a drag by recording the pointer position relative to the window and the current
    /// offsets, then attaches move and release handlers. The window's MouseEnter is also hooked so
    /// a release outside the viewer can be detected when the pointer returns.
    /// </summary>
    private void PART_ContentHost_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
    {
      ScrollViewer scrollViewer = (ScrollViewer)sender;
      Window window = Window.GetWindow(scrollViewer);
      _originMousePosition = args.GetPosition(Window.GetWindow(scrollViewer));
      _originScrollOffset = new Point(scrollViewer.HorizontalOffset, scrollViewer.VerticalOffset);
      try
      {
        scrollViewer.Cursor = new Cursor(Application.GetResourceStream(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Cursors/grabbing.cur")).Stream);
      }
      catch { };
      scrollViewer.MouseMove += PART_ContentHost_MouseMove;
      scrollViewer.MouseLeftButtonUp += PART_ContentHost_MouseLeftButtonUp;
      window.MouseEnter += Window_MouseEnter;
      args.Handled = true;
    }
    private void Window_MouseEnter(object sender, MouseEventArgs args)
    {
      Window window = (Window)sender;
      // Only a released button ends the drag here; entering with the button still held leaves the
      // drag handlers attached.
      if (args.LeftButton == MouseButtonState.Released) // note that it is feasible that the window might be entered and the released state is Pressed, however mitigating this is more trouble than if the state is released, reseting the cursor back to the non-grabbing one
      {
        _scrollViewer.MouseMove -= PART_ContentHost_MouseMove;
        _scrollViewer.MouseLeftButtonUp -= PART_ContentHost_MouseLeftButtonUp;
        try
        {
          _scrollViewer.Cursor = new Cursor(Application.GetResourceStream(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Cursors/grab.cur")).Stream);
        }
        catch { };
        // The handler stays attached until the pointer re-enters with the button released.
        window.MouseEnter -= Window_MouseEnter;
      }
    }
    /// <summary>
    /// Drags in the opposite direction to the pointer: new offset = origin offset + (origin mouse −
    /// current mouse). With origin offset Y 200 and the pointer moving from 300 to 250, newY is
    /// 250.
    /// </summary>
    private void PART_ContentHost_MouseMove(object sender, MouseEventArgs args)
    {
      if (args.LeftButton == MouseButtonState.Released)
      {
        // Finishing through the release handler shares its cleanup; that handler never reads its
        // arguments, so null is passed.
        PART_ContentHost_MouseLeftButtonUp(sender, null);
        return;
      }
      ScrollViewer scrollViewer = (ScrollViewer)sender;
      Point currentMousePosition = args.GetPosition(Window.GetWindow(scrollViewer));
      double newX = _originScrollOffset.X + (_originMousePosition.X - currentMousePosition.X);
      // Past an edge the origin is re-based to the current pointer and the edge offset, so
      // reversing direction scrolls at once. For example, at offset 0 a 40-pixel overshoot is
      // discarded, and dragging back 10 moves to 10.
      if (newX < 0)
      {
        _originMousePosition.X = currentMousePosition.X;
        _originScrollOffset.X = 0;
        scrollViewer.ScrollToLeftEnd();
      }
      else if (newX > scrollViewer.ScrollableWidth)
      {
        _originMousePosition.X = currentMousePosition.X;
        _originScrollOffset.X = scrollViewer.ScrollableWidth;
        scrollViewer.ScrollToRightEnd();
      }
      else
        scrollViewer.ScrollToHorizontalOffset(newX);
      double newY = _originScrollOffset.Y + (_originMousePosition.Y - currentMousePosition.Y);
      if (newY < 0)
      {
        _originMousePosition.Y = currentMousePosition.Y;
        _originScrollOffset.Y = 0;
        scrollViewer.ScrollToTop();
      }
      else if (newY > scrollViewer.ScrollableHeight)
      {
        _originMousePosition.Y = currentMousePosition.Y;
        _originScrollOffset.Y = scrollViewer.ScrollableHeight;
        scrollViewer.ScrollToBottom();
      }
      else
        scrollViewer.ScrollToVerticalOffset(newY);
    }
    /// <summary>
    /// Detaches the drag handlers and restores the open-hand cursor; any window MouseEnter hook
    /// stays attached until its own handler removes it.
    /// </summary>
    private void PART_ContentHost_MouseLeftButtonUp(object sender, MouseButtonEventArgs args)
    {
      ScrollViewer scrollViewer = (ScrollViewer)sender;
      scrollViewer.MouseMove -= PART_ContentHost_MouseMove;
      scrollViewer.MouseLeftButtonUp -= PART_ContentHost_MouseLeftButtonUp;
      try
      {
        scrollViewer.Cursor = new Cursor(Application.GetResourceStream(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Cursors/grab.cur")).Stream);
      }
      catch { };
    }
    /// <summary>
    /// When a zoom changes the extent, the stored centre ratio is mapped back onto the new extent.
    /// Example: a ratio of 0.5, a new width of 2000 and a viewport of 600 give an offset of 1000 −
    /// 300 = 700.
    /// </summary>
    private void PART_ContentHost_ScrollChanged(object sender, ScrollChangedEventArgs args)
    {
      ScrollViewer scrollViewer = (ScrollViewer)sender;
      // Re-centring is skipped when nothing can scroll on that axis.
      if (args.ExtentWidthChange != 0 && _scrollViewer.ScrollableWidth > 0)
      {
        scrollViewer.ScrollToHorizontalOffset((_scrollMidRatios.Width * _scrollViewer.ExtentWidth) - (_scrollViewer.ViewportWidth / 2));
      }
      if (args.ExtentHeightChange != 0 && _scrollViewer.ScrollableHeight > 0)
      {
        scrollViewer.ScrollToVerticalOffset((_scrollMidRatios.Height * _scrollViewer.ExtentHeight) - (_scrollViewer.ViewportHeight / 2));
      }
      // Ratios are recomputed after every scroll change, including plain scrolling, so the next
      // zoom centres on what is currently in view.
      UpdateScrollMidRatios();
    }
    #endregion
    #region Private Functions
    /// <summary>
    ///   Updates the mid-points of vertical and horizontal scrolling (for zooming purposes).
    /// </summary>
    private void UpdateScrollMidRatios()
    {
      // Each ratio is the viewport centre divided by the extent; an offset of 100, a viewport of
      // 400 and an extent of 1000 give (100 + 200) / 1000 = 0.3.
      if (_scrollViewer == null)
        return;
      _scrollMidRatios = new Size((_scrollViewer.HorizontalOffset + (_scrollViewer.ViewportWidth / 2.0)) / _scrollViewer.ExtentWidth, (_scrollViewer.VerticalOffset + (_scrollViewer.ViewportHeight / 2.0)) / _scrollViewer.ExtentHeight);
    }
    
    /// <summary>
    /// The starting folder comes from passing DocumentInfo.ExportPath and null to
    /// FileUtilities.CoerceDirectoryPath.
    /// </summary>
    private string GetExportDirectory()
    {
      string path = DocumentInfo.ExportPath;
      return FileUtilities.CoerceDirectoryPath(path, null);
    }
    /// <summary>
    /// The suggested name is DocumentInfo.Title, or the window title when that is null, passed to
    /// FileUtilities.RemoveInvalidFilenameCharacters with "-" as the second argument.
    /// </summary>
    private string GetExportFileName()
    {
      return FileUtilities.RemoveInvalidFilenameCharacters(DocumentInfo.Title ?? Title, "-");
    }
    /// <summary>
    /// Hides the email control that SendAsEmail_Executed made visible.
    /// </summary>
    private void EmailDocumentControl_Finished(object sender, EventArgs args)
    {
      IsEmailControlVisible = false;
    }
    #endregion
  }
}
