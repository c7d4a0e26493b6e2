/*
 * Keeps one row of polling and upload settings per payroll in a local database through Entity
 * Framework, keyed by cloud payroll ID. Every static accessor takes the shared dataAsync lock and
 * opens a short-lived context, so the PayrollStatus objects it returns are detached. Changing a
 * returned object has no effect until it is passed to UpatePayrollStatus, which reloads the row
 * and copies the fields over. ValidateDatabaseIntegrity tests the store with a write and a delete,
 * deleting the database file and retrying when that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data;
using System.Data.Common;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Belvovan.BrightPay.Cloud.Client.PayrollRequests
{
  [Table("payrollstatus")]
  public class PayrollStatus
  {
    [Key]
    public string CloudID { get; set; }
    public int PollPeriodSeconds { get; set; }
    public int UploadPeriodMinutes { get; set; }
    public DateTime LastPollTimestamp { get; set; }
    public DateTime LastUploadFileTimestamp { get; set; }
    public DateTime LastUploadTimestamp { get; set; }
    
    public PayrollStatus()
    {
      this.LastPollTimestamp = DateTimeService.NullDate;
    }

    /// <summary>
    /// ToUniversalTime treats a value whose Kind is Unspecified as local time, so such a value is
    /// shifted by the machine's offset.
    /// </summary>
    public DateTime LastPollTimestampUTC { get { return LastPollTimestamp.ToUniversalTime(); } }
    public DateTime LastUploadFileTimestampUTC { get { return LastUploadFileTimestamp.ToUniversalTime(); } }
  }

  internal class CloudDBContext : DbContext
  {
    public static object dataAsync = new object();

    public DbSet<PayrollStatus> PayrollStatuses { get; set; }

    /// <summary>
    /// The true argument makes the context own and dispose the connection; the null initializer
    /// stops Entity Framework from creating or checking the schema.
    /// </summary>
    public CloudDBContext() : base(_DataService.GetCloudDatabaseConnection(), true)
    {
      Database.SetInitializer<CloudDBContext>(null);
    }

    /// <summary>
    /// A missing row is added with a 300-second poll period and a 15-minute upload period; the
    /// caller must call SaveChanges for it to persist.
    /// </summary>
    private static PayrollStatus GetOrCreatePayrollStatus(CloudDBContext db, string sCloudID)
    {
      PayrollStatus status = db.PayrollStatuses.Where(ps => ps.CloudID == sCloudID).FirstOrDefault();
      if (status == null)
      {
        status = new PayrollStatus()
        {
          CloudID = sCloudID,
          LastPollTimestamp = DateTimeService.NullDate,
          LastUploadFileTimestamp = DateTimeService.NullDate,
          LastUploadTimestamp = DateTimeService.NullDate,
          PollPeriodSeconds = 300, UploadPeriodMinutes = 15
        };
        db.PayrollStatuses.Add(status);
      }

      return status;
    }

    public static PayrollStatus GetPayrollStatus(string sCloudID)
    {
      PayrollStatus status = null;
      lock (dataAsync)
      {
        using (CloudDBContext db = new CloudDBContext())
        {
          status = GetOrCreatePayrollStatus(db, sCloudID);
          // Saves so that a row created by the lookup is persisted even when the caller only
          // reads.
          db.SaveChanges();
        }
      }
      return status;
    }

    public static void UpatePayrollStatus(PayrollStatus _payrollStatus)
    {
      PayrollStatus status = null;
      lock (dataAsync)
      {
        using (CloudDBContext db = new CloudDBContext())
        {
          status = GetOrCreatePayrollStatus(db, _payrollStatus.CloudID);
          // CloudID is used only to find the row; the other five fields overwrite the stored
          // values.
          status.UploadPeriodMinutes = _payrollStatus.UploadPeriodMinutes;
          status.PollPeriodSeconds = _payrollStatus.PollPeriodSeconds;
          status.LastPollTimestamp = _payrollStatus.LastPollTimestamp;
          status.LastUploadFileTimestamp = _payrollStatus.LastUploadFileTimestamp;
          status.LastUploadTimestamp = _payrollStatus.LastUploadTimestamp;
          db.SaveChanges();
        }
      }
    }
    public static bool ValidateDatabaseIntegrity()
    {
      // Makes up to three attempts. After each failure the database file is deleted before the
      // next attempt, and false is returned once all three have failed.
      for (int i = 0; i < 3; ++i)
      {
        try
      { 
          _validateDatabaseIntegrity();
          return true;
        }
        catch (Exception ex)
        {
          CloudService.RaiseCloudClientExceptionEvent(null, ex, "An error occurred validating the local cloud database file - the file will be recreated", null);
          FileService.DeleteFile(_DataService.GetCloudDatabasePath(), false);
          continue;
        }
      }
      return false;
    }

    private static void _validateDatabaseIntegrity()
    {
      lock (dataAsync)
      {
        using (CloudDBContext db = new CloudDBContext())
      { 
          try
          {
            // A throwaway row with a fresh identity is inserted and then removed, which exercises
            // both kinds of write without leaving data behind.
            PayrollStatus status = new PayrollStatus()
            {
              CloudID = IdentityService.NewGuidIdentity,
              LastPollTimestamp = DateTimeService.NullDate,
              LastUploadFileTimestamp = DateTimeService.NullDate,
              LastUploadTimestamp = DateTimeService.NullDate,
              PollPeriodSeconds = 60,
              UploadPeriodMinutes = 60
            };
            db.PayrollStatuses.Add(status);
            db.SaveChanges();
            db.PayrollStatuses.Remove(status);
            db.SaveChanges();
          }
          finally 
          { 
            // Runs even when the test throws, closing the connection and forcing a collection
            // before the lock is released and the caller tries to delete the file.
            db.Database.Connection.Close(); 
            GC.Collect(); 
          }
        }
      }
    }
  }
}
