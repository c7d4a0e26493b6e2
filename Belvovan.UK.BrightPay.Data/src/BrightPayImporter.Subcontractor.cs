/*
 * Loads subcontractors from the BrightPay SQLite database into new Subcontractor objects, keeps
 * one payslip (IsOpen = 0) per subcontractor where the query returns one, and then attaches
 * department associations. A single joined query returns subcontractor rows with their payslips.
 * The first row for each subcontractor Id builds the object and, when it carries a payslip, a
 * SubcontractorPayslipRecord stored under the subcontractor Id. A second pass over the Ids read
 * reads association rows from the payslip-level table or the subcontractor table, depending on
 * whether a record was stored, and maps them to imported departments by ImportedId.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class BrightPayImporter
    {
        /// <summary>
        /// The departments list must already hold the imported departments with ImportedId set,
        /// because associations whose DepartmentId matches none of them are dropped.
        /// </summary>
        private static void ImportSubcontractors(
            SQLiteConnection connection,
            List<Subcontractor> subcontractors,
            Dictionary<long, SubcontractorPayslipRecord> payslipRecords,
            List<Department> departments)
        {
            // Subcontractors
            var subcontractorQueue = new List<long>();

            var command = connection.CreateCommand();
            // When a joined payslip has a value, COALESCE takes it over the subcontractor's own
            // value for VAT status, rates, tax period type and payment details.
            // PaymentScheduleType and FromTaxPeriodNumber are fixed at 1. ToTaxPeriodNumber is 52
            // when the resolved TaxPeriodTypeId is 1, and 12 for any other value. Subcontractors
            // with HasClosedPayslips = 0 keep every joined row, including one row with NULL
            // payslip columns when nothing joins. All others keep only the row whose joined
            // payslip has the latest TaxPeriodEndDate.
            command.CommandText = @"
				SELECT
					Subcontractors.Id,
					Subcontractors.Guid,
					Subcontractors.Image,
					Subcontractors.TradingName,
					Subcontractors.Utr,
					Subcontractors.Type,
					Subcontractors.Name,
					Subcontractors.MiddleName,
					Subcontractors.Surname,
					Subcontractors.Nino,
					Subcontractors.CompanyName,
					Subcontractors.Crn,
					Subcontractors.PartnershipName,
					Subcontractors.PartnershipUtr,
					COALESCE(Payslips.IsVatRegistered, Subcontractors.IsVatRegistered) IsVatRegistered,
					Subcontractors.VatNumber,
					Subcontractors.TaxPaymentStatus,
					Subcontractors.VerificationNumber,
					Subcontractors.VerificationDate,
					COALESCE(Payslips.DailyRate, Subcontractors.DailyRate) DailyRate,
					COALESCE(Payslips.HourlyRate, Subcontractors.HourlyRate) HourlyRate,
					Subcontractors.WorksNumber,
					Subcontractors.AddressLine1,
					Subcontractors.AddressLine2, 
					Subcontractors.AddressLine3,
					Subcontractors.AddressLine4,
					Subcontractors.PostCode,
					COALESCE(Payslips.TaxPeriodTypeId, Subcontractors.TaxPeriodTypeId) TaxPeriodTypeId,
					1 PaymentScheduleType,
					1 FromTaxPeriodNumber,
					CASE COALESCE(Payslips.TaxPeriodTypeId, Subcontractors.TaxPeriodTypeId) WHEN 1 THEN 52 ELSE 12 END ToTaxPeriodNumber,
					COALESCE(Payslips.PaymentMethod, Subcontractors.PaymentMethod) PaymentMethod,
					COALESCE(Payslips.PaymentBankName, Subcontractors.PaymentBankName) PaymentBankName,
					COALESCE(Payslips.PaymentBankBranch, Subcontractors.PaymentBankBranch) PaymentBankBranch,
					COALESCE(Payslips.PaymentBankSortCode, Subcontractors.PaymentBankSortCode) PaymentBankSortCode,
					COALESCE(Payslips.PaymentBankAccountName, Subcontractors.PaymentBankAccountName) PaymentBankAccountName,
					COALESCE(Payslips.PaymentBankAccountNumber, Subcontractors.PaymentBankAccountNumber) PaymentBankAccountNumber,
					COALESCE(Payslips.PaymentBankReference, Subcontractors.PaymentBankReference) PaymentBankReference,
					COALESCE(Payslips.PaymentBankBacsHash, Subcontractors.PaymentBankBacsHash) PaymentBankBacsHash,
					Subcontractors.DocumentPassword,
					Subcontractors.Notes,
					Subcontractors.CloudIsSelfServiceEnabled,
					Payslips.Id PayslipId,
					Payslips.TaxPeriodEndDate PeriodEndDate,
					Payslips.IsCostOfMaterialsAddedToBasicPay,
					Payslips.IsVatAddedToBasicPay
				FROM Subcontractors
					LEFT OUTER JOIN SubcontractorPayslips AS Payslips ON Subcontractors.Id = Payslips.SubcontractorId AND IsOpen = 0
				WHERE
					(Subcontractors.HasClosedPayslips = 0 OR Payslips.Id IN (SELECT SubcontractorPayslips.Id FROM SubcontractorPayslips WHERE SubcontractorPayslips.SubcontractorId = Subcontractors.Id AND IsOpen = 0 ORDER BY SubcontractorPayslips.TaxPeriodEndDate DESC LIMIT 1))";

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // subcontractorQueue records Ids in the order they are first read, and only
                    // the first row per Id is used. When several joined rows come back for one Id,
                    // the payslip values in that first row decide the COALESCE results and the
                    // payslip record.
                    var subcontractorId = (long) reader["Id"];

                    // Skip if we've already created this subcontractor
                    if (subcontractorQueue.Contains(subcontractorId))
                    {
                        continue;
                    }
                    subcontractorQueue.Add(subcontractorId);

                    // Add the subcontractor to the collection
                    var subcontractor = new Subcontractor();
                    // Each call names a result column, so the aliases in the query, such as
                    // IsVatRegistered and DailyRate, must stay in step with these names.
                    GetDataReaderFieldValue(reader, "Id", subcontractor);
                    GetDataReaderFieldValue(reader, "Guid", subcontractor);
                    GetDataReaderFieldValue(reader, "Image", subcontractor);
                    GetDataReaderFieldValue(reader, "TradingName", subcontractor);
                    GetDataReaderFieldValue(reader, "Utr", subcontractor);
                    GetDataReaderFieldValue(reader, "Type", subcontractor);
                    GetDataReaderFieldValue(reader, "Name", subcontractor);
                    GetDataReaderFieldValue(reader, "MiddleName", subcontractor);
                    GetDataReaderFieldValue(reader, "Surname", subcontractor);
                    GetDataReaderFieldValue(reader, "Nino", subcontractor);
                    GetDataReaderFieldValue(reader, "CompanyName", subcontractor);
                    GetDataReaderFieldValue(reader, "Crn", subcontractor);
                    GetDataReaderFieldValue(reader, "PartnershipName", subcontractor);
                    GetDataReaderFieldValue(reader, "PartnershipUtr", subcontractor);
                    GetDataReaderFieldValue(reader, "IsVatRegistered", subcontractor);
                    GetDataReaderFieldValue(reader, "VatNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "TaxPaymentStatus", subcontractor);
                    GetDataReaderFieldValue(reader, "VerificationNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "VerificationDate", subcontractor);
                    GetDataReaderFieldValue(reader, "DailyRate", subcontractor);
                    GetDataReaderFieldValue(reader, "HourlyRate", subcontractor);
                    GetDataReaderFieldValue(reader, "WorksNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "AddressLine1", subcontractor);
                    GetDataReaderFieldValue(reader, "AddressLine2", subcontractor);
                    GetDataReaderFieldValue(reader, "AddressLine3", subcontractor);
                    GetDataReaderFieldValue(reader, "AddressLine4", subcontractor);
                    GetDataReaderFieldValue(reader, "PostCode", subcontractor);
                    GetDataReaderFieldValue(reader, "TaxPeriodTypeId", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentScheduleType", subcontractor);
                    GetDataReaderFieldValue(reader, "FromTaxPeriodNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "ToTaxPeriodNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentMethod", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankName", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankBranch", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankSortCode", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankAccountName", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankAccountNumber", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankReference", subcontractor);
                    GetDataReaderFieldValue(reader, "PaymentBankBacsHash", subcontractor);
                    GetDataReaderFieldValue(reader, "DocumentPassword", subcontractor);
                    GetDataReaderFieldValue(reader, "Notes", subcontractor);
                    GetDataReaderFieldValue(reader, "CloudIsSelfServiceEnabled", subcontractor);
                    subcontractors.Add(subcontractor);

                    // PayslipId is DBNull on the row a subcontractor gets when no payslip joins.
                    // No record is stored in that case, and the second pass falls back to the
                    // subcontractor's own associations.
                    if (reader["PayslipId"] != null && !(reader["PayslipId"] is DBNull))
                    {
                        // The two flags are read as int and set to true only for the value 1.
                        // PeriodEndDate is the alias of the payslip's TaxPeriodEndDate.
                        var payslipRecord = new SubcontractorPayslipRecord((long) reader["PayslipId"], (DateTime) reader["PeriodEndDate"])
                        {
                            IsCostOfMaterialsAddedToBasicPay = (int) reader["IsCostOfMaterialsAddedToBasicPay"] == 1,
                            IsVatAddedToBasicPay = (int) reader["IsVatAddedToBasicPay"] == 1
                        };

                        // The dictionary is keyed by subcontractor Id, not payslip Id. Because
                        // duplicates were skipped above, at most one record is stored per
                        // subcontractor.
                        payslipRecords[(long) reader["Id"]] = payslipRecord;
                    }
                }
                // The reader is closed before the loop below, which executes new readers on the
                // same connection.
                reader.Close();
            }

            // Get department associations
            foreach (var subcontractorId in subcontractorQueue)
            {
                // Fetch the subcontractor
                var subcontractor = subcontractors.FirstOrDefault(e => e.Id == subcontractorId);
                // FirstOrDefault returns the first object with this Id in the caller's list. That
                // is the one added above unless the list already held another object with the same
                // Id.
                if (subcontractor == null)
                {
                    continue;
                }

                // Get department associations
                var hasPayslip = payslipRecords.ContainsKey(subcontractorId);
                // A fresh command for each subcontractor starts with an empty parameter
                // collection, so @id is never added twice.
                command = connection.CreateCommand();
                // With a stored payslip record, associations come from
                // SubcontractorPayslipDepartmentAssociations by payslip Id; otherwise they come
                // from SubcontractorDepartmentAssociations by subcontractor Id. For subcontractor
                // 12 with payslip record Id 90, @id is 90.
                command.CommandText = hasPayslip ? "SELECT * FROM SubcontractorPayslipDepartmentAssociations WHERE SubcontractorPayslipId = @id" : "SELECT * FROM SubcontractorDepartmentAssociations WHERE SubcontractorId = @id";
                command.Parameters.AddWithValue("@id", hasPayslip ? payslipRecords[subcontractorId].Id : subcontractorId);

                using (var dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Get the mapped department for the specified department ID
                        var department = departments.FirstOrDefault(e => e.ImportedId == (long) dr["DepartmentId"]);
                        // Rows that point at a department not among the imported ones are skipped,
                        // and the import continues.
                        if (department == null)
                        {
                            continue;
                        }

                        // Associate the department with the subcontractor
                        var association = new SubcontractorDepartmentAssociation();
                        // Weighting and IsPrimary are read by column name into the new
                        // association. The association is then bound to the mapped Department
                        // object rather than to the raw DepartmentId.
                        GetDataReaderFieldValue(dr, nameof(SubcontractorDepartmentAssociation.Weighting), association, "Weighting");
                        GetDataReaderFieldValue(dr, nameof(SubcontractorDepartmentAssociation.IsPrimary), association, "IsPrimary");
                        association.Department = department;

                        subcontractor.DepartmentAssociations.Add(association);
                    }
                    dr.Close();
                }
            }
        }
    }
}
