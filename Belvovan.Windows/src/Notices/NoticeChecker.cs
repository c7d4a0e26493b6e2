using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Configuration;
using System.Collections.Specialized;
using System.Diagnostics;
using Newtonsoft.Json;
using Belvovan.Utilities;

namespace Belvovan.Windows.Notices
{
    /// <summary>
    /// Notice checker.
    /// </summary>
    public static class NoticeChecker
    {
        /// <summary>
        /// Checks for published notices.
        /// </summary>
        /// <param name="delay">
        /// Time to wait before trying / starting the notice system checks.
        /// </param>
        /// <param name="checkFilters">
        /// Func, or null, that can be passed to evaluate notice filters before deciding to present it for display.
        /// </param>
        /// <returns>
        /// A task that completes upon the notice check activity / processing.
        /// </returns>
        public static async Task Check(TimeSpan delay, Func<Dictionary<string, string>, bool> checkFilters)
        {
            // Outside a WPF application, or without the settings object stored under "Settings",
            // no notice is checked.
            if (Application.Current == null)
            {
                return;
            }

            if ((Application.Current.Properties["Settings"] == null) || !(Application.Current.Properties["Settings"] is ApplicationSettingsBase))
            {
                return;
            }

            // The delay runs before the settings are read, so the turned-off list reflects changes
            // made while waiting.
            if (delay > TimeSpan.Zero)
            {
                await Task.Delay(delay);
            }

            ApplicationSettingsBase settings = (ApplicationSettingsBase)Application.Current.Properties["Settings"];

            // A missing or non-StringCollection setting means no notices are treated as turned
            // off.
            if (!(settings["TurnOffNotices"] is StringCollection turnedOffNoticeIds))
            {
                turnedOffNoticeIds = null;
            }

            List<Notice> notices;
            // Any failure while fetching or parsing ends the check silently. Output is written
            // only when a debugger is attached.
            HttpClient httpClient = new HttpClient();
            try
            {
                // Use a composite App Setting key to separate the values used when a debugger is attached...
                string url = ConfigurationManager.AppSettings["Notices.Url" + (Debugger.IsAttached? ".Debugger" : null)];
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }

                // get all the published notices...
                HttpResponseMessage response = await httpClient.GetAsync(url);
                string content = await response.Content.ReadAsStringAsync();
                notices = JsonConvert.DeserializeObject<NoticesDto>(content).Notices;
            }
            catch (Exception dcException)
            {
                if (Debugger.IsAttached)
                {
                    Console.WriteLine(ExceptionUtilities.Log(dcException));
                }

                return;
            }

            // take the highest priority notice that isn't in the turned off collection, within the from and to (optional) dates, and the filter returns true (if supplied)...
            Notice notice = notices.OrderByDescending(e => e.Priority).FirstOrDefault(
                    e => ((turnedOffNoticeIds == null) || !turnedOffNoticeIds.Contains(e.Id)) && ((!e.FromDate.HasValue) || (e.FromDate.Value <= DateTime.Now.Date)) && ((!e.ToDate.HasValue) || (e.ToDate.Value >= DateTime.Now.Date)) && ((checkFilters == null) || checkFilters(e.Filters)));

            if (notice == null)
            {
                return;
            }

            // I'm using the dispatcher here in case we try and display UI from a non-UI thread e.g. from "await" code...
            try
            {
                // The check may resume on a pool thread after the awaits, and windows must be
                // created on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    NoticeDialog dialog = new NoticeDialog(notice)
                    {
                        Title = notice.Title ?? "Notice",
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    };
                    dialog.Show();
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shape of the JSON document: an object whose "Notices" array holds the notices.
        /// </summary>
        private class NoticesDto
        {
            public List<Notice> Notices { get; set; }
        }
    }
}
