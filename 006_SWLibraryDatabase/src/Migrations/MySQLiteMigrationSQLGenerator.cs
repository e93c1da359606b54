/*
 * Subclass of the SQLite migration SQL generator that hands every batch of migration operations
 * and the manifest token straight to the base generator, so its statements match the base output.
 */
using System.Collections.Generic;
using System.Data.Entity.Migrations.Model;
using System.Data.SQLite.EF6.Migrations;

namespace SWLibraryDatabase.Migrations
{
	public class MySQLiteMigrationSqlGenerator : SQLiteMigrationSqlGenerator
	{
		public override IEnumerable<System.Data.Entity.Migrations.Sql.MigrationStatement> Generate(
			IEnumerable<MigrationOperation> migrationOperations,
			string providerManifestToken)
		{
			return base.Generate(migrationOperations, providerManifestToken);
		}
	}
}
