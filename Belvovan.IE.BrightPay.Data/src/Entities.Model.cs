using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The object context of an IE data file: an SQLite file holding the BrightPayModel schema
    /// (BrightPay.sql), mapped by the BrightPay.csdl/.ssdl/.msl metadata embedded in this assembly.
    /// </summary>
    public partial class Entities
    {
        public const string DataFileExtension = "bpie26";

        private const string ProviderInvariantName = "System.Data.SQLite";

        private double _virtualCurrentTimeOffsetInDays;

        private Employer _employer;

        public Entities(string connectionString) : base(connectionString, "Entities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            ObjectMaterialized += Entities_ObjectMaterialized;
            ObjectStateManager.ObjectStateManagerChanged += ObjectStateManager_ObjectStateManagerChanged;
            SavingChanges += Entities_SavingChanges;
        }

        #region Object Sets

        public ObjectSet<Employer> Employers => _employers ?? (_employers = CreateObjectSet<Employer>("Employers"));
        private ObjectSet<Employer> _employers;

        public ObjectSet<Employee> Employees => _employees ?? (_employees = CreateObjectSet<Employee>("Employees"));
        private ObjectSet<Employee> _employees;

        public ObjectSet<Department> Departments => _departments ?? (_departments = CreateObjectSet<Department>("Departments"));
        private ObjectSet<Department> _departments;

        public ObjectSet<PeriodType> PeriodTypes => _periodTypes ?? (_periodTypes = CreateObjectSet<PeriodType>("PeriodTypes"));
        private ObjectSet<PeriodType> _periodTypes;

        public ObjectSet<Period> Periods => _periods ?? (_periods = CreateObjectSet<Period>("Periods"));
        private ObjectSet<Period> _periods;

        public ObjectSet<Payslip> Payslips => _payslips ?? (_payslips = CreateObjectSet<Payslip>("Payslips"));
        private ObjectSet<Payslip> _payslips;

        public ObjectSet<PayslipDepartmentAssociation> PayslipDepartmentAssociations => _payslipDepartmentAssociations ?? (_payslipDepartmentAssociations = CreateObjectSet<PayslipDepartmentAssociation>("PayslipDepartmentAssociations"));
        private ObjectSet<PayslipDepartmentAssociation> _payslipDepartmentAssociations;

        public ObjectSet<PeriodPayment> PeriodPayments => _periodPayments ?? (_periodPayments = CreateObjectSet<PeriodPayment>("PeriodPayments"));
        private ObjectSet<PeriodPayment> _periodPayments;

        public ObjectSet<DailyPayment> DailyPayments => _dailyPayments ?? (_dailyPayments = CreateObjectSet<DailyPayment>("DailyPayments"));
        private ObjectSet<DailyPayment> _dailyPayments;

        public ObjectSet<HourlyPayment> HourlyPayments => _hourlyPayments ?? (_hourlyPayments = CreateObjectSet<HourlyPayment>("HourlyPayments"));
        private ObjectSet<HourlyPayment> _hourlyPayments;

        public ObjectSet<PiecePayment> PiecePayments => _piecePayments ?? (_piecePayments = CreateObjectSet<PiecePayment>("PiecePayments"));
        private ObjectSet<PiecePayment> _piecePayments;

        public ObjectSet<DailyRate> DailyRates => _dailyRates ?? (_dailyRates = CreateObjectSet<DailyRate>("DailyRates"));
        private ObjectSet<DailyRate> _dailyRates;

        public ObjectSet<HourlyRate> HourlyRates => _hourlyRates ?? (_hourlyRates = CreateObjectSet<HourlyRate>("HourlyRates"));
        private ObjectSet<HourlyRate> _hourlyRates;

        public ObjectSet<PieceRate> PieceRates => _pieceRates ?? (_pieceRates = CreateObjectSet<PieceRate>("PieceRates"));
        private ObjectSet<PieceRate> _pieceRates;

        public ObjectSet<AdditionType> AdditionTypes => _additionTypes ?? (_additionTypes = CreateObjectSet<AdditionType>("AdditionTypes"));
        private ObjectSet<AdditionType> _additionTypes;

        public ObjectSet<Addition> Additions => _additions ?? (_additions = CreateObjectSet<Addition>("Additions"));
        private ObjectSet<Addition> _additions;

        public ObjectSet<DeductionType> DeductionTypes => _deductionTypes ?? (_deductionTypes = CreateObjectSet<DeductionType>("DeductionTypes"));
        private ObjectSet<DeductionType> _deductionTypes;

        public ObjectSet<Deduction> Deductions => _deductions ?? (_deductions = CreateObjectSet<Deduction>("Deductions"));
        private ObjectSet<Deduction> _deductions;

        public ObjectSet<PensionScheme> PensionSchemes => _pensionSchemes ?? (_pensionSchemes = CreateObjectSet<PensionScheme>("PensionSchemes"));
        private ObjectSet<PensionScheme> _pensionSchemes;

        public ObjectSet<SavingsScheme> SavingsSchemes => _savingsSchemes ?? (_savingsSchemes = CreateObjectSet<SavingsScheme>("SavingsSchemes"));
        private ObjectSet<SavingsScheme> _savingsSchemes;

        public ObjectSet<P30> P30s => _p30s ?? (_p30s = CreateObjectSet<P30>("P30s"));
        private ObjectSet<P30> _p30s;

        public ObjectSet<P30Week> P30Weeks => _p30Weeks ?? (_p30Weeks = CreateObjectSet<P30Week>("P30Weeks"));
        private ObjectSet<P30Week> _p30Weeks;

        public ObjectSet<P2cAction> P2cActions => _p2cActions ?? (_p2cActions = CreateObjectSet<P2cAction>("P2cActions"));
        private ObjectSet<P2cAction> _p2cActions;

        public ObjectSet<Rpn> Rpns => _rpns ?? (_rpns = CreateObjectSet<Rpn>("Rpns"));
        private ObjectSet<Rpn> _rpns;

        public ObjectSet<RpnAction> RpnActions => _rpnActions ?? (_rpnActions = CreateObjectSet<RpnAction>("RpnActions"));
        private ObjectSet<RpnAction> _rpnActions;

        public ObjectSet<Aepn> Aepns => _aepns ?? (_aepns = CreateObjectSet<Aepn>("Aepns"));
        private ObjectSet<Aepn> _aepns;

        public ObjectSet<AepnAction> AepnActions => _aepnActions ?? (_aepnActions = CreateObjectSet<AepnAction>("AepnActions"));
        private ObjectSet<AepnAction> _aepnActions;

        public ObjectSet<Psr> Psrs => _psrs ?? (_psrs = CreateObjectSet<Psr>("Psrs"));
        private ObjectSet<Psr> _psrs;

        public ObjectSet<PsrPayslipAssociation> PsrPayslipAssociations => _psrPayslipAssociations ?? (_psrPayslipAssociations = CreateObjectSet<PsrPayslipAssociation>("PsrPayslipAssociations"));
        private ObjectSet<PsrPayslipAssociation> _psrPayslipAssociations;

        public ObjectSet<PayslipReport> PayslipReports => _payslipReports ?? (_payslipReports = CreateObjectSet<PayslipReport>("PayslipReports"));
        private ObjectSet<PayslipReport> _payslipReports;

        public ObjectSet<PayslipReportColumn> PayslipReportColumns => _payslipReportColumns ?? (_payslipReportColumns = CreateObjectSet<PayslipReportColumn>("PayslipReportColumns"));
        private ObjectSet<PayslipReportColumn> _payslipReportColumns;

        public ObjectSet<Report> Reports => _reports ?? (_reports = CreateObjectSet<Report>("Reports"));
        private ObjectSet<Report> _reports;

        public ObjectSet<ReportColumnAssociation> ReportColumnAssociations => _reportColumnAssociations ?? (_reportColumnAssociations = CreateObjectSet<ReportColumnAssociation>("ReportColumnAssociations"));
        private ObjectSet<ReportColumnAssociation> _reportColumnAssociations;

        public ObjectSet<NominalLedgerMapping> NominalLedgerMappings => _nominalLedgerMappings ?? (_nominalLedgerMappings = CreateObjectSet<NominalLedgerMapping>("NominalLedgerMappings"));
        private ObjectSet<NominalLedgerMapping> _nominalLedgerMappings;

        public ObjectSet<SavedString> SavedStrings => _savedStrings ?? (_savedStrings = CreateObjectSet<SavedString>("SavedStrings"));
        private ObjectSet<SavedString> _savedStrings;

        #endregion

        #region Revenue periods

        /// <summary>
        /// The tax weeks of the payroll year: seven-day weeks from the start of the calendar, the
        /// 53rd holding the last day or two of the year.
        /// </summary>
        public List<RevenueWeek> RevenueWeeks => _revenueWeeks ?? (_revenueWeeks = Enumerable.Range(1, 53).Select(e => new RevenueWeek(e, Constants.StartOfPayrollCalendar.AddDays(7 * (e - 1)))).ToList());
        private List<RevenueWeek> _revenueWeeks;

        public List<RevenueMonth> RevenueMonths => _revenueMonths ?? (_revenueMonths = Enumerable.Range(1, 12).Select(e => new RevenueMonth(e, Constants.StartOfPayrollCalendar.AddMonths(e - 1))).ToList());
        private List<RevenueMonth> _revenueMonths;

        public List<RevenueYear> RevenueYears => _revenueYears ?? (_revenueYears = new List<RevenueYear> { new RevenueYear(Constants.StartOfPayrollCalendar) });
        private List<RevenueYear> _revenueYears;

        /// <summary>
        /// The tax week, month or year of the given number in the payroll year.
        /// </summary>
        public static RevenuePeriod GetTaxPeriod(TaxPeriodTypeId taxPeriodTypeId, int number)
        {
            switch (taxPeriodTypeId)
            {
                case TaxPeriodTypeId.Week:
                    return new RevenueWeek(number, Constants.StartOfPayrollCalendar.AddDays(7 * (number - 1)));
                case TaxPeriodTypeId.Month:
                    return new RevenueMonth(number, Constants.StartOfPayrollCalendar.AddMonths(number - 1));
                default:
                    return new RevenueYear(Constants.StartOfPayrollCalendar);
            }
        }

        #endregion

        /// <summary>
        /// The one employer of the file, read once and kept.
        /// </summary>
        public Employer Employer => _employer ?? (_employer = Employers.FirstOrDefault());

        /// <summary>
        /// True when two employments share a PPS number and employment id (ignoring case), which
        /// Revenue cannot tell apart.
        /// </summary>
        public bool HasDuplicateEmployments()
        {
            return Employees.ToList()
                .Where(e => !string.IsNullOrEmpty(e.PpsNumber))
                .GroupBy(e => (e.PpsNumber.ToUpperInvariant(), (e.EmploymentId ?? string.Empty).ToUpperInvariant()))
                .Any(e => e.Count() > 1);
        }

        /// <summary>
        /// Set while an import writes into the context, so change handlers that recalculate skip
        /// their work.
        /// </summary>
        public bool IsImporting { get; set; }

        /// <summary>
        /// The path of the data file, taken from the data source of the connection string.
        /// </summary>
        public string FilePath
        {
            get
            {
                Match match = Regex.Match(Connection.ConnectionString, "data source=(?<path>[^;\"]+)", RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    return null;
                }

                string path = match.Groups["path"].Value;
                while (path.StartsWith("\\\\\\\\"))
                {
                    path = path.Substring(2);
                }

                return path;
            }
        }

        public int YearEnding => Constants.StartOfPayrollCalendar.Year;

        /// <summary>
        /// The SQLite connection under the entity connection, for the few queries run in SQL.
        /// </summary>
        public DbConnection GetStoreConnection()
        {
            return ((EntityConnection)Connection).StoreConnection;
        }

        /// <summary>
        /// The entities of type T held in memory by this context, whether saved or not (deleted ones
        /// excluded).
        /// </summary>
        public IEnumerable<T> Local<T>() where T : class
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Unchanged).Where(e => !e.IsRelationship).Select(e => e.Entity).OfType<T>();
        }

        #region Change tracking

        private void Entities_ObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            if (e.Entity is IEntityWithContext entityWithContext)
            {
                entityWithContext.Context = this;
            }

            if (e.Entity is IOnMaterialised onMaterialised)
            {
                onMaterialised.OnMaterialised(this);
            }
        }

        private void ObjectStateManager_ObjectStateManagerChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (e.Action == System.ComponentModel.CollectionChangeAction.Add && e.Element is IEntityWithContext entityWithContext)
            {
                entityWithContext.Context = this;
            }
        }

        /// <summary>
        /// Gives added entities their OnAdding hook and every added or modified entity its
        /// OnSaving hook before the changes are written.
        /// </summary>
        private void Entities_SavingChanges(object sender, EventArgs e)
        {
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(f => !f.IsRelationship && f.Entity is IOnAdding).ToList())
            {
                ((IOnAdding)entry.Entity).OnAdding(this, entry);
            }

            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified).Where(f => !f.IsRelationship && f.Entity is IOnSaving).ToList())
            {
                ((IOnSaving)entry.Entity).OnSaving(this, entry);
            }
        }

        /// <summary>
        /// True while any tracked entity is added, modified or deleted.
        /// </summary>
        public bool HasChanges()
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted).Any();
        }

        /// <summary>
        /// Drops every unsaved change: added entities are detached, deleted and modified ones are
        /// read back from the file. Entities with an OnReverting hook hear of it before and after.
        /// </summary>
        public void RevertAllChanges()
        {
            List<IOnReverting> reverting = Local<IOnReverting>().ToList();
            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverting(this);
            }

            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(e => !e.IsRelationship && e.Entity != null).ToList())
            {
                Detach(entry.Entity);
            }

            List<object> changed = ObjectStateManager.GetObjectStateEntries(EntityState.Modified | EntityState.Deleted).Where(e => !e.IsRelationship && e.Entity != null).Select(e => e.Entity).ToList();
            foreach (object entity in changed)
            {
                ObjectStateManager.ChangeObjectState(entity, EntityState.Unchanged);
            }

            if (changed.Count > 0)
            {
                Refresh(RefreshMode.StoreWins, changed);
            }

            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted).Where(e => e.IsRelationship).ToList())
            {
                entry.AcceptChanges();
            }

            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverted(this);
            }
        }

        #endregion

        #region IContext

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

        IEmployer IContext.Employer => Employer;

        IEnumerable<IEmployee> IContext.Employees => Employees;

        string IContext.CreateSnapshot(string path)
        {
            return CreateSnapshot(path, GetVirtualCurrentDateTime());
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

        // Auto-enrolment letters are a UK document: an IE file has none to make available.

        public Dictionary<DateTime, List<string>> GetAeEnrolledLetterAvailability(DateTime availabilityThreshold) => new Dictionary<DateTime, List<string>>();

        public Dictionary<DateTime, List<string>> GetAePostPonedLetterAvailability(DateTime availabilityThreshold) => new Dictionary<DateTime, List<string>>();

        public Dictionary<DateTime, List<string>> GetAeAlreadyEnrolledLetterAvailability(DateTime availabilityThreshold) => new Dictionary<DateTime, List<string>>();

        public Dictionary<DateTime, List<string>> GetAeOptInJoinLetterAvailability(DateTime availabilityThreshold) => new Dictionary<DateTime, List<string>>();

        #endregion

        #region Data files

        /// <summary>
        /// The connection string of a data file: the metadata embedded in this assembly, the SQLite
        /// provider and the file as data source.
        /// </summary>
        public static string GetConnectionString(string filePath)
        {
            return string.Format("metadata=res://{0}/BrightPay.csdl|res://{0}/BrightPay.ssdl|res://{0}/BrightPay.msl;provider={1};provider connection string=\"data source={2}\"", typeof(Entities).Assembly.GetName().Name, ProviderInvariantName, FormatAsSQLiteDataSource(filePath));
        }

        public static Entities FromFile(string filePath)
        {
            return new Entities(GetConnectionString(filePath));
        }

        /// <summary>
        /// Creates a new data file holding the schema, then the employer and every item of the
        /// given collections (items of types the model does not hold are skipped).
        /// </summary>
        public static void CreateDataFile(string filePath, Employer employer, params IEnumerable[] collections)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            SQLiteConnection.CreateFile(filePath);

            // The schema, then the rows the code reads by name or fixed id (BrightPay.Data.sql).
            string schema = string.Empty;
            foreach (string name in new[] { "BrightPay.sql", "BrightPay.Data.sql" })
            {
                using (Stream stream = typeof(Entities).Assembly.GetManifestResourceStream(name))
                using (StreamReader reader = new StreamReader(stream))
                {
                    schema += reader.ReadToEnd();
                }
            }

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath)))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }

            using (Entities entities = FromFile(filePath))
            {
                // The employer is not in the file until the save below: the employees added with
                // it read it from here.
                entities._employer = employer;
                entities.Employers.AddObject(employer);

                // The seeded period types that have a schedule get the periods of the year, so the
                // employees added below get their first payslips.
                foreach (PeriodType periodType in entities.PeriodTypes.ToList().Where(e => e.FirstWeeklyPeriodEndDate != null || e.FirstMonthlyPeriodEndDateRule != null))
                {
                    periodType.CreatePeriods(entities);
                }

                foreach (IEnumerable collection in (collections ?? new IEnumerable[0]).Where(e => e != null))
                {
                    foreach (object item in collection.Cast<object>().ToList())
                    {
                        string entitySetName = item == null || employer.Equals(item) ? null : GetEntitySetName(entities, item.GetType());
                        if (entitySetName == null)
                        {
                            continue;
                        }

                        if (item is IEntityWithChangeTracker && ((EntityObject)item).EntityState == EntityState.Detached)
                        {
                            entities.AddObject(entitySetName, item);
                        }
                    }
                }

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Creates the data file with the given items, then runs the callback against a context of the
        /// new file (the callback saves what it changes); isImporting marks that context as importing.
        /// </summary>
        public static void CreateDataFile(string filePath, Employer employer, IEnumerable items, Action<Entities> onCreated, bool isImporting)
        {
            CreateDataFile(filePath, employer, items);

            using (Entities entities = FromFile(filePath))
            {
                entities.IsImporting = isImporting;
                onCreated?.Invoke(entities);
                entities.IsImporting = false;
            }
        }

        private static string GetEntitySetName(Entities entities, Type type)
        {
            return entities.MetadataWorkspace.GetEntityContainer(entities.DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace).BaseEntitySets.FirstOrDefault(e => e.ElementType.Name == type.Name)?.Name;
        }

        #endregion
    }
}
