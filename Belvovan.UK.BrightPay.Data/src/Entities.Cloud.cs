using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The data file as the cloud client sees it (IContext): its employer and employees, saving and
    /// reverting, a copy of the file for upload, and the dates documents become available online.
    /// </summary>
    public partial class Entities : IContext
    {
        public int YearEnding => Constants.StartOfFollowingPayrollCalendar.Year;

        IEmployer IContext.Employer => Employer;

        IEnumerable<IEmployee> IContext.Employees => Employees;

        public bool IsSaveable()
        {
            return HasChanges();
        }

        public void Save()
        {
            SaveChanges();
        }

        public void Revert()
        {
            RevertAllChanges();
        }

        string IContext.CreateSnapshot(string path)
        {
            return CreateSnapshot(path, DateTime.UtcNow);
        }

        /// <summary>
        /// Copies the data file into targetDirectory (made if missing) as "employer name" and the local
        /// time (yyyy-MM-ddTHH-mm-ss) with the file extension, and returns the copy's path; null when
        /// the copy cannot be made.
        /// </summary>
        public string CreateSnapshot(string targetDirectory, DateTime dateTime)
        {
            try
            {
                if (!targetDirectory.EndsWith(FileUtilities.FolderSeparator))
                {
                    targetDirectory = targetDirectory + FileUtilities.FolderSeparator;
                }

                Directory.CreateDirectory(targetDirectory);
                string snapshotFilePath = targetDirectory + FileUtilities.RemoveInvalidFilenameCharacters(Employer.Name, "-") + dateTime.ToLocalTime().ToString("yyyy-MM-ddTHH-mm-ss") + "." + DataFileExtension;
                File.Copy(FilePath, snapshotFilePath, true);
                return snapshotFilePath;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The Guids of the employees whose closed payslips become available online on each date from
        /// the threshold on.
        /// </summary>
        public Dictionary<DateTime, List<string>> GetPayslipAvailability(DateTime availabilityThreshold)
        {
            return Payslips
                .Where(e => !e.IsOpen && e.CloudAvailabilityDate != null && e.CloudAvailabilityDate >= availabilityThreshold)
                .ToList()
                .GroupBy(e => e.CloudAvailabilityDate.Value)
                .ToDictionary(e => e.Key, e => e.Select(f => f.Employee.Guid).Distinct().ToList());
        }

        /// <summary>
        /// The enrolment letters of employees auto enrolled, by the date each becomes available.
        /// </summary>
        public Dictionary<DateTime, List<string>> GetAeEnrolledLetterAvailability(DateTime availabilityThreshold)
        {
            return GetAeLetterAvailability(AeEnrolments.Where(e => e.EnrolmentDate != null && e.CloudEnrolmentLetterAvailabilityDate != null && e.CloudEnrolmentLetterAvailabilityDate >= availabilityThreshold).ToList(), e => e.CloudEnrolmentLetterAvailabilityDate.Value);
        }

        /// <summary>
        /// The enrolment letters of employees already in a qualifying scheme (never auto enrolled).
        /// </summary>
        public Dictionary<DateTime, List<string>> GetAeAlreadyEnrolledLetterAvailability(DateTime availabilityThreshold)
        {
            return GetAeLetterAvailability(AeEnrolments.Where(e => e.EnrolmentDate == null && e.CloudEnrolmentLetterAvailabilityDate != null && e.CloudEnrolmentLetterAvailabilityDate >= availabilityThreshold).ToList(), e => e.CloudEnrolmentLetterAvailabilityDate.Value);
        }

        public Dictionary<DateTime, List<string>> GetAePostPonedLetterAvailability(DateTime availabilityThreshold)
        {
            return GetAeLetterAvailability(AeEnrolments.Where(e => e.CloudPostponementLetterAvailabilityDate != null && e.CloudPostponementLetterAvailabilityDate >= availabilityThreshold).ToList(), e => e.CloudPostponementLetterAvailabilityDate.Value);
        }

        /// <summary>
        /// The letters telling non-eligible and entitled workers of their right to opt in or join: the
        /// file keeps no availability date for them, so none is reported.
        /// </summary>
        public Dictionary<DateTime, List<string>> GetAeOptInJoinLetterAvailability(DateTime availabilityThreshold)
        {
            return new Dictionary<DateTime, List<string>>();
        }

        private static Dictionary<DateTime, List<string>> GetAeLetterAvailability(List<AeEnrolment> enrolments, Func<AeEnrolment, DateTime> date)
        {
            return enrolments.GroupBy(date).ToDictionary(e => e.Key, e => e.Select(f => f.Employee.Guid).Distinct().ToList());
        }
    }
}
