/*
 * Builds SQLite column and key definitions for EF Core migration tables. One method describes four
 * columns: an autoincrement integer key, a required integer, and two nullable text columns capped
 * at 16384. A second method adds a primary key and a foreign key to that table, and a third
 * describes sixteen columns for a second table. The constraint method takes a builder typed over
 * the same four-column tuple the first method returns, so the two methods pair up for one table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildAppCacheTagColumns(ColumnsBuilder table)
        {
            // The argument order fixes which tuple slot each column fills, so the first slot is
            // the autoincrement key. No name argument is given, so each column's name comes from
            // its tuple member.
            return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
        }

        internal void BuildAppCacheTagConstraints(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
        {
            // The lambdas reach the tuple's Id and CacheId members, so those members must exist on
            // the column tuple type.
            table.PrimaryKey("PK_AppCacheTags5", x => x.Id);
            // The null principal schema leaves the schema unset; updates to AppCaches5.Id are not
            // propagated, while deleting that row deletes its tag rows.
            table.ForeignKey("FK_AppCacheTags5_AppCaches5_CacheId", x => x.CacheId, "AppCaches5", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
        }

        internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildAppCacheColumns_51(ColumnsBuilder table)
        {
            // SQLite has no date type, so both DateTime columns are stored as TEXT; the text and
            // BLOB columns allow up to 16777216.
            return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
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
