#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Holds the column and key definitions for both tables; each method only adds to the
        /// builder it is given.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds four cache columns, with a bigint identity first. The two TEXT columns use
            /// utf8mb4 and allow 16384 (16 × 1024) characters.
            /// </summary>
            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateCacheColumns3(ColumnsBuilder table)
            {
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddCacheTagKeys6(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheTags42", x => x.Id);
                // Cascade means deleting a row in AppCaches42 also deletes every tag row whose
                // CacheId points to it. The key needs AppCaches42 and its Id column to exist
                // already, so that table must be created before this one.
                table.ForeignKey(
                    name: "FK_AppCacheTags42_AppCaches42_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the sixteen tag-table columns in a fixed order, and the caller receives them
            /// by position. The first is a bigint identity filled by MySQL on insert. The text and
            /// blob columns cap at 16777216 (16 × 1024 × 1024) and are the only nullable ones apart
            /// from the five optional numbers.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateCacheTagColumns4(ColumnsBuilder table)
            {
                return new OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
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
