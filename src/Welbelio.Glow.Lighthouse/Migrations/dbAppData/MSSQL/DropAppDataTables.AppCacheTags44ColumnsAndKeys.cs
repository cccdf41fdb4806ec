/*
 * Supplies column and constraint definitions for SQL Server tables built inside this migration's
 * table-creation calls. DefineCacheColumns9 returns a four-column tuple, and DefineCacheKeys2
 * takes a create-table builder typed over that same tuple, so its keys can only be added to a
 * table whose columns came from that method. DefineTagColumns4 independently returns a
 * sixteen-column tuple. The methods share no state.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Tuple positions follow declaration order: an identity bigint, a required bigint,
            /// then two nullable strings declared with maxLength 16384.
            /// </summary>
            internal BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineCacheColumns9(ColumnsBuilder table)
            {
                // The "1, 1" identity annotation gives the first column seed 1 and increment 1, so
                // SQL Server assigns its values on insert.
                return new BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Called after the four columns exist, because the key lambdas select columns from the
            /// tuple built by DefineCacheColumns9.
            /// </summary>
            internal void DefineCacheKeys2(CreateTableBuilder<BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The primary key covers the single Id column.
                table.PrimaryKey("PK_AppCacheTags44", x => x.Id);
                // Cascade means deleting a row in AppCaches44 also deletes every row here whose
                // CacheId matches that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags44_AppCaches44_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Order in the tuple: identity bigint, required bigint, nullable string (16384), two
            /// required ints, a required bigint, a large string and a large binary (16777216 each),
            /// five nullable numeric columns, a required bigint, and two required datetime2
            /// columns.
            /// </summary>
            internal OperationBuilderTuple3<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineTagColumns4(ColumnsBuilder table)
            {
                // Because each column passes an explicit store type, the SQL type stays
                // nvarchar(max) or varbinary(max), and the maxLength values are carried only as
                // metadata on the operation.
                return new OperationBuilderTuple3<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false));
            }
        }
    }
}
