/*
 * Builds one fixed set of 24 column definitions for a SQL Server table through Entity Framework
 * Core's migration ColumnsBuilder. The definitions are returned together as a single value, not
 * added to a table here, so the caller decides where they are used. Every column gives an explicit
 * SQL Server store type, such as uniqueidentifier, bigint, int, bit, nvarchar or datetime2, so the
 * provider does not choose one from the CLR type. No column is given a name argument, so each one
 * is identified only by its position in the returned value.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : global::Microsoft.EntityFrameworkCore.Migrations.Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Returns the 24 column builders in declaration order, one per type argument, so position
        /// n of the result is the nth Column call below. Because each builder is created from the
        /// table argument passed in, that ColumnsBuilder must be the one for the table being
        /// defined. Reordering, adding or removing a column means changing both generic argument
        /// lists and any code that reads the result by position.
        /// </summary>
        internal global::ColumnBuilderTuple2<
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns46(ColumnsBuilder table)
        {
            // Fourteen columns are non-nullable and ten are nullable. For example, the Guid, the
            // bit flags and most bigint values require a value, while every string, three bigint
            // values and the final datetime2 allow null. For string columns, maxLength is given
            // alongside the store type.
            return new global::ColumnBuilderTuple2<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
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
