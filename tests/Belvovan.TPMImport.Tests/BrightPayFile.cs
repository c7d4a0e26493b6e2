using System;
using System.Data.SQLite;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.TPMImport.Tests
{
    /// <summary>
    /// Writes an IE payroll data file (SQLite) with the tables and columns 014 reads; the 2016 files
    /// name the coded columns with an Id suffix.
    /// </summary>
    internal sealed class BrightPayFile : IDisposable
    {
        private readonly SQLiteConnection _connection;
        private readonly string _idSuffix;

        public BrightPayFile(string path, bool is2016)
        {
            _idSuffix = is2016 ? "Id" : "";
            _connection = new SQLiteConnection("Data Source=" + path);
            _connection.Open();
            var periods = is2016 ? "RevenueMonthNumber INTEGER, RevenueWeekNumber INTEGER" : "TaxMonthNumber INTEGER, TaxWeekNumber INTEGER";
            Exec("CREATE TABLE Employers (Id INTEGER PRIMARY KEY, Name TEXT, Guid TEXT, EmployerRegistrationNumber TEXT, AddressLine1 TEXT, AddressLine2 TEXT, AddressLine3 TEXT, AddressLine4 TEXT, Eircode TEXT)");
            Exec($@"CREATE TABLE Employees (Id INTEGER PRIMARY KEY, EncryptedName TEXT, EncryptedSurname TEXT, AddressLine1 TEXT, AddressLine2 TEXT, AddressLine3 TEXT,
                AddressLine4 TEXT, Eircode TEXT, DateOfBirth DATETIME, EncryptedPpsNumber TEXT, DocumentPassword TEXT, LeaveDate DATETIME, StartDate DATETIME,
                IsDirectorDuringYear INTEGER, PeriodTypeId INTEGER, PrsiType{_idSuffix} INTEGER, PreviousEmploymentPayeablePay NUMERIC, PreviousEmploymentPaye NUMERIC,
                PreviousEmploymentUscablePay NUMERIC, PreviousEmploymentUsc NUMERIC, EncryptedWorksNumber TEXT, PrdCalculationMethod{_idSuffix} INTEGER)");
            Exec($@"CREATE TABLE Payslips (Id INTEGER PRIMARY KEY, EmployeeId INTEGER, IsOpen INTEGER, PeriodId INTEGER, PayDate DATETIME, {periods},
                CalculationBasis{_idSuffix} INTEGER, ExemptionState{_idSuffix} INTEGER, CSOJobType{_idSuffix} INTEGER, CSORole{_idSuffix} INTEGER, PaymentMethod{_idSuffix} INTEGER,
                AnnualPayeCredit NUMERIC, AnnualPayeCutOffPoint NUMERIC, AnnualUscCutOffPoint1 NUMERIC, AnnualUscCutOffPoint2 NUMERIC, AnnualUscCutOffPoint3 NUMERIC,
                CSOIsMinimumWage INTEGER, CSOIsExcluded INTEGER, CsoHoursPerWeek NUMERIC, PaymentBankAccountNumber TEXT, PaymentBankAccountName TEXT,
                PaymentBankSortCode TEXT, PaymentBankBranch TEXT, AnnualLpt NUMERIC, PreviousEmploymentLpt NUMERIC, GrossPay NUMERIC, Paye NUMERIC,
                EmployeePrsi NUMERIC, EmployerPrsi NUMERIC, Usc NUMERIC, NetPay NUMERIC, EmployeePension NUMERIC, EmployeeAdditionalVoluntaryPension NUMERIC,
                EmployerPension NUMERIC, PensionablePay NUMERIC, PayeablePay NUMERIC, EmployeePrsiablePay NUMERIC, EmployerPrsiablePay NUMERIC, UscablePay NUMERIC,
                Prd NUMERIC, Lpt NUMERIC, IllnessBenefit NUMERIC, NotionalPay NUMERIC, InsurableWeeks INTEGER, EmployeePrsiSubclassName TEXT)");
            Exec($"CREATE TABLE PhoneNumbers (Id INTEGER PRIMARY KEY, EmployeeId INTEGER, Value TEXT, {(is2016 ? "PhoneNumberTypeId" : "Type")} INTEGER, IsPrimary INTEGER)");
            Exec($"CREATE TABLE EmailAddresses (Id INTEGER PRIMARY KEY, EmployeeId INTEGER, Value TEXT, {(is2016 ? "EmailAddressTypeId" : "Type")} INTEGER, IsPrimary INTEGER)");
            Exec($"CREATE TABLE PensionSchemes (Id INTEGER PRIMARY KEY, PensionSchemeType{_idSuffix} INTEGER)");
            Exec("CREATE TABLE PensionSchemeDeductions (Id INTEGER PRIMARY KEY, PensionSchemeId INTEGER, PayslipId INTEGER)");
        }

        private static string Encrypt(string value, string key, int seed) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, key, seed)));

        public void Exec(string sql, params object[] values)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        public void Employer(string name, string regNo)
        {
            Exec("INSERT INTO Employers (Name, Guid, EmployerRegistrationNumber, AddressLine1, AddressLine2, Eircode) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                name, Guid.NewGuid().ToString(), regNo, "1 Quay", "Dublin", "D01AB12");
        }

        /// <summary>Period type 5 is monthly.</summary>
        public void Employee(int id, string first, string last, string ppsn, DateTime born, DateTime? left)
        {
            Exec($@"INSERT INTO Employees (Id, EncryptedName, EncryptedSurname, AddressLine1, DateOfBirth, EncryptedPpsNumber, LeaveDate, StartDate,
                IsDirectorDuringYear, PeriodTypeId, PrsiType{_idSuffix}, EncryptedWorksNumber, PrdCalculationMethod{_idSuffix})
                VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 0, 5, 1, @p8, 2)",
                id, Encrypt(first, "NAME_KEY_PLACEHOLDER", 252), Encrypt(last, "SURNAME_KEY_PLACEHOLDER", 34), "2 High St", born,
                Encrypt(ppsn, "PPSN_KEY_PLACEHOLDER", 991), left, new DateTime(2015, 1, 5), Encrypt(id.ToString(), "WORKS_NUMBER_KEY_PLACEHOLDER", 19));
            Exec("INSERT INTO PhoneNumbers (EmployeeId, Value, " + (_idSuffix == "" ? "Type" : "PhoneNumberTypeId") + ", IsPrimary) VALUES (@p0, @p1, 4, 1)", id, "0871234567");
        }

        /// <summary>A month's payslip: gross, PAYE, employee PRSI, USC, net and the PRSI subclass.</summary>
        public void Payslip(int employeeId, int month, bool open, decimal gross, decimal paye, decimal prsi, decimal usc, decimal net, string subclass)
        {
            var months = _idSuffix == "" ? "TaxMonthNumber" : "RevenueMonthNumber";
            Exec($@"INSERT INTO Payslips (EmployeeId, IsOpen, PeriodId, PayDate, {months}, CalculationBasis{_idSuffix}, ExemptionState{_idSuffix}, CSOJobType{_idSuffix}, CSORole{_idSuffix},
                PaymentMethod{_idSuffix}, AnnualPayeCredit, AnnualPayeCutOffPoint, AnnualUscCutOffPoint1, AnnualUscCutOffPoint2, AnnualUscCutOffPoint3,
                PaymentBankAccountNumber, PaymentBankSortCode, GrossPay, Paye, EmployeePrsi, EmployerPrsi, Usc, NetPay, InsurableWeeks, EmployeePrsiSubclassName)
                VALUES (@p0, @p1, @p2, @p3, @p2, 1, 3, 1, 2, 3, 3300, 33800, 12012, 18772, 70044, '12345678', '931234', @p4, @p5, @p6, @p6, @p7, @p8, 4, @p9)",
                employeeId, open ? 1 : 0, month, new DateTime(2017, month, 25), gross, paye, prsi, usc, net, subclass);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
