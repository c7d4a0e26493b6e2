/*
 * Adds the file-level operations of the payroll data context on top of its SQLite store.
 * CreateSnapshot reads the database path out of the context's connection string and copies the
 * file. FormatAsSQLiteDataSource builds connection strings for the static helpers, which open
 * their own short-lived connections to read employer details, check passwords or count active
 * employees without loading the model. VirtualCurrentTimeOffsetInDays shifts the date that
 * GetVirtualCurrentDateTime reports and refreshes time-dependent payslip and employee state when
 * it changes. GetContext and CleanupReferences work on individual entity objects.
 */
using System;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Belvovan.BrightPay.Cloud;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Entities : ObjectContext, IContext
    {

        /// <summary>
        /// Returns the full path of the copy, or null when any step fails, including directory
        /// creation or the copy itself.
        /// </summary>
        public string CreateSnapshot(string targetDirectory, DateTime dateTime)
        {
            string snapshotFilePath;
            try
            {

                // The entity connection string wraps the SQLite one in quotes after "provider
                // connection string=", so the inner string is extracted first.
                Match match = Regex.Match(this.Connection.ConnectionString, "provider connection string=\"(?<pcs>[^\"]+)\"");
                if (!match.Success)
                {
                    throw new Exception("Invalid connection string.");
                }

                string providerConnectionString = match.Groups["pcs"].Value;
                match = Regex.Match(providerConnectionString, "data source=(?<path>.+)");
                if (!match.Success)
                {
                    throw new Exception("Invalid connection string.");
                }

                string sqlitePath = match.Groups["path"].Value;
                // Undoes the doubling that FormatAsSQLiteDataSource applies to UNC paths: a path
                // starting with four backslashes loses two per pass, so \\\\server\share\a.db
                // becomes \\server\share\a.db.
                while (sqlitePath.StartsWith("\\\\\\\\"))
                {
                    sqlitePath = sqlitePath.Substring(2);
                }

                // Trimming at Page Size also drops FailIfMissing and DateTimeKind, because
                // FormatAsSQLiteDataSource appends them after it; the next check covers strings
                // that lack Page Size.
                if (sqlitePath.IndexOf(";Page Size=", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    sqlitePath = sqlitePath.SubstringBefore(";Page Size=", StringComparison.OrdinalIgnoreCase);
                }

                if (sqlitePath.IndexOf(";DateTimeKind=", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    sqlitePath = sqlitePath.SubstringBefore(";DateTimeKind=", StringComparison.OrdinalIgnoreCase);
                }

                if (!targetDirectory.EndsWith(FileUtilities.FolderSeparator))
                {
                    targetDirectory = targetDirectory + FileUtilities.FolderSeparator;
                }

                if (!Directory.Exists(targetDirectory))
                {
                    Directory.CreateDirectory(targetDirectory);
                }

                // The file name is the cleaned employer name followed directly by the local time
                // in yyyy-MM-ddTHH-mm-ss form and DataFileExtension. Hyphens stand in for colons,
                // which file names cannot contain.
                snapshotFilePath = targetDirectory + FileUtilities.RemoveInvalidFilenameCharacters(Employer.Name, "-") + dateTime.ToLocalTime().ToString("yyyy-MM-ddTHH-mm-ss") + "." + DataFileExtension;

                // Overwrites an existing snapshot with the same name, so two snapshots taken
                // within the same second replace each other.
                File.Copy(sqlitePath, snapshotFilePath, true);

            }
            catch
            {
                return null;
            }
            
            return snapshotFilePath;
        }

        public double VirtualCurrentTimeOffsetInDays {
            
            get {
                return _virtualCurrentTimeOffsetInDays;
            }

            set {
                
                // Changes smaller than 0.001 days, about 86 seconds, are ignored, so none of the
                // refresh work below runs for them.
                if (Math.Abs(_virtualCurrentTimeOffsetInDays - value) > 0.001) {
                    
                    _virtualCurrentTimeOffsetInDays = value;

                    Console.WriteLine (string.Format ("Virtual date/time is {0:F}", GetVirtualCurrentDateTime ()));
                    
                    // get all open payslips that can still be effected by public right/pre-notifications

                    foreach (Payslip payslip in Payslips.Where(e => e.IsOpen && (e.RpnStatus != RpnStatus.Matched || (e.AepnStatus != AepnStatus.Matched && e.AepnStatus != AepnStatus.Excluded)))) {
                        // Only open payslips whose RPN is not yet matched, or whose AEPN is
                        // neither matched nor excluded, are rechecked, because their pending
                        // status can depend on the virtual date.
                        payslip.CheckPayrollNotificationsPendingStatus();
                    }

                    // force update any of the notifications
                    
                    #pragma warning disable CA1822
                    
                    foreach (Employee employee in Local<Employee>().Where(e => e.StartDate.HasValue)) {
                        // Raising the change notification by reflection lets bound views re-read
                        // IsNotYetEmployed for employees with a start date, whose answer depends
                        // on the current date. If the method is not found, nothing is raised.
                        MethodInfo onPropertyChanged = typeof(Employee).GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                        onPropertyChanged?.Invoke(employee, new object[] {"IsNotYetEmployed"});
                    }
                    
                    // Same refresh for IsNoLongerEmployed, limited to employees that have a leave
                    // date.
                    foreach (Employee employee in Local<Employee>().Where(e => e.LeaveDate.HasValue)) {
                        MethodInfo onPropertyChanged = typeof(Employee).GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                        onPropertyChanged?.Invoke(employee, new object[] {"IsNoLongerEmployed"});
                    }
                    
                    #pragma warning restore CA1822
                    
                }
                
            }
            
        }
        
        
        public DateTime GetVirtualCurrentDateTime ()
        {
            DateTime currentDateTime = DateTime.UtcNow;
            // Offsets within 0.001 days of zero are treated as none. With an offset of 7, the
            // result is seven days after the current UTC time.
            if (Math.Abs(_virtualCurrentTimeOffsetInDays) > 0.001) {
                currentDateTime = currentDateTime.AddDays(VirtualCurrentTimeOffsetInDays);
            }
            return currentDateTime;
        }



		public static bool IsPasswordProtected(string fileName)
		{

            // A missing file is reported as unprotected rather than causing an error.
            if (!FileUtilities.Exists(fileName))
            {
                return false;
            }

			// check for presence of a master password

            try
            {

                string masterPasswordFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "master.password");
                if (File.Exists(masterPasswordFilePath))
                {

                    // The master.password file holds base64 text that is decoded and XORed with
                    // the disk serial number. A result that verifies against the fixed hash makes
                    // every file report as unprotected. Any failure here is only logged, and the
                    // normal check follows.
                    string delicate = SecurityUtilities.Xor(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(masterPasswordFilePath))), SystemUtilities.GetHardDiskSerialNumber());
                    if (SecurityUtilities.Verify(delicate, "$MYHASH$V1$10000$PLACEHOLDER_MASTER_PASSWORD_HASH"))
                    {
                        return false;
                    }
                    
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ExceptionUtilities.Log(ex));
            }
            
            try
            {

                using (var cn = new System.Data.SQLite.SQLiteConnection(string.Format("Data Source={0}", FormatAsSQLiteDataSource(fileName))))
                {
                    
                    cn.Open();

                    var cmd = cn.CreateCommand();
                    // Only the first row of Employers is read; its Guid serves as the key that is
                    // combined with a password before hashing.
                    cmd.CommandText = "SELECT [Guid], [EncryptedPassword] FROM [Employers]";
                    
                    string key;
                    string passwordHash;
                    using (var r = cmd.ExecuteReader())
                    {
                        r.Read();
                        key = r[0] as string;
                        passwordHash = r[1] as string;
                    }
                    
                    if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(passwordHash))
                    {
                        return true;
                    }

                    // IsPasswordMatch hashes password + "$_$" + key, so this verifies an empty
                    // password: the file counts as protected unless the stored hash is for an
                    // empty password. Any exception, such as an unreadable file, also reports
                    // protected.
                    return !SecurityUtilities.Verify("$_$" + key, passwordHash);

                }

            }
            catch
            {
                return true;
            }

		}
        

		public static bool IsPasswordMatch(string filePath, string password)
		{
                        
            // An empty password matches exactly when the file is not protected, which defers to
            // the check above.
            if (string.IsNullOrEmpty(password))
            {
                return !IsPasswordProtected(filePath);
            }

			// Unlike IsPasswordProtected, errors opening or querying the file are not caught and
			// reach the caller.
			using (var cn = new System.Data.SQLite.SQLiteConnection(string.Format("Data Source={0};", FormatAsSQLiteDataSource(filePath))))
			{
					
				cn.Open();

				var cmd = cn.CreateCommand();
				cmd.CommandText = "SELECT [Guid], [EncryptedPassword] FROM [Employers]";
						
				string key;
				string passwordHash;
				using (var r = cmd.ExecuteReader())
				{
					r.Read();
					key = r[0] as string;
					passwordHash = r[1] as string;
				}
						
				if (key == null)
				{
					return false;
				}

				return SecurityUtilities.Verify(password + "$_$" + key, passwordHash);

			}

		}

		public static string GetEmployerName(string filePath)
		{


		    string companyName;
		    using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath) + ";"))
		    {
		        cn.Open();
		        using (var cmd = cn.CreateCommand())
		        {
		            cmd.CommandText = "SELECT [Name] FROM [Employers]";
		            // ExecuteScalar returns the first column of the first row. With no rows it
		            // returns null, and ToString then throws.
		            companyName = cmd.ExecuteScalar().ToString();
		        }
		    }

			return companyName;

		}


        public static string GetEmployerReference(string filePath)
        {

            string employerReference;
            using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath) + ";"))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "SELECT [EmployerRegistrationNumber] FROM [Employers]";
                    employerReference = cmd.ExecuteScalar().ToString();
                }
            }

            return employerReference;

        }


        public static bool IsEmployerReferenceMatch(string filePath, string reference)
        {
            string referenceOnDb = GetEmployerReference(filePath);
            // The comparison ignores case, so a reference differing only in letter case still
            // matches.
            return string.Equals(referenceOnDb, reference, StringComparison.OrdinalIgnoreCase);
        }

        public static long GetNumberOfActiveEmployees(string filePath)
        {

            var now = DateTimeUtilities.UtcToday;

            long count;
            using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath) + ";"))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    // A null start or leave date counts as unbounded, and both ends are inclusive:
                    // an employee whose leave date is today is still counted.
                    cmd.CommandText = "SELECT COUNT([Id]) FROM [Employees] WHERE ([StartDate] IS NULL OR [StartDate] <= @today) AND ([LeaveDate] IS NULL OR [LeaveDate] >= @today)";
                    // Today is passed as text in the form yyyy-MM-dd 00:00:00Z, in UTC.
                    cmd.Parameters.AddWithValue("@today", $"{now:yyyy-MM-dd} 00:00:00Z");
                    // SQLite returns COUNT as a 64-bit integer, hence the cast to long.
                    count = (long)cmd.ExecuteScalar();
                }

                cn.Close();
            }

            return count;

        }

        public static string FormatAsSQLiteDataSource(string dataSource, bool isUtcEnforced = true, int pageSize = 1024)
        {

            // A UNC path gets two extra leading backslashes, and a path that already has four is
            // left alone. CreateSnapshot strips them off again.
            if (dataSource.StartsWith(@"\\") && !dataSource.StartsWith(@"\\\\"))
            {
                dataSource = @"\\" + dataSource;
            }
            
            // Each option adds a semicolon only when one is missing. C:\a.db becomes C:\a.db;Page
            // Size=1024;FailIfMissing=True;DateTimeKind=Utc, and the last part is left out when
            // isUtcEnforced is false.
            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "Page Size=" + pageSize.ToString(CultureInfo.InvariantCulture);
            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "FailIfMissing=True";
            if (isUtcEnforced)
            {
                dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "DateTimeKind=Utc";
            }

            return dataSource;

        }

        /// <summary>
        /// Finds the owning context through the entity's first relationship end. It throws for a
        /// null entity, for an entity with no relationships, and for a detached entity. It returns
        /// null when the context is not an Entities.
        /// </summary>
        public static Entities GetContext(IEntityWithRelationships entity)
        {
            
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var manager = entity.RelationshipManager;
            var relatedEnd = manager.GetAllRelatedEnds().FirstOrDefault();

            if (relatedEnd == null)
            {
                throw new Exception("No relationships found");
            }
            
            var query = relatedEnd.CreateSourceQuery() as ObjectQuery;

            if (query == null)
            {
                throw new Exception("The entity is detached");
            }

            return query.Context as Entities;

        }

        private static void CleanupReferences(object entity)
        {

            if (entity == null)
            {
                return;
            }

            // Nulls every reference-typed instance field other than strings that is declared on
            // the entity's own runtime type. Auto-property backing fields, whose names start with
            // '<', are kept, and fields of base classes are not touched.
            foreach (FieldInfo fi in entity.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(e => !e.FieldType.IsValueType && e.FieldType != typeof (string) && e.Name[0] != '<').ToList())
            {
                fi.SetValue(entity, null);
            }

            if (entity is IEntityWithContext)
            {
                ((IEntityWithContext) entity).Context = null;
            }

            if (entity is IWithAttributes) {
                ((IWithAttributes)entity).AttributesDictionary = null;

            }

        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        internal static void CollectGarbage()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

  

    }

}
