// Stands in for the System.Data.SQLite.EF6.Migrations package's SQLiteMigrationSqlGenerator (the package is not served here).
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;

namespace System.Data.SQLite.EF6.Migrations
{
    /// <summary>
    /// Writes the SQLite statements for the operations an automatic migration sends: tables with
    /// their keys, added columns, indexes and the rows of the migration history.
    /// </summary>
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        /// <summary>
        /// A column annotation of this name (from SQLite.CodeFirst's SqlDefaultValue) becomes the
        /// column's DEFAULT.
        /// </summary>
        const string DefaultValueAnnotation = "SqlDefaultValue";

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            ProviderManifest = services.GetProviderManifest(providerManifestToken);
            var statements = new List<MigrationStatement>();
            foreach (var operation in migrationOperations)
            {
                switch (operation)
                {
                    case CreateTableOperation table:
                        var columns = table.Columns.Select(Column).ToList();
                        // An identity key carries its PRIMARY KEY AUTOINCREMENT on its column (Column below).
                        if (!table.Columns.Any(c => c.IsIdentity))
                            columns.Add("PRIMARY KEY (" + string.Join(", ", table.PrimaryKey.Columns.Select(Quote)) + ")");
                        statements.Add(new MigrationStatement { Sql = "CREATE TABLE " + Quote(Name(table.Name)) + " (" + string.Join(", ", columns) + ")" });
                        break;
                    case AddColumnOperation add:
                        statements.Add(new MigrationStatement { Sql = "ALTER TABLE " + Quote(Name(add.Table)) + " ADD COLUMN " + Column(add.Column) });
                        break;
                    case CreateIndexOperation index:
                        // Index names are per database in SQLite, so the table's name goes in front.
                        statements.Add(new MigrationStatement { Sql = "CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(Name(index.Table) + "_" + index.Name)
                            + " ON " + Quote(Name(index.Table)) + " (" + string.Join(", ", index.Columns.Select(Quote)) + ")" });
                        break;
                    case HistoryOperation history:
                        foreach (var tree in history.CommandTrees)
                            statements.Add(new MigrationStatement { Sql = Inline(services.CreateCommandDefinition(ProviderManifest, tree).CreateCommand()) });
                        break;
                    case AddForeignKeyOperation _:
                    case DropForeignKeyOperation _:
                        // SQLite cannot add a constraint to an existing table, and the provider's
                        // connections do not enforce foreign keys: the relation lives in the model.
                        break;
                    default:
                        throw new NotSupportedException(operation.GetType().Name + " is not supported by the SQLite migration SQL generator.");
                }
            }
            return statements;
        }

        /// <summary>
        /// Whole numbers, flags and enums are INTEGER, so an INTEGER key is the table's row id
        /// and gets the next number on insert.
        /// AUTOINCREMENT keeps a key freed by a delete from being handed out again.
        /// </summary>
        static string Column(ColumnModel column)
        {
            var type = column.Type == PrimitiveTypeKind.String ? "nvarchar"
                : column.Type == PrimitiveTypeKind.Binary ? "blob"
                : column.Type == PrimitiveTypeKind.Double || column.Type == PrimitiveTypeKind.Single || column.Type == PrimitiveTypeKind.Decimal ? "real"
                : "integer";
            var sql = Quote(column.Name) + " " + type + (column.IsNullable == false ? " NOT NULL" : "") + (column.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : "");
            var defaultValue = column.Annotations.TryGetValue(DefaultValueAnnotation, out var annotation) ? annotation.NewValue : column.DefaultValue;
            return defaultValue == null ? sql : sql + " DEFAULT " + Literal(defaultValue);
        }

        /// <summary>
        /// A migration statement has no parameters, so their values are written into the SQL.
        /// </summary>
        static string Inline(DbCommand command)
        {
            var sql = command.CommandText;
            foreach (var parameter in command.Parameters.Cast<DbParameter>().OrderByDescending(p => p.ParameterName.Length))
                sql = sql.Replace("@" + parameter.ParameterName.TrimStart('@'), Literal(parameter.Value));
            return sql;
        }

        static string Literal(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is byte[] bytes)
                return "X'" + string.Concat(bytes.Select(b => b.ToString("x2"))) + "'";
            if (value is string text)
                return "'" + text.Replace("'", "''") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Migrations name tables with a schema ("dbo.SWDocuments"); SQLite has none.
        /// </summary>
        static string Name(string name) => name.Substring(name.LastIndexOf('.') + 1);

        static string Quote(string name) => "\"" + name + "\"";
    }
}
