/*
 * Defines the PostgreSQL table shape for cache entries as part of the initial schema migration.
 * One method builds sixteen column definitions and packs them, in order, into a single tuple. The
 * other method receives a table builder typed over that same tuple. Its lambdas pick tuple members
 * to declare the primary key and a cascading foreign key to AppCaches1.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppCacheEntryColumns = global::OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The constructor arguments are positional, so reordering these definitions would
            /// attach each one to a different tuple member.
            /// </summary>
            internal AppCacheEntryColumns BuildColumns_InitialSchema_28(ColumnsBuilder table)
            {
                return new AppCacheEntryColumns(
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

            internal void BuildConstraints(CreateTableBuilder<AppCacheEntryColumns> table)
            {
                // Id and CacheId resolve to members of the tuple returned by
                // BuildColumns_InitialSchema_28.
                table.PrimaryKey("PK_AppCacheEntries1", x => x.Id);
                // With cascade, deleting a row in AppCaches1 also deletes every entry whose
                // CacheId references it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries1_AppCaches1_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
