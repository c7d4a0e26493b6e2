/*
 * Shows a spinner that renders on a worker STA thread with its own dispatcher. On load, a
 * HostVisual is created and handed to a new thread, which attaches a presentation source and a
 * CometSpinner to it. Load waits on a shared event before placing the visual in the wrapper.
 * Unload shuts down that thread's dispatcher and clears the wrapper.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightContracts.UI
{
  public partial class LoadingControl : IDisposable
  {
    #region Construction

    public LoadingControl()
    {
      // Component loading is serialized through a lock shared across controls.
      lock (Locks.LoadComponentLock)
      {
        InitializeComponent();
      }
    }

    #endregion //Construction

    #region Event Handling

    #region Controls

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // A live worker thread means the spinner already exists, so a repeated Loaded keeps it.
      if (_thread != null)
      {
        return;
      }

      _visualWrapper.Child = CreateVisualOnWorkerThread();
    }

    private void UserControl_Unloaded(object sender, RoutedEventArgs args)
    {
      Dispose();
      _visualWrapper.Child = null;
    }

    #endregion //Controls

    #endregion //Event Handling

    #region Helpers

    private HostVisual CreateVisualOnWorkerThread()
    {
      // When CometSpinner is running on it's own thread it doesn't have access
      // to the properties of the rest of the UI. Simply use a local variable in
      // that case instead.
      _width = Width;
      _height = Height;

      var hostVisual = new HostVisual();
      _thread = new Thread(ThreadStart);
      _thread.SetApartmentState(ApartmentState.STA);
      _thread.Start(hostVisual);
      // Blocks until the worker has created its presentation source for this HostVisual.
      AutoResetEvent.WaitOne();
      return hostVisual;
    }

    private void ThreadStart(object arg)
    {
      var hostVisual = (HostVisual)arg;
      var presentationSource = new VisualTargetPresentationSource(hostVisual);

      // When we run the CometSpinner from it's own thread we need to explicitely
      // set it's colours.
      const string spinnerColor = "#aaaaaa";

      // Signalled once the presentation source exists; the spinner is then built with the size
      // copied on the UI thread.
      AutoResetEvent.Set();
      presentationSource.RootVisual = new CometSpinner
      {
        Width = _width,
        Height = _height,
        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(spinnerColor))
      };

      // Pumps messages until Dispose calls InvokeShutdown.
      Dispatcher.Run();
    }

    #endregion //Helpers

    #region IDisposable

    public void Dispose()
    {
      if ( _thread == null)
      {
        return;
      }

      // This is null if the worker has not yet created a dispatcher, and then only the reference
      // is cleared.
      var dispatcher = Dispatcher.FromThread(_thread);
      if (dispatcher != null)
      {
        dispatcher.InvokeShutdown();
      }
      _thread = null;
    }

    #endregion //IDisposable

    #region Fields

    /// <summary>
    /// Static, so every instance shares one event; each Set releases one waiting thread.
    /// </summary>
    private static readonly AutoResetEvent AutoResetEvent = new AutoResetEvent(false);
    private double _width;
    private double _height;
    private Thread _thread;

    #endregion //Fields
  }
}
