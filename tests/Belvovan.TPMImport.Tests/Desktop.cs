using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Belvovan.TPMImport.Tests
{
    /// <summary>
    /// Runs a program's Main in this process on an Xvfb display the tests start, acting as the user:
    /// each message box is read ("caption: text") and closed with OK, and each folder dialog is answered
    /// with the next folder given. A folder dialog with no folder left ends the run (the only other
    /// answer, Cancel, makes the programs call Environment.Exit). The boxes and the folder dialog are
    /// read through Mono's WinForms classes (MessageBoxForm.msgbox_text, the dialog form's owner and
    /// FolderBrowserDialog.selectedPath).
    /// </summary>
    internal static class Desktop
    {
        private static readonly object Lock = new object();
        private static Process _xvfb;

        private class NoFolderLeft : Exception
        {
        }

        private static void EnsureDisplay()
        {
            if (_xvfb != null)
                return;
            var display = Enumerable.Range(90, 60).First(n => !File.Exists($"/tmp/.X11-unix/X{n}") && !File.Exists($"/tmp/.X{n}-lock"));
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", $":{display} -screen 0 1024x768x24 -nolisten tcp -terminate") { UseShellExecute = false });
            for (var i = 0; i < 100 && !File.Exists($"/tmp/.X11-unix/X{display}"); i++)
                Thread.Sleep(100);
            // -terminate: the server ends when this process, its only client, closes the connection
            Environment.SetEnvironmentVariable("DISPLAY", $":{display}");
        }

        /// <summary>Returns what the user saw: the boxes as "caption: text", "browse" for each folder dialog.</summary>
        public static List<string> RunMain(Assembly program, params string[] folders)
        {
            lock (Lock)
            {
                EnsureDisplay();
                var seen = new List<string>();
                var toChoose = new Queue<string>(folders);
                Exception failure = null;
                EventHandler onIdle = (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            seen.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                            form.Close();
                            continue;
                        }
                        var dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as FolderBrowserDialog;
                        if (dialog == null)
                            continue;
                        seen.Add("browse");
                        if (toChoose.Count == 0)
                        {
                            form.Close();
                            throw new NoFolderLeft();
                        }
                        typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, toChoose.Dequeue());
                        form.DialogResult = DialogResult.OK;
                    }
                };
                var thread = new Thread(() =>
                {
                    Application.Idle += onIdle;
                    try
                    {
                        program.EntryPoint.Invoke(null, new object[] { new string[0] });
                    }
                    catch (TargetInvocationException e)
                    {
                        failure = e.InnerException;
                    }
                    finally
                    {
                        Application.Idle -= onIdle;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                if (failure != null && !(failure is NoFolderLeft))
                    throw new Exception("Main failed", failure);
                return seen;
            }
        }

        public static string NewFolder(params string[] parts)
        {
            var path = Path.Combine(new[] { Path.GetTempPath(), "tpmimport-tests", Guid.NewGuid().ToString("N") }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
