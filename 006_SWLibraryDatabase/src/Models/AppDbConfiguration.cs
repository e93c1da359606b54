/*
 * Registers the SQLite ADO.NET and EF6 provider factories with Entity Framework under both
 * provider invariant names, and registers SQLite provider services. A nested resolver maps each
 * live connection to its factory by checking its type before falling back to the general lookup.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace SWLibraryDatabase.Models
{
    public class AppDbConfiguration : DbConfiguration
    {
        public AppDbConfiguration()
        {
            // Factory used for connections given only by name; it targets SQL Server LocalDB, not
            // SQLite.
            SetDefaultConnectionFactory(new LocalDbConnectionFactory("mssqllocaldb"));            
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            // The EF6 factory is asked for its DbProviderServices, which are cast and registered
            // so EF can build commands and migrations for System.Data.SQLite.
            SetProviderServices("System.Data.SQLite", (System.Data.Entity.Core.Common.DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices)));
            // Mono finds no factory for a connection of the NetStandard build, so it is named here.
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                    return SQLiteFactory.Instance;
                if (connection is EntityConnection)
                    return EntityProviderFactory.Instance;
                // Any connection that is neither SQLite nor an entity connection falls back to the
                // registered factory lookup.
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
