/*
 * Supplies column and key definitions for a SQLite migration's create-table calls, as a helper
 * nested in the migration class. Each Build method declares columns on the given ColumnsBuilder
 * and returns their builders bundled in a tuple, which the caller can use as the table's column
 * shape. AddAppCacheKeys takes a create-table builder over the same four-builder tuple type that
 * BuildAppCacheColumns3 returns, so it sets keys on a table built from those columns.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares four columns in order: an autoincrement key, a required reference and two
            /// optional texts. The tuple keeps that order.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppCacheColumns3(ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation is meant to work together with the primary
                // key that AddAppCacheKeys puts on Id.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var cacheId = table.Column<long>(type: "INTEGER", nullable: false);
                // SQLite does not enforce declared TEXT lengths, so the 16384 limit is not checked
                // by the database itself.
                var first = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                var second = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, first, second);
            }

            internal void AddAppCacheKeys(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Both lambdas must name members of the tuple built from the column builders.
                table.PrimaryKey("PK_AppCacheTags28", x => x.Id);
                // Links CacheId to AppCaches28.Id with no schema. Changes to the parent key are
                // not propagated, but deleting a parent row also deletes its rows here.
                table.ForeignKey(
                    "FK_AppCacheTags28_AppCaches28_CacheId",
                    x => x.CacheId,
                    "AppCaches28",
                    "Id",
                    null,
                    ReferentialAction.NoAction,
                    ReferentialAction.Cascade);
            }

            /// <summary>
            /// Declares sixteen columns and returns their builders in declaration order, so
            /// reordering the lines changes which tuple slot each column fills.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppCacheTagColumns2(ColumnsBuilder table)
            {
                var column1 = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var column2 = table.Column<long>(type: "INTEGER", nullable: false);
                var column3 = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                var column5 = table.Column<int>(type: "INTEGER", nullable: false);
                var column6 = table.Column<long>(type: "INTEGER", nullable: false);
                // This column and the BLOB column below both allow null.
                var column7 = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true);
                var column8 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                // Columns 9 through 13 are nullable, unlike the required numeric columns around
                // them.
                var column9 = table.Column<long>(type: "INTEGER", nullable: true);
                var column10 = table.Column<int>(type: "INTEGER", nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: true);
                var column12 = table.Column<long>(type: "INTEGER", nullable: true);
                var column13 = table.Column<long>(type: "INTEGER", nullable: true);
                var column14 = table.Column<long>(type: "INTEGER", nullable: false);
                // EF Core's SQLite provider stores DateTime values as TEXT, so these two are
                // required text columns.
                var column15 = table.Column<DateTime>(type: "TEXT", nullable: false);
                var column16 = table.Column<DateTime>(type: "TEXT", nullable: false);
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16);
            }
        }
    }
}
