using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SQLite;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Keeping the context small while a file stays open: what the screens use stays attached, the
    /// items of other closed payslips can be let go (AutoDetach), rows no payslip holds any more are
    /// removed (CleanUp), and what is held is reported (GetMaterialisationReport).
    /// </summary>
    public partial class Entities
    {
        /// <summary>
        /// Set by the program's main window: what its screens show at the moment, which AutoDetach
        /// keeps. Without it nothing is detached.
        /// </summary>
        public Func<AutoDetachConstraint> GetAutoDetachConstraint { get; set; }

        /// <summary>
        /// True while any tracked entity is added, modified or deleted; changes to IIrrevertable
        /// entities (which RevertAllChanges leaves standing) count only with isIrrevertableIncluded.
        /// </summary>
        public bool HasChanges(bool isIrrevertableIncluded)
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted)
                .Any(e => isIrrevertableIncluded || e.IsRelationship || !(e.Entity is IIrrevertable));
        }

        /// <summary>
        /// Lets go of the items of the closed payslips that no screen uses (see Payslip.DetachItems),
        /// unless a report is open (reports read every payslip) or nothing says what is in use.
        /// </summary>
        public void AutoDetach()
        {
            AutoDetachConstraint constraint = GetAutoDetachConstraint?.Invoke();
            if (constraint == null || constraint.IsReportsInUse)
            {
                return;
            }

            IsDetaching = true;
            try
            {
                foreach (Payslip payslip in Local<Payslip>().Where(e => !e.IsOpen && e.EntityState == EntityState.Unchanged).ToList())
                {
                    if ((constraint.PayslipsInUse?.Contains(payslip) ?? false) || (constraint.EmployeesInUse?.Contains(payslip.Employee) ?? false) || (constraint.PeriodsInUse?.Contains(payslip.Period) ?? false))
                    {
                        continue;
                    }

                    payslip.DetachItems();
                }
            }
            finally
            {
                IsDetaching = false;
            }
        }

        /// <summary>
        /// Deletes from the file the statutory payments that no payslip holds any more (a leave that
        /// no longer covers a payslip's period takes its payment off the payslip).
        /// </summary>
        public void CleanUp()
        {
            string[] tables =
            {
                "StatutorySickPayPayments", "StatutoryMaternityPayPayments", "StatutoryPaternityPayPayments", "StatutoryPaternityPayForAdoptionPayments",
                "StatutoryAdoptionPayPayments", "StatutorySharedParentalPayPayments", "OrdinaryStatutoryPaternityPayPayments", "OrdinaryStatutoryPaternityPayForAdoptionPayments",
                "AdditionalStatutoryPaternityPayPayments", "AdditionalStatutoryPaternityPayForAdoptionPayments", "StatutoryNeonatalCarePayPayments", "StatutoryParentalBereavementPayPayments"
            };
            string[] existing = MetadataWorkspace.GetEntityContainer(DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace).BaseEntitySets.Select(e => e.Name).ToArray();
            foreach (string table in tables.Where(e => existing.Contains(e)))
            {
                ExecuteStoreCommand("DELETE FROM [" + table + "] WHERE [PayslipId] IS NULL");
            }
        }

        /// <summary>
        /// The entities held by the context, one line per type (indented by indent) with how many
        /// there are; with isDetailed, each line also gives how many are added, modified and deleted.
        /// </summary>
        public string GetMaterialisationReport(string indent, bool isDetailed)
        {
            StringBuilder report = new StringBuilder();
            foreach (IGrouping<Type, ObjectStateEntry> group in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Unchanged | EntityState.Deleted)
                .Where(e => !e.IsRelationship && e.Entity != null).GroupBy(e => e.Entity.GetType()).OrderBy(e => e.Key.Name))
            {
                report.Append(indent).Append(group.Key.Name).Append(": ").Append(group.Count());
                if (isDetailed)
                {
                    report.AppendFormat(" ({0} added, {1} modified, {2} deleted)", group.Count(e => e.State == EntityState.Added), group.Count(e => e.State == EntityState.Modified), group.Count(e => e.State == EntityState.Deleted));
                }

                report.AppendLine();
            }

            return report.ToString();
        }

        /// <summary>
        /// Posts the product name, the employer's Guid and the given values as JSON to the telemetry
        /// service at url, on a thread of its own; no url sends nothing, and a failure is ignored.
        /// </summary>
        public void SendTelemetry(string url, string product, params KeyValuePair<string, object>[] values)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            Dictionary<string, object> content = new Dictionary<string, object> { { "Product", product }, { "Employer", Employer?.Guid } };
            foreach (KeyValuePair<string, object> value in values)
            {
                content[value.Key] = value.Value;
            }

            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content));
            new Thread(() =>
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                        client.UploadData(url, "POST", body);
                    }
                }
                catch (WebException)
                {
                }
            }) { IsBackground = true }.Start();
        }
    }
}
