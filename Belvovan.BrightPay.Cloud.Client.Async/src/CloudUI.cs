/*
 * Builds a flat, display-ready list from a list of backups, grouped into six age bands relative to
 * the UTC start of today. Each band becomes a BackupSet header with a label, followed by that
 * band's backups. The bands are run from newest to oldest in a fixed order, and they share one
 * header flag. A band with no backups gets no header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Belvovan.BrightPay.Cloud.Client;
using Belvovan.Utilities;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class CloudUI
    {
        /// <summary>
        /// The six ranges meet end to end and do not overlap, so each backup appears exactly once.
        /// Within a band, backups keep the order of the input list, because nothing here sorts
        /// them. A null list throws when LINQ runs Where on it.
        /// </summary>
        public static ObservableCollection<object> BackupsOrderedByDate(List<Backup> backups)
        {
            //Go through the Backups by date
            ObservableCollection<Object> OrderedBackups = new ObservableCollection<Object>();
            // This flag is reset to true before each band, so a header is added only once and only
            // before that band's first backup.
            bool addTopHeader = true;
            // The Today band has no upper bound, so backups dated after today also land here.
            foreach (var backup in backups.Where(e => e.Date >= DateTimeUtilities.UtcToday))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("Today"));
                    addTopHeader = false;
                }
                OrderedBackups.Add(backup);
            }
            addTopHeader = true;

            foreach (var backup in backups.Where(e => e.Date >= DateTimeUtilities.UtcToday.AddDays(-1) && e.Date < DateTimeUtilities.UtcToday))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("Yesterday"));
                    addTopHeader = false;
                }

                OrderedBackups.Add(backup);
            }
            addTopHeader = true;
            // This band covers from six days before today up to, but not including, yesterday. For
            // example, a backup four days old is at least today minus 6 and earlier than today
            // minus 1, so it is listed under "In the last week".
            foreach (var backup in backups.Where(e => e.Date >= DateTimeUtilities.UtcToday.AddDays(-6) && e.Date < DateTimeUtilities.UtcToday.AddDays(-1)))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("In the last week"));
                    addTopHeader = false;
                }

                OrderedBackups.Add(backup);
            }

            addTopHeader = true;
            // The band starts one calendar month back, using AddMonths, and ends where the week
            // band begins.
            foreach (var backup in backups.Where(e => e.Date >= DateTimeUtilities.UtcToday.AddMonths(-1) && e.Date < DateTimeUtilities.UtcToday.AddDays(-6)))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("In the last month"));
                    addTopHeader = false;
                }

                OrderedBackups.Add(backup);
            }

            addTopHeader = true;
            foreach (var backup in backups.Where(e => e.Date >= DateTimeUtilities.UtcToday.AddYears(-1) && e.Date < DateTimeUtilities.UtcToday.AddMonths(-1)))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("In the last year"));
                    addTopHeader = false;
                }

                OrderedBackups.Add(backup);
            }

            addTopHeader = true;
            // This band takes everything older than one year back, so any date missed by the bands
            // above ends up here.
            foreach (var backup in backups.Where(e => e.Date < DateTimeUtilities.UtcToday.AddYears(-1)))
            {
                if (addTopHeader)
                {
                    OrderedBackups.Add(new BackupSet("Older backups"));
                    addTopHeader = false;
                }

                OrderedBackups.Add(backup);
            }
            return OrderedBackups;
        }
    }
}
