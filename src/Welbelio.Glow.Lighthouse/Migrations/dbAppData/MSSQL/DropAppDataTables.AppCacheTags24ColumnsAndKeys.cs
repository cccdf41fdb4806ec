/*
 * Column and constraint helpers for a SQL Server migration. BuildCacheTableColumns2 returns four
 * column builders, and AddCacheTagConstraints adds a key and a foreign key on a CreateTableBuilder
 * whose column type is that same four-item tuple, so the two are used together in one CreateTable
 * call. BuildCacheTagTableColumns separately supplies sixteen column builders.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Column order is fixed. The first column is an identity (seed 1, increment 1), so SQL
            /// Server fills it and inserts must leave it out. The second is a required bigint.
            /// </summary>
            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildCacheTableColumns2(ColumnsBuilder table)
            {
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Reads the Id and CacheId members of the tuple, so the tuple's member names must
            /// match these lambdas.
            /// </summary>
            internal void AddCacheTagConstraints(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags24", x => x.Id);
                // Cascade means deleting an AppCaches24 row also deletes its tag rows. Every
                // CacheId must name an existing AppCaches24 Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags24_AppCaches24_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Sixteen columns in positional order, so reordering them changes which column a
            /// position refers to. Columns 1, 2, 4, 5, 6, 14, 15 and 16 are required, and the rest
            /// allow null. The 16777216 maxLength on the max-typed text and binary columns is only
            /// metadata.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildCacheTagTableColumns(ColumnsBuilder table)
            {
                return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
