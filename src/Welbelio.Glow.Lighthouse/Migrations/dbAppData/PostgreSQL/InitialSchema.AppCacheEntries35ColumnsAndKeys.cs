/*
 * Supplies two helpers for the InitialSchema migration's cache-entry table on PostgreSQL: one
 * declares sixteen column definitions, and the other adds the table's primary and foreign keys.
 * The columns come back as one tuple object of the CacheEntryColumns type. The key helper takes a
 * table builder typed over that same tuple, so its key lambdas can pick columns through the
 * tuple's Id and CacheId members.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using CacheEntryColumns = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// The tuple is built positionally, so reordering the arguments changes which column
        /// definition each tuple member refers to.
        /// </summary>
        private static CacheEntryColumns BuildCacheEntryColumns3(ColumnsBuilder table)
        {
            // Only the first column is an identity generated by default, so inserts may leave it
            // out and PostgreSQL fills it. The text and bytea columns have no length limit in
            // PostgreSQL, so their maxLength is model metadata only; the character varying(16384)
            // column is the one the database limits.
            return new CacheEntryColumns(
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

        /// <summary>
        /// Has to be called on a builder created over the columns from BuildCacheEntryColumns3,
        /// because the key lambdas read that tuple's members.
        /// </summary>
        private static void DefineCacheEntryKeys(CreateTableBuilder<CacheEntryColumns> table)
        {
            table.PrimaryKey("PK_AppCacheEntries35", x => x.Id);
            // With cascade delete, removing an AppCaches35 row also deletes every entry whose
            // CacheId points to it. Inserting an entry needs a CacheId that matches an existing
            // AppCaches35 Id.
            table.ForeignKey(
                name: "FK_AppCacheEntries35_AppCaches35_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches35",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
