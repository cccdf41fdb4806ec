#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using ColumnSet = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Text columns use utf8mb4 so four-byte characters fit. The larger text column and the
            /// binary column share a cap of 16777216, which is 2^24.
            /// </summary>
            internal ColumnSet DefineColumns32(ColumnsBuilder table)
            {
                // Builders are positional: each one fills the ColumnSet slot at its index, so
                // reordering or dropping an argument shifts every later column. Both closing
                // timestamps are required and keep microseconds through datetime(6).
                return new ColumnSet(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "longtext", maxLength: 16777216, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime(6)", nullable: false),
                    table.Column<DateTime>(type: "datetime(6)", nullable: false));
            }

            internal void DefineKeys7(CreateTableBuilder<ColumnSet> table)
            {
                // These key names are stored in the schema. Later steps that drop or alter the
                // keys must use the same strings.
                table.PrimaryKey("PK_AppCacheEntries46", x => x.Id);
                // Deleting an AppCaches46 row deletes its entries through this cascade. Every
                // CacheId must match an existing AppCaches46 Id, so that table must already exist
                // when this key is added.
                table.ForeignKey(
                    name: "FK_AppCacheEntries46_AppCaches46_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
