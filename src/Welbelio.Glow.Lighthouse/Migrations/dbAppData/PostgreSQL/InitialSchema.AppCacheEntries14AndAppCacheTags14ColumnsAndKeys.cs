/*
 * Holds the constraint and column callbacks for two PostgreSQL tables in the initial schema
 * migration, for use with Entity Framework Core's CreateTable, which takes a column factory and a
 * constraints callback. DefineEntryColumns builds four column operations and returns them as one
 * BuilderTuple4. That is the same tuple type that CreateTagsTable expects inside its
 * CreateTableBuilder, so the two fit one CreateTable call. CreateEntriesTable instead works on a
 * builder over a sixteen-column OperationBuilderTuple3, whose column factory is defined elsewhere.
 * Both constraint callbacks add a primary key on Id and a cascading foreign key from CacheId to
 * AppCaches14.Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the key constraints for the table whose key is named PK_AppCacheEntries14. The
            /// lambdas pick the Id and CacheId members of the column tuple, and EF Core turns those
            /// into column names for the constraint DDL.
            /// </summary>
            internal void CreateEntriesTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTuple3<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The constraint name is written out here, so renaming it needs a later migration
                // that drops and re-adds the key.
                table.PrimaryKey("PK_AppCacheEntries14", x => x.Id);
                // With ReferentialAction.Cascade, deleting a row in AppCaches14 makes PostgreSQL
                // delete every row here whose CacheId equals that row's Id. Inserting a CacheId
                // with no matching AppCaches14.Id is rejected.
                table.ForeignKey("FK_AppCacheEntries14_AppCaches14_CacheId", x => x.CacheId, "AppCaches14", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns four column operations in this order: an identity bigint, a required bigint,
            /// and two nullable strings. Any change to this order or count must also change
            /// BuilderTuple4, because CreateTagsTable reads its columns through that tuple type.
            /// </summary>
            internal global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineEntryColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));

            /// <summary>
            /// Constraint callback for the BuilderTuple4 columns from DefineEntryColumns. It names
            /// its key and foreign key for AppCacheTags14.
            /// </summary>
            internal void CreateTagsTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::BuilderTuple4<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Id here is the identity bigint from DefineEntryColumns, so values generated by
                // the database make up the primary key.
                table.PrimaryKey("PK_AppCacheTags14", x => x.Id);
                // This follows the same cascade rule as the entries table. Deleting a row in
                // AppCaches14 removes its rows here as well, so code that deletes caches must not
                // expect these rows to outlive them.
                table.ForeignKey("FK_AppCacheTags14_AppCaches14_CacheId", x => x.CacheId, "AppCaches14", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
