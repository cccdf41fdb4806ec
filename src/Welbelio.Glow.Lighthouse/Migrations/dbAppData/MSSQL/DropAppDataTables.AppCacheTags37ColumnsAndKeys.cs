/*
 * Builds the SQL Server column and key definitions for a cache-tag table and a cache table, as
 * helpers nested in a partial migration class. Each Define method turns a ColumnsBuilder into a
 * typed tuple of AddColumn builders, which is the shape EF Core's CreateTable expects for its
 * columns argument. ConfigureCacheTagKeys3 takes a CreateTableBuilder over the same four-column
 * tuple type, so its key lambdas can refer to the columns DefineCacheTagColumns3 produced.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the four tag-table columns in constructor order: an identity key, a required
            /// bigint, and two nullable nvarchar(max) columns. The explicit type string fixes the
            /// store type, and maxLength 16384 is also recorded on each column operation.
            /// </summary>
            internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineCacheTagColumns3(ColumnsBuilder table)
            {
                // Columns are passed by position, so this argument order must match
                // BuilderTuple4's constructor. ConfigureCacheTagKeys3 reaches the columns through
                // the tuple's Id and CacheId properties.
                return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureCacheTagKeys3(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags37", x => x.Id);
                // With cascade, deleting a row from AppCaches37 also deletes every AppCacheTags37
                // row whose CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheTags37_AppCaches37_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Defines sixteen cache-table columns, from an identity key to two required datetime2
            /// values.
            /// </summary>
            internal OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineCacheColumns6(ColumnsBuilder table)
            {
                // Only the first column is an identity. The nullable columns are positions 3, 7
                // and 8 (the string and binary payloads, each capped at 16777216) and 9 through
                // 13.
                return new OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
