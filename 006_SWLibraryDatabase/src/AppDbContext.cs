using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SQLite;
using System.Linq;
using SQLite.CodeFirst;
using SWLibraryDatabase.Models;

namespace SWLibraryDatabase
{
    /// <summary>
    /// The library's SQLite file. The model is migrated onto the file when the context is
    /// initialized, so a new file gets every table and an older one the missing parts.
    /// </summary>
    public class AppDbContext : DbContext
    {
        static AppDbContext()
        {
            // Only an initializing constructor touches the schema.
            Database.SetInitializer<AppDbContext>(null);
        }

        /// <summary>
        /// The connection comes from the configuration's default connection factory.
        /// </summary>
        public AppDbContext()
        {
        }

        public AppDbContext(string dbPath, bool initialize = true)
            : base(new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = dbPath }.ConnectionString), true)
        {
            if (initialize)
                new MigrateDatabaseToLatestVersion<AppDbContext, Migrations.Configuration>(true).InitializeDatabase(this);
        }

        /// <summary>
        /// Opens the library at the path, creating the file and its tables when they are missing.
        /// </summary>
        public static AppDbContext GetOrCreate(string sqliteFilePath)
        {
            return new AppDbContext(sqliteFilePath, true);
        }

        public DbSet<SWDocument> Documents { get; set; }
        public DbSet<PartFeature> PartFeatures { get; set; }
        public DbSet<Parameter> Parameters { get; set; }
        public DbSet<DocumentReference> DocumentReferences { get; set; }
        public DbSet<Configuration> Configurations { get; set; }
        public DbSet<ParameterValue> ParameterValues { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // A value belongs to one parameter in one configuration.
            modelBuilder.Entity<ParameterValue>().HasKey(v => new { v.ParameterId, v.ConfigurationId });
            // Parents and Children are the two ends of one link table.
            modelBuilder.Entity<PartFeature>().HasMany(f => f.Parents).WithMany(f => f.Children)
                .Map(m => m.ToTable("PartFeatureLinks").MapLeftKey("ChildId").MapRightKey("ParentId"));
            // The attribute's value travels to the migration SQL generator as a column annotation.
            modelBuilder.Conventions.Add(new AttributeToColumnAnnotationConvention<SqlDefaultValueAttribute, string>(
                SqlDefaultValueAttribute.AnnotationName, (p, attributes) => attributes.Single().DefaultValue));
        }
    }
}
