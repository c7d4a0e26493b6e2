using System;
using System.Collections.Generic;

namespace Belvovan.Windows.Notices
{
    /// <summary>
    /// Notice used within the notice system.
    /// </summary>
    public class Notice
    {
        /// <summary>
        /// Gets or sets the ID of the notice.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the priority, which can be used to give preference to one notice over another.
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the title of the notice, which will be shown in the notice view.  If not supplied, the default value is Notice.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the URL, used to supply the markup to create the UI.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The desired width in pixels of the webview, the Window width will be the same, plus a small amount for the border and padding.  If not specified, the default is 920.
        /// </summary>
        public int? BrowserWidth { get; set; }

        /// <summary>
        /// The desired height in pixels of the webview, the Window height will be the same, plus a small amount for the border, padding and header Title area.  If not specified, the default is 680.
        /// </summary>
        public int? BrowserHeight { get; set; }

        /// <summary>
        /// The earliest date that the notice will be presented.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// The latest date that the notice will be presented.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets whether the notice's view doesn't have its close button and it can't be dismissed on a per-notice basis.  If not specified, the default is false and the notice can be dismissed.
        /// </summary>
        public bool PreventTurnOff { get; set; }

        /// <summary>
        /// Gets or sets one or more optional key-value pair filters that can be supplied and are available to whatever is presenting the notice.  For example, a filter could be "IsPersonDetail" which the view presenter could check the value of, against a property on the view.  This would then determine if the notice should be presented.
        /// </summary>
        public Dictionary<string, string> Filters { get; set; }
    }
}
