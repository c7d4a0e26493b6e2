using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The object context of a UK data file: an SQLite file holding the BrightPayModel schema
    /// (BrightPay.sql), mapped by the BrightPay.csdl/.ssdl/.msl metadata embedded in this assembly.
    /// </summary>
    public partial class Entities : ObjectContext
    {
        public const string DataFileExtension = "bpuk14";

        private const string ProviderInvariantName = "System.Data.SQLite";

        private Employer _employer;

        public Entities(string connectionString) : base(connectionString, "Entities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            ObjectStateManager.ObjectStateManagerChanged += ObjectStateManager_ObjectStateManagerChanged;
            ObjectMaterialized += Entities_ObjectMaterialized;
            SavingChanges += Entities_SavingChanges;
        }

        #region Object Sets

        public ObjectSet<Employer> Employers => _employers ?? (_employers = CreateObjectSet<Employer>("Employers"));
        private ObjectSet<Employer> _employers;

        public ObjectSet<Employee> Employees => _employees ?? (_employees = CreateObjectSet<Employee>("Employees"));
        private ObjectSet<Employee> _employees;

        public ObjectSet<Department> Departments => _departments ?? (_departments = CreateObjectSet<Department>("Departments"));
        private ObjectSet<Department> _departments;

        public ObjectSet<GatewaySubmission> GatewaySubmissions => _gatewaySubmissions ?? (_gatewaySubmissions = CreateObjectSet<GatewaySubmission>("GatewaySubmissions"));
        private ObjectSet<GatewaySubmission> _gatewaySubmissions;

        #endregion

        /// <summary>
        /// The one employer of the file, read once and kept.
        /// </summary>
        public Employer Employer => _employer ?? (_employer = Employers.FirstOrDefault());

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

        #region Events

        public event EventHandler<ItemEventArgs<GatewaySubmission>> AddedGatewaySubmission;
        public event EventHandler<ItemEventArgs<GatewaySubmission>> DeletedGatewaySubmission;
        public event EventHandler<ItemEventArgs<GatewaySubmission>> SendingGatewaySubmission;
        public event EventHandler<FinishedSendingGatewaySubmissionEventArgs> FinishedSendingGatewaySubmission;

        internal void OnSendingGatewaySubmission(GatewaySubmission submission)
        {
            SendingGatewaySubmission?.Invoke(this, new ItemEventArgs<GatewaySubmission>(submission));
        }

        internal void OnFinishedSendingGatewaySubmission(GatewaySubmission submission)
        {
            FinishedSendingGatewaySubmission?.Invoke(this, new FinishedSendingGatewaySubmissionEventArgs(submission));
        }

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

        /// <summary>
        /// Gives added entities their OnAdding hook and every added or modified entity its OnSaving
        /// hook before the changes are written.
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

        private void ObjectStateManager_ObjectStateManagerChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (e.Element is IEntityWithContext entityWithContext && e.Action == System.ComponentModel.CollectionChangeAction.Add)
            {
                entityWithContext.Context = this;
            }

            if (e.Element is GatewaySubmission submission)
            {
                if (e.Action == System.ComponentModel.CollectionChangeAction.Add)
                {
                    AddedGatewaySubmission?.Invoke(this, new ItemEventArgs<GatewaySubmission>(submission));
                }
                else if (e.Action == System.ComponentModel.CollectionChangeAction.Remove)
                {
                    DeletedGatewaySubmission?.Invoke(this, new ItemEventArgs<GatewaySubmission>(submission));
                }
            }
        }

        #endregion

        /// <summary>
        /// True while any tracked entity is added, modified or deleted.
        /// </summary>
        public bool HasChanges()
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted).Any();
        }

        /// <summary>
        /// Drops every unsaved change: added entities are detached, deleted and modified ones are
        /// read back from the file. Changes to IIrrevertable entities stand. Entities with an
        /// OnReverting hook hear of it before and after.
        /// </summary>
        public void RevertAllChanges()
        {
            List<IOnReverting> reverting = Local<IOnReverting>().ToList();
            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverting(this);
            }

            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(e => !e.IsRelationship && e.Entity != null && !(e.Entity is IIrrevertable)).ToList())
            {
                Detach(entry.Entity);
            }

            List<object> changed = ObjectStateManager.GetObjectStateEntries(EntityState.Modified | EntityState.Deleted).Where(e => !e.IsRelationship && e.Entity != null && !(e.Entity is IIrrevertable)).Select(e => e.Entity).ToList();
            foreach (object entity in changed)
            {
                ObjectStateManager.ChangeObjectState(entity, EntityState.Unchanged);
            }

            if (changed.Count > 0)
            {
                Refresh(RefreshMode.StoreWins, changed);
            }

            // Relationship changes that are still pending go with the entities they joined.
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted).Where(e => e.IsRelationship).ToList())
            {
                entry.AcceptChanges();
            }

            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverted(this);
            }
        }

        /// <summary>
        /// The entities of type T held in memory by this context, whether saved or not (deleted ones
        /// excluded).
        /// </summary>
        public IEnumerable<T> Local<T>() where T : class
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Unchanged).Where(e => !e.IsRelationship).Select(e => e.Entity).OfType<T>();
        }

        public void Initialise(bool isReadOnly)
        {
            if (Connection.State != System.Data.ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        public void Shutdown()
        {
            Dispose();
        }

        #region Options

        // The members of each choice with the description shown for it, in declaration order.

        public static List<KeyValuePair<NominalLedgerMappingTarget, string>> NominalLedgerMappingTargetOptions => EnumUtilities.GetValuesAndDescriptions<NominalLedgerMappingTarget>();

        public static List<KeyValuePair<PaymentMethod, string>> PaymentMethodOptions => EnumUtilities.GetValuesAndDescriptions<PaymentMethod>();

        public static List<KeyValuePair<Belvovan.UK.Workings.NationalInsuranceTable, string>> NationalInsuranceTableOptions => EnumUtilities.GetValuesAndDescriptions<Belvovan.UK.Workings.NationalInsuranceTable>();

        public static List<KeyValuePair<SubcontractorTaxPaymentStatus, string>> SubcontractorTaxPaymentStatusOptions => EnumUtilities.GetValuesAndDescriptions<SubcontractorTaxPaymentStatus>();

        public static List<KeyValuePair<FpsPayrollIdChange, string>> FpsPayrollIdChangeOptions => EnumUtilities.GetValuesAndDescriptions<FpsPayrollIdChange>();

        public static List<KeyValuePair<BenefitTaxAccountingMethod, string>> BenefitTaxAccountingMethodOptions => EnumUtilities.GetValuesAndDescriptions<BenefitTaxAccountingMethod>();

        public static List<KeyValuePair<MinimumWageProfile, string>> MinimumWageProfileOptions => EnumUtilities.GetValuesAndDescriptions<MinimumWageProfile>();

        public static List<KeyValuePair<PayDateOffsetRule, string>> PayDateOffsetRuleOptions => EnumUtilities.GetValuesAndDescriptions<PayDateOffsetRule>();

        public static List<KeyValuePair<TaxReliefMethod, string>> TaxReliefMethodOptions => EnumUtilities.GetValuesAndDescriptions<TaxReliefMethod>();

        #endregion

        #region Statics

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

            string schema;
            using (Stream stream = typeof(Entities).Assembly.GetManifestResourceStream("BrightPay.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                schema = reader.ReadToEnd();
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
                entities.Employers.AddObject(employer);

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

        private static string GetEntitySetName(Entities entities, Type type)
        {
            return entities.MetadataWorkspace.GetEntityContainer(entities.DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace).BaseEntitySets.FirstOrDefault(e => e.ElementType.Name == type.Name)?.Name;
        }

        /// <summary>
        /// The doubled UNC prefix is undone again in FilePath. Each option is joined with exactly one
        /// ";" whether or not the input already ends in one.
        /// </summary>
        public static string FormatAsSQLiteDataSource(string dataSource, bool isUtcEnforced = true, int pageSize = 1024)
        {
            if (dataSource.StartsWith(@"\\") && !dataSource.StartsWith(@"\\\\"))
            {
                dataSource = @"\\" + dataSource;
            }

            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "Page Size=" + pageSize.ToString(CultureInfo.InvariantCulture);
            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "FailIfMissing=True";
            if (isUtcEnforced)
            {
                dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "DateTimeKind=Utc";
            }

            return dataSource;
        }

        /// <summary>
        /// The context an attached entity belongs to, found through its first relationship end; for
        /// an entity without relationships, through the entities that carry their context.
        /// </summary>
        public static Entities GetContext(IEntityWithRelationships entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (entity is IEntityWithContext withContext && withContext.Context != null)
            {
                return withContext.Context;
            }

            var relatedEnd = entity.RelationshipManager.GetAllRelatedEnds().FirstOrDefault();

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

        #endregion
    }
}
