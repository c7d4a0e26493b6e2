using System;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Representation of a BrightPay data backup
    /// </summary>
    public class Backup
    {
        /// <summary>
        /// Gets or sets the backup date
        /// </summary>
		public DateTime Date { get; set;}

        /// <summary>
        /// Gets the age of the backup (time since creation)
        /// as a readable string
        /// </summary>
        public string Age
        {
            get
            {
                // Date is subtracted from UtcNow without conversion, so it must hold UTC time; a
                // local time would skew the age by the zone offset.
                TimeSpan age =
                    DateTime.UtcNow.Subtract(Date);

                // A negative age means Date is later than the current UTC time, so a dash is shown
                // instead of a negative count.
                if (age.TotalSeconds < 0)
                {
                    return "–";
                }
                if (age.TotalMinutes < 1)
                {
                    // Each branch shows only its largest unit, truncated: 90 seconds gives "1
                    // minute ago".
                    return string.Format("{0:0} second{1} ago",
                       age.Seconds, age.Seconds == 1 ? string.Empty : "s");
                }
                if (age.TotalHours < 1)
                {
                    return string.Format("{0:0} minute{1} ago",
                        age.Minutes, age.Minutes == 1 ? string.Empty : "s");
                }
                if (age.TotalDays < 1)
                {
                    return string.Format("{0:0} hour{1} ago",
                        age.Hours, age.Hours == 1 ? string.Empty : "s");
                }
                // Days is never capped, so a backup from 400 days ago reads "400 days ago".
                return string.Format("{0:0} day{1} ago",
                    age.Days, age.Days == 1 ? string.Empty : "s");
            }
        }

	    public string VersionId { get; set; }
	
        public Backup(string versionId, DateTime date)
        {
            VersionId = versionId;
            Date = date;
        }

        /// <summary>
        /// Gets the user who uploaded the backup
        /// </summary>
        public string Username { get; set; }

        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets the last finalised period in the backup, e.g. "Month 1"
        /// </summary>
        public string FinalisedTo { get; set; }

        public Backup(string versionId, DateTime date, string username, string userDisplayName, string finalisedTo)
            : this(versionId, date)
        {
            Username = username;
            UserDisplayName = userDisplayName;
            FinalisedTo = finalisedTo;
        }
    }
}
