/*
 * Defines one slice of a SQL Server table's columns for the DropAppDataTables migration, as part
 * of the nested ColumnDefinitions class. AddColumns2 takes the table's ColumnsBuilder and makes
 * one Column call per column. It passes each call an explicit SQL Server store type and
 * nullability, plus a maxLength for most text columns. It returns the 24 resulting builders
 * wrapped together in a single ColumnBuilderTuple2.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// No column call passes a name, so each column is identified only by its position. That
        /// position is its slot in the returned object, so reordering the arguments or the type
        /// parameters moves definitions between slots. The 24 type parameters must match the 24
        /// arguments one for one.
        /// </summary>
        internal ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> AddColumns2(ColumnsBuilder table)
        {
            // There are nullable bigint columns in slots 12, 13 and 20 and a nullable datetime2 in
            // the last slot. The Guid, int, bit and other bigint columns are non-nullable. The
            // text columns are nullable nvarchar, with lengths of 32, 256, 2048 or max.
            return new ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "nvarchar(max)", nullable: true),
                table.Column<bool>(type: "bit", nullable: false),
                table.Column<bool>(type: "bit", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<DateTime>(type: "datetime2", nullable: true));
        }
    }
}
