/*
 * Sets up Entity Framework migrations for AppDbContext on SQLite, using one shared SQL generator
 * under both SQLite provider names.
 */
using System.Data.Entity.Migrations;

namespace SWLibraryDatabase.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<AppDbContext>
    {
        static System.Data.SQLite.EF6.Migrations.SQLiteMigrationSqlGenerator s_generator = new MySQLiteMigrationSqlGenerator();
        
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // Automatic migrations run on model changes, but one that would drop columns or tables
            // fails instead of losing data.
            AutomaticMigrationDataLossAllowed = false;

            SetSqlGenerator("System.Data.SQLite", s_generator);
            SetSqlGenerator("System.Data.SQLite.EF6", s_generator);
        }

        protected override void Seed(AppDbContext context)
        {
        }
    }
}
