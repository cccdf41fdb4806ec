/*
 * Defines the column layout and key constraints used to build two cache tables in an Entity
 * Framework Core migration for SQLite, through a nested ColumnDefinitions helper.
 * DefineEntryColumns turns a ColumnsBuilder into four column operations wrapped in one object,
 * which becomes the column shape of a created table. The Configure methods receive a
 * CreateTableBuilder typed over such a shape. Each adds a primary key on Id and a cascading
 * foreign key from CacheId to AppCaches2.Id. EF Core builds the columns before the constraints, so
 * the shape must already expose Id and CacheId when the constraint lambdas are read.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the keys for the AppCacheEntries2 table. The x =&gt; x.Id and x =&gt; x.CacheId
            /// lambdas are expressions that EF Core maps back to column names through the builder's
            /// column object; they are never run against row data.
            /// </summary>
            internal void ConfigureEntriesTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTuple3<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The constraint name is literal text, so any later operation that drops or
                // renames this key has to use exactly the same string.
                table.PrimaryKey("PK_AppCacheEntries2", x => x.Id);
                // Cascade means that deleting an AppCaches2 row also deletes every
                // AppCacheEntries2 row whose CacheId equals that row's Id. When SQLite enforces
                // foreign keys, an insert or update with a CacheId that matches no cache fails.
                table.ForeignKey(
                            name: "FK_AppCacheEntries2_AppCaches2_CacheId",
                            column: x => x.CacheId,
                            principalTable: "AppCaches2",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Builds four column definitions in a fixed order and wraps them in one object. The
            /// first is a required 64-bit INTEGER carrying the Sqlite:Autoincrement annotation,
            /// which SQLite accepts only on an INTEGER PRIMARY KEY column. The second is another
            /// required INTEGER, and the last two are nullable TEXT declared with maxLength 16384,
            /// a length SQLite itself does not enforce on TEXT. The returned tuple type is the one
            /// ConfigureTagsTable's builder is typed with.
            /// </summary>
            internal global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineEntryColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>
                (
                    table.Column<long>(type: "INTEGER", nullable: false, defaultValue: null)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false, defaultValue: null),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true, defaultValue: null),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true, defaultValue: null)
                );
            /// <summary>
            /// Applies the same pattern as ConfigureEntriesTable to AppCacheTags2: a key on Id and
            /// a cascading link from CacheId to AppCaches2, under constraint names specific to this
            /// table.
            /// </summary>
            internal void ConfigureTagsTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheTags2", x => x.Id);
                // Because both tables cascade from AppCaches2, removing one cache row removes its
                // tag rows as well as its entry rows in the same delete.
                table.ForeignKey(
                            name: "FK_AppCacheTags2_AppCaches2_CacheId",
                            column: x => x.CacheId,
                            principalTable: "AppCaches2",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade);
            }
        }
	}
}
