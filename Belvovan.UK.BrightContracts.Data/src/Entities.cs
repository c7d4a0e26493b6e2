using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightContracts.Data
{
    /// <summary>
    /// The object context of a contracts data file: an SQLite file holding the tables of
    /// Model/BrightContractsModel.sql, mapped by the BrightContractsModel.csdl/.ssdl/.msl metadata
    /// embedded in this assembly.
    /// </summary>
    public partial class Entities : ObjectContext
    {
        private const string ProviderInvariantName = "System.Data.SQLite";
        private const string ResourcesPrefix = "Belvovan.UK.BrightContracts.Data.Resources.";

        private readonly SynchronizationContext _synchronizationContext;
        private bool _isShutdown;

        public Entities(string connectionString) : base(connectionString, "Entities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            _synchronizationContext = SynchronizationContext.Current;
            ObjectStateManager.ObjectStateManagerChanged += ObjectStateManager_ObjectStateManagerChanged;
            ObjectMaterialized += Entities_ObjectMaterialized;
        }

        #region Object Sets

        public ObjectSet<Employer> Employers => _employers ?? (_employers = CreateObjectSet<Employer>("Employers"));
        private ObjectSet<Employer> _employers;

        public ObjectSet<Employee> Employees => _employees ?? (_employees = CreateObjectSet<Employee>("Employees"));
        private ObjectSet<Employee> _employees;

        public ObjectSet<Contract> Contracts => _contracts ?? (_contracts = CreateObjectSet<Contract>("Contracts"));
        private ObjectSet<Contract> _contracts;

        public ObjectSet<ContractSectionsDefinition> ContractSectionsDefinitions => _contractSectionsDefinitions ?? (_contractSectionsDefinitions = CreateObjectSet<ContractSectionsDefinition>("ContractSectionsDefinitions"));
        private ObjectSet<ContractSectionsDefinition> _contractSectionsDefinitions;

        public ObjectSet<ContractsSettings> ContractsSettingsSet => _contractsSettingsSet ?? (_contractsSettingsSet = CreateObjectSet<ContractsSettings>("ContractsSettings"));
        private ObjectSet<ContractsSettings> _contractsSettingsSet;

        public ObjectSet<Handbook> Handbooks => _handbooks ?? (_handbooks = CreateObjectSet<Handbook>("Handbooks"));
        private ObjectSet<Handbook> _handbooks;

        public ObjectSet<HandbookSection> HandbookSections => _handbookSections ?? (_handbookSections = CreateObjectSet<HandbookSection>("HandbookSections"));
        private ObjectSet<HandbookSection> _handbookSections;

        public ObjectSet<ArchivedHandbook> ArchivedHandbooks => _archivedHandbooks ?? (_archivedHandbooks = CreateObjectSet<ArchivedHandbook>("ArchivedHandbooks"));
        private ObjectSet<ArchivedHandbook> _archivedHandbooks;

        public ObjectSet<PrivacyPolicy> PrivacyPolicies => _privacyPolicies ?? (_privacyPolicies = CreateObjectSet<PrivacyPolicy>("PrivacyPolicies"));
        private ObjectSet<PrivacyPolicy> _privacyPolicies;

        public ObjectSet<PrivacyPolicySection> PrivacyPolicySections => _privacyPolicySections ?? (_privacyPolicySections = CreateObjectSet<PrivacyPolicySection>("PrivacyPolicySections"));
        private ObjectSet<PrivacyPolicySection> _privacyPolicySections;

        #endregion

        #region The single rows of a file

        /// <summary>
        /// The one employer of the file.
        /// </summary>
        public Employer Employer => Employers.FirstOrDefault();

        /// <summary>
        /// The one set of document settings of the file.
        /// </summary>
        public ContractsSettings ContractsSettings => ContractsSettingsSet.FirstOrDefault();

        /// <summary>
        /// The employer's handbook.
        /// </summary>
        public Handbook Handbook => Handbooks.FirstOrDefault();

        /// <summary>
        /// The employer's privacy policy.
        /// </summary>
        public PrivacyPolicy PrivacyPolicy => PrivacyPolicies.FirstOrDefault();

        #endregion

        #region Events

        public event EventHandler<ItemEventArgs<Employee>> AddedEmployee;

        /// <summary>
        /// Raised for each temporary file the entities write (images, documents), so the
        /// application can delete them when it closes.
        /// </summary>
        public event EventHandler<ItemEventArgs<string>> CreatedTemporaryFile;

        internal void OnCreatedTemporaryFile(string filePath)
        {
            CreatedTemporaryFile?.Invoke(this, new ItemEventArgs<string>(filePath));
        }

        private void ObjectStateManager_ObjectStateManagerChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action != CollectionChangeAction.Add)
            {
                return;
            }

            if (e.Element is IEntityWithContext entityWithContext && entityWithContext.Context == null)
            {
                entityWithContext.Context = this;
            }

            if (e.Element is Employee employee && employee.EntityState == EntityState.Added)
            {
                AddedEmployee?.Invoke(this, new ItemEventArgs<Employee>(employee));
            }
        }

        /// <summary>
        /// Entities read from the file get their context and their collection tracking, as the
        /// constructors taking a context give new ones.
        /// </summary>
        private void Entities_ObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            if (e.Entity is IEntityWithContext entityWithContext)
            {
                entityWithContext.Context = this;
            }

            if (e.Entity is IHasCollectionTracking hasCollectionTracking)
            {
                hasCollectionTracking.InitializeCollectionTracking();
            }
        }

        #endregion

        #region Changes

        public bool IsDisposed { get; private set; }

        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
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
        /// read back from the file.
        /// </summary>
        public void RevertAllChanges()
        {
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
        }

        /// <summary>
        /// Lists the pending changes on the console (a debugging command).
        /// </summary>
        public void WriteChangesToConsole()
        {
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted))
            {
                if (entry.IsRelationship)
                {
                    Console.WriteLine("{0} relationship {1}", entry.State, entry.EntitySet.Name);
                    continue;
                }

                Console.WriteLine("{0} {1}", entry.State, entry.Entity.GetType().Name);
                if (entry.State == EntityState.Modified)
                {
                    foreach (string propertyName in entry.GetModifiedProperties())
                    {
                        Console.WriteLine("    {0}: {1} -> {2}", propertyName, entry.OriginalValues[propertyName], entry.CurrentValues[propertyName]);
                    }
                }
            }
        }

        #endregion

        #region Contract status

        /// <summary>
        /// Called from a timer: brings every contract's status up to date on the thread the
        /// context was made on.
        /// </summary>
        public void ScheduleUpdateStatusOfAllContracts()
        {
            if (_synchronizationContext != null)
            {
                _synchronizationContext.Post(e => UpdateStatusOfAllContracts(), null);
            }
            else
            {
                UpdateStatusOfAllContracts();
            }
        }

        public void UpdateStatusOfAllContracts()
        {
            if (_isShutdown || IsDisposed)
            {
                return;
            }

            foreach (Contract contract in Contracts.ToList())
            {
                contract.UpdateStatus();
            }
        }

        /// <summary>
        /// Stops the scheduled work before the context is closed.
        /// </summary>
        public void Shutdown()
        {
            _isShutdown = true;
        }

        #endregion

        #region Statics

        /// <summary>
        /// The connection string of a data file: the metadata embedded in this assembly, the SQLite
        /// provider and the file as data source.
        /// </summary>
        public static string GetConnectionString(string filePath)
        {
            return string.Format("metadata=res://{0}/BrightContractsModel.csdl|res://{0}/BrightContractsModel.ssdl|res://{0}/BrightContractsModel.msl;provider={1};provider connection string=\"data source={2}\"", typeof(Entities).Assembly.GetName().Name, ProviderInvariantName, FormatAsSQLiteDataSource(filePath));
        }

        public static Entities FromFile(string filePath)
        {
            return new Entities(GetConnectionString(filePath));
        }

        /// <summary>
        /// Creates a new data file: the tables with their first rows (lookups, settings, handbook and
        /// privacy policy), the section definitions, then the employer and every item of the given
        /// collections.
        /// </summary>
        public static void CreateDataFile(string filePath, Employer employer, params IEnumerable[] collections)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            SQLiteConnection.CreateFile(filePath);

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath)))
            {
                connection.Open();
                foreach (string script in new[] { "BrightContractsModel.sql", "BrightContractsModel.Data.sql" })
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = ReadResource(script);
                        command.ExecuteNonQuery();
                    }
                }
            }

            // A new file starts with the section definitions shipped in this assembly: the employer
            // holds the handbook's and the privacy policy's, and the contracts' is the first
            // definition row, dated as a downloaded one is, by the first timestamp in its text.
            if (employer.HandbookSectionsDefinition == null)
            {
                employer.HandbookSectionsDefinition = ReadResource(ResourcesPrefix + "HandbookSectionsDefinition.xml");
            }

            if (employer.PrivacyPolicySectionsDefinition == null)
            {
                employer.PrivacyPolicySectionsDefinition = ReadResource(ResourcesPrefix + "PrivacyPolicySectionsDefinition.xml");
            }

            using (Entities entities = FromFile(filePath))
            {
                entities.Employers.AddObject(employer);

                string contractSectionsDefinition = ReadResource(ResourcesPrefix + "ContractSectionsDefinition.xml");
                entities.ContractSectionsDefinitions.AddObject(new ContractSectionsDefinition
                    {
                        Date = DateTime.ParseExact(Regex.Match(contractSectionsDefinition, @"\d\d\d\d\-\d\d\-\d\dT\d\d\:\d\d\:\d\d").Value, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                        Content = contractSectionsDefinition
                    });

                foreach (IEnumerable collection in (collections ?? new IEnumerable[0]).Where(e => e != null))
                {
                    foreach (object item in collection.Cast<object>().ToList())
                    {
                        if (item is EntityObject entityObject && entityObject.EntityState == EntityState.Detached && !ReferenceEquals(item, employer))
                        {
                            entities.AddObject(GetEntitySetName(entities, item.GetType()), item);
                        }
                    }
                }

                entities.SaveChanges();

                // The handbook and the privacy policy get the sections their definitions include by
                // default; the optional ones are offered when each is set up.
                entities.Handbook.Populate(new int[0]);
                entities.PrivacyPolicy.Populate(new int[0]);
                entities.SaveChanges();
            }
        }

        private static string ReadResource(string name)
        {
            using (Stream stream = typeof(Entities).Assembly.GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private static string GetEntitySetName(Entities entities, Type type)
        {
            return entities.MetadataWorkspace.GetEntityContainer(entities.DefaultContainerName, DataSpace.CSpace).BaseEntitySets.First(e => e.ElementType.Name == type.Name).Name;
        }

        /// <summary>
        /// Each option is joined with exactly one ";" whether or not the input already ends in one;
        /// a UNC prefix is doubled for the SQLite provider.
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

        #endregion
    }
}
