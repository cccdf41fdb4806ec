/*
 * Defines the PostgreSQL column and key shapes for the initial schema migration. One method builds
 * the four columns of the AppCacheTags20 table. Another adds that table's primary key and a
 * foreign key to AppCaches20. A third builds a sixteen-column set. Each column method returns its
 * AddColumnOperation builders bundled into a tuple, which a create-table call uses as the column
 * object. The key method selects columns through that tuple's Id and CacheId members.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheTagColumns(ColumnsBuilder table)
            {
                // The IdentityByDefaultColumn annotation lets PostgreSQL generate the value when
                // an insert omits it, while still accepting an explicit value.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                // The third and fourth columns are nullable strings, and each limits the stored
                // text to 16384 characters.
                var third = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var fourth = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                // The tuple's argument order fixes which builder sits in which position, and
                // AddCacheTagKeys2 relies on that layout.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, third, fourth);
            }

            internal void AddCacheTagKeys2(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key and constraint names follow the pattern PK_ or FK_, then the table name,
                // then the referenced table and column.
                table.PrimaryKey("PK_AppCacheTags20", x => x.Id);
                // Deleting an AppCaches20 row cascades to its tag rows, and updates to the
                // referenced key are not propagated.
                table.ForeignKey(
                    name: "FK_AppCacheTags20_AppCaches20_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches20",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAllColumns(ColumnsBuilder table)
            {
                // The first column uses the same non-null bigint identity pattern as the tag
                // table's id.
                var c1 = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var c2 = table.Column<long>(type: "bigint", nullable: false);
                var c3 = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var c4 = table.Column<int>(type: "integer", nullable: false);
                var c5 = table.Column<int>(type: "integer", nullable: false);
                var c6 = table.Column<long>(type: "bigint", nullable: false);
                // In PostgreSQL, a text column carries no length of its own, so the 16777216 limit
                // is kept only in the migration metadata.
                var c7 = table.Column<string>(type: "text", maxLength: 16777216, nullable: true);
                var c8 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                // Columns c9 through c13 are the nullable numeric fields, while c14 is a required
                // bigint.
                var c9 = table.Column<long>(type: "bigint", nullable: true);
                var c10 = table.Column<int>(type: "integer", nullable: true);
                var c11 = table.Column<int>(type: "integer", nullable: true);
                var c12 = table.Column<long>(type: "bigint", nullable: true);
                var c13 = table.Column<long>(type: "bigint", nullable: true);
                var c14 = table.Column<long>(type: "bigint", nullable: false);
                var c15 = table.Column<System.DateTime>(type: "timestamp with time zone", nullable: false);
                var c16 = table.Column<System.DateTime>(type: "timestamp with time zone", nullable: false);
                // The sixteen builders are passed in declaration order, so each position in the
                // tuple matches one column.
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16);
            }
        }
    }
}
