using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CS8981

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <summary>
        /// Column and key definitions used to build the two cache tables, kept apart from the table
        /// creation calls.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Column order matters: identity key, the non-null bigint, then two nullable utf8mb4
            /// TEXT columns of at most 16384 (16 × 1024) characters.
            /// </summary>
            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildCacheColumns12(ColumnsBuilder table)
            {
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// The key and constraint expressions read Id and CacheId from the column tuple, so
            /// those column names must stay in place.
            /// </summary>
            internal void AddCacheConstraints2(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags46", x => x.Id);
                // Cascade means deleting a row in AppCaches46 also deletes its tags, so tags never
                // outlive their cache entry. AppCaches46 must already exist before this key is
                // created.
                table.ForeignKey(
                    name: "FK_AppCacheTags46_AppCaches46_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Sixteen columns in fixed positions. The payload limits are 16777216 (16 × 1024 ×
            /// 1024). Nullable columns may be absent, while the counters, the final bigint and both
            /// microsecond datetime(6) timestamps are always required.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildExtendedCacheColumns(ColumnsBuilder table)
            {
                return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
        }
    }
}
