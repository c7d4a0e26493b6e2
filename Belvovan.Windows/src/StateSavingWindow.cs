using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Belvovan.Windows
{
    /// <summary>
    /// A window that reopens where the last window of its type was closed: its bounds and whether
    /// it was maximised are kept for the life of the process.
    /// </summary>
    public class StateSavingWindow : Window
    {
        private static readonly Dictionary<Type, Tuple<Rect, WindowState>> SavedStates = new Dictionary<Type, Tuple<Rect, WindowState>>();

        protected override void OnSourceInitialized(EventArgs args)
        {
            base.OnSourceInitialized(args);
            Tuple<Rect, WindowState> state;
            lock (SavedStates)
                if (!SavedStates.TryGetValue(GetType(), out state))
                    return;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = state.Item1.Left;
            Top = state.Item1.Top;
            Width = state.Item1.Width;
            Height = state.Item1.Height;
            if (state.Item2 == WindowState.Maximized)
                WindowState = WindowState.Maximized;
        }

        protected override void OnClosing(CancelEventArgs args)
        {
            base.OnClosing(args);
            if (args.Cancel || RestoreBounds.IsEmpty)
                return;
            lock (SavedStates)
                SavedStates[GetType()] = Tuple.Create(RestoreBounds, WindowState);
        }
    }
}
