/*
 * Declares the columns and primary keys of SQLite cache tables inside a migration, following EF
 * Core's CreateTable builder pattern. Each Build method declares seven columns on a ColumnsBuilder
 * and returns their builders packed in a CacheColumns tuple. Each Configure method receives a
 * CreateTableBuilder typed on that tuple and sets the primary key through its Id member. The two
 * Build methods produce identical column shapes.
 */
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using CacheColumns = global::OperationBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    [System.Serializable]
    private sealed partial class ColumnDefinitions
    {
        internal void ConfigureAppCache2Key(CreateTableBuilder<CacheColumns> table)
        {
            // Each table gets its own constraint name, because constraint names must not clash
            // within one database.
            table.PrimaryKey("PK_AppCaches2", x => x.Id);
        }

        internal CacheColumns BuildAppCacheColumns(ColumnsBuilder table)
        {
            // With the Autoincrement annotation, SQLite emits INTEGER PRIMARY KEY AUTOINCREMENT,
            // so ids of deleted rows are not handed out again.
            var id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", true);
            // SQLite does not enforce TEXT lengths, so maxLength is kept only in the model and is
            // not a database check.
            var fileIdInput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            var fileIdRuntime = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
            var fileIdTransformer = table.Column<long>(type: "INTEGER", nullable: true);
            var fileIdTransformerPath = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            var clientIp = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            // Unlike the other value columns, caches is not nullable, so every insert must supply
            // a number.
            var caches = table.Column<int>(type: "INTEGER", nullable: false);
            // Arguments are passed by position, so their order must match the tuple's slots, or
            // the key lambda reads the wrong column.
            return new CacheColumns(id, fileIdInput, fileIdRuntime, fileIdTransformer, fileIdTransformerPath, clientIp, caches);
        }

        internal void ConfigureAppCache20Key(CreateTableBuilder<CacheColumns> table)
        {
            table.PrimaryKey("PK_AppCaches20", x => x.Id);
        }

        /// <summary>
        /// This repeats BuildAppCacheColumns column for column, so change both together if the
        /// tables must keep the same shape.
        /// </summary>
        internal CacheColumns BuildAppCacheColumns20(ColumnsBuilder table)
        {
            var id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", true);
            var fileIdInput = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            var fileIdRuntime = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
            var fileIdTransformer = table.Column<long>(type: "INTEGER", nullable: true);
            var fileIdTransformerPath = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            var clientIp = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
            var caches = table.Column<int>(type: "INTEGER", nullable: false);
            return new CacheColumns(id, fileIdInput, fileIdRuntime, fileIdTransformer, fileIdTransformerPath, clientIp, caches);
        }

        internal void ConfigureAppCache21Key(CreateTableBuilder<CacheColumns> table)
        {
            // This keys the table PK_AppCaches21 on Id, the same way as the two tables above.
            table.PrimaryKey("PK_AppCaches21", x => x.Id);
        }
    }
}
