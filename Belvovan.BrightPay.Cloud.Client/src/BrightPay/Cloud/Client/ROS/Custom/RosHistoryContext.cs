/*
 * Entity Framework context that reads and writes RosTransactions through the connection from
 * _DataService.GetRosLogConnection.
 */
using System.Data.Entity;

namespace Belvovan.BrightPay.Cloud.Client.ROS.Custom
{
    public class RosHistoryContext : DbContext
    {
        public RosHistoryContext()
            : base(_DataService.GetRosLogConnection(), true)
        {
            // A null initializer stops EF from creating or checking the database, so the schema
            // must already exist.
            Database.SetInitializer<RosHistoryContext>(null);
        }

        public DbSet<RosTransaction> RosTransactions { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Request and Response are kept in memory only and get no columns.
            modelBuilder.Entity<RosTransaction>().Ignore(r => r.Request);
            modelBuilder.Entity<RosTransaction>().Ignore(r => r.Response);

            base.OnModelCreating(modelBuilder);
        }
    }
}
