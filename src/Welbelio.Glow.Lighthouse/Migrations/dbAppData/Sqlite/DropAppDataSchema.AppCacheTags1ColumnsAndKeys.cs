/*
 * Builds the column and key definitions that this SQLite migration uses when it creates tables.
 * Each Define method calls Column on the given ColumnsBuilder once per column and wraps the
 * resulting builders, in a fixed order, in one tuple object. AddTagConstraints takes a
 * CreateTableBuilder over the same four-builder tuple type that DefineCacheColumns returns, and
 * adds the primary and foreign keys to it. Tuple slots are positional, so reordering the Column
 * calls changes which builder each slot holds.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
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
            /// Four columns: a non-null 64-bit INTEGER marked for SQLite autoincrement, a second
            /// non-null INTEGER, and two nullable TEXT columns capped at 16384 characters.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheColumns(ColumnsBuilder table)
            {
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void AddTagConstraints(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key and foreign key select tuple members by the Id and CacheId properties,
                // not by position.
                table.PrimaryKey("PK_AppCacheTags1", x => x.Id);
                // With Cascade, deleting a row in AppCaches1 also deletes every AppCacheTags1 row
                // whose CacheId holds that row's Id.
                table.ForeignKey(
                    "FK_AppCacheTags1_AppCaches1_CacheId",
                    x => x.CacheId,
                    principalTable: "AppCaches1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Sixteen columns. Both int and long map to SQLite INTEGER, and DateTime values are
            /// stored as TEXT. One TEXT column and one BLOB column are capped at 16777216, which is
            /// 2^24. Five INTEGER columns are nullable, while the first is autoincrement as in
            /// DefineCacheColumns.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppDataColumns2(ColumnsBuilder table)
            {
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false));
            }
        }
    }
}
