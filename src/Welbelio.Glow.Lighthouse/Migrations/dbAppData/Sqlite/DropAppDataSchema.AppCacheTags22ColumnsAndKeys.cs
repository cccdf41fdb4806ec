/*
 * Supplies SQLite column and key definitions for the DropAppDataSchema migration: one helper
 * builds the four columns of the AppCacheTags22 table, another adds its primary and foreign keys,
 * and a third builds a sixteen-column set. The column helpers return tuples of column builders,
 * and the key helper reads the Id and CacheId properties of that tuple type through lambdas, so
 * each key must name a property the tuple exposes.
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
            /// Returns four column builders in declaration order: an autoincrementing required
            /// 64-bit integer, a required 64-bit integer, and two nullable text columns capped at
            /// 16384 characters.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateCacheTagColumns(ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation makes SQLite emit AUTOINCREMENT, which
                // SQLite accepts only on an INTEGER PRIMARY KEY, so this column relies on the
                // primary key set in AddCacheTagKeys2.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void AddCacheTagKeys2(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The primary key has to be declared on the same table builder; without it, the
                // autoincrement column would not form a valid SQLite table.
                table.PrimaryKey("PK_AppCacheTags22", x => x.Id);
                // Cascade delete means that deleting a row in AppCaches22 also deletes every tag
                // row whose CacheId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags22_AppCaches22_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds sixteen columns in order; int and long values both map to SQLite INTEGER, and
            /// the text and blob payload columns are capped at 16777216.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateCacheColumns3(ColumnsBuilder table)
            {
                // The two DateTime columns use SQLite TEXT, since SQLite has no native date type.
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
