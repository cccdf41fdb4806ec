/*
 * Supplies pieces of a SQL Server EF Core migration for two cache tables that both hang off
 * AppCaches2. One method returns four column builders for a table's columns. Two others add a
 * primary key on Id and a cascading foreign key from CacheId to AppCaches2.Id. The key methods
 * need a CreateTableBuilder whose column object already exposes Id and CacheId, so they run once
 * the columns are defined.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddEntryKeys(CreateTableBuilder<OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The lambdas only pick the Id and CacheId columns for the key operations, so the
                // builder's column type must have members with those names.
                table.PrimaryKey("PK_AppCacheEntries2", x => x.Id);
                // With Cascade, deleting a row in AppCaches2 also deletes the rows here that point
                // to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries2_AppCaches2_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineEntryColumns4(ColumnsBuilder table)
            {
                // The first bigint is an identity starting at 1 and stepping by 1, and the second
                // bigint is required. Both strings allow null, and their store type stays
                // nvarchar(max) even with maxLength 16384.
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddTagKeys(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // Uses the same key pattern as the entries table, with its own constraint names
                // and cascade from AppCaches2.
                table.PrimaryKey("PK_AppCacheTags2", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppCacheTags2_AppCaches2_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
