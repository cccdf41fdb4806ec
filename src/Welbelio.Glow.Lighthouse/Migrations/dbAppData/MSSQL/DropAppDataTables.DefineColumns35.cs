/*
 * Describes the columns of one SQL Server table for an Entity Framework Core migration as an
 * ordered set of eighteen column builders. The nested ColumnDefinitions class supplies this set
 * through DefineColumns35, which creates every builder from the ColumnsBuilder it is given and
 * passes them into a MachineStateRow in a fixed order.
 */
#nullable disable
#pragma warning disable CA1510
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each table.Column call registers an AddColumnOperation with an explicit SQL Server
            /// store type, and the builders are passed by position, so reordering them changes
            /// which slot each column fills. The first column is a bigint identity with seed 1 and
            /// increment 1. Calls that omit nullable stay NOT NULL, while the string and byte-array
            /// columns are marked nullable. The nvarchar(max) and varbinary(max) columns still
            /// carry maxLength facets of 262144 and 16777216.
            /// </summary>
            internal MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns35(ColumnsBuilder table) => new MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<long>("bigint").Annotation("SqlServer:Identity", "1, 1"), table.Column<Guid>("uniqueidentifier"), table.Column<int>("int"), table.Column<int>("int"), table.Column<bool>("bit"), table.Column<int>("int"), table.Column<int>("int"), table.Column<string>("nvarchar(32)", maxLength: 32, nullable: true), table.Column<int>("int"), table.Column<string>("nvarchar(1024)", maxLength: 1024, nullable: true), table.Column<int>("int"), table.Column<string>("nvarchar(max)", maxLength: 262144, nullable: true), table.Column<string>("nvarchar(max)", maxLength: 262144, nullable: true), table.Column<byte[]>("varbinary(max)", maxLength: 16777216, nullable: true), table.Column<byte[]>("varbinary(max)", maxLength: 16777216, nullable: true), table.Column<int>("int"), table.Column<long>("bigint"), table.Column<long>("bigint"));
        }
    }
}
