/*
 * Builds column and key definitions for PostgreSQL tables in the initial schema migration, as
 * helpers on a nested ColumnDefinitions class. CreateCacheColumns3 and CreateTagColumns2 take the
 * EF ColumnsBuilder given to a CreateTable columns lambda and return a tuple of column builders.
 * AddTagConstraints3 takes a CreateTableBuilder typed over the four-column tuple, the type
 * CreateCacheColumns3 returns, and adds the table's keys. Its Id and CacheId selectors only
 * resolve on that tuple, so the keys can be added only to a table created with that column shape.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using System;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
    using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns four column builders. The first is a bigint identity-by-default column, so
            /// PostgreSQL generates its value unless an insert supplies one. The second is a
            /// required bigint, and the last two are optional strings of up to 16384 characters.
            /// </summary>
            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateCacheColumns3(ColumnsBuilder table)
            {
                // The constructor arguments are positional, so reordering them changes which
                // column sits in each tuple slot.
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Adds a primary key and a cascading foreign key to the table whose columns are this
            /// four-column tuple.
            /// </summary>
            internal void AddTagConstraints3(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags28", x => x.Id);
                // With Cascade, deleting an AppCaches28 row also deletes every row here whose
                // CacheId matches that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags28_AppCaches28_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns sixteen column builders: a bigint identity-by-default column first, then
            /// required and nullable integer, bigint, string, byte array and two required
            /// timestamp-with-time-zone columns.
            /// </summary>
            internal OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateTagColumns2(ColumnsBuilder table)
            {
                // Each argument fills the tuple slot at the same position, so the column order
                // here fixes the tuple's layout.
                return new OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "text", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "integer", nullable: true),
                    table.Column<int>(type: "integer", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: false));
            }
        }
    }
}
