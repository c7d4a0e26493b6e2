using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace Belvovan.BrightPay.Cloud.Client.PayrollRequests
{
  /// <summary>
  /// Entity Framework settings for the local cloud database (CloudDBContext). The SQLite library
  /// served for Mono is its .NET Standard build, whose SQLiteConnection does not report its provider
  /// factory, so Entity Framework is told which factory serves it. The providers themselves are
  /// registered in the program's app.config.
  /// </summary>
  public class CloudDbConfiguration : DbConfiguration
  {
    public CloudDbConfiguration()
    {
      SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
    }

    class SQLiteProviderFactoryResolver : IDbProviderFactoryResolver
    {
      public DbProviderFactory ResolveProviderFactory(DbConnection connection)
      {
        if (connection is SQLiteConnection)
          return SQLiteFactory.Instance;
        return DbProviderFactories.GetFactory(connection);
      }
    }
  }
}
