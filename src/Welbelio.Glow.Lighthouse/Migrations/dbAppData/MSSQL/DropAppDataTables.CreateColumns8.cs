/*
 * Builds the column set for one SQL Server table inside an EF Core migration. A single method
 * turns a ColumnsBuilder into eighteen add-column builders, in a fixed order, and packs them into
 * one MachineStateRow. Each builder fixes a column's CLR type, store type, length and nullability.
 */
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The table's ColumnsBuilder is passed in and the MachineStateRow comes back out. The
            /// return type names all eighteen builders, so each column keeps its own strongly typed
            /// OperationBuilder. No column is given a name argument here.
            /// </summary>
            internal MachineStateRow<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> CreateColumns8(ColumnsBuilder table)
            {
                // Arguments are positional, so moving one shifts every later column onto a
                // different constructor slot. The first bigint carries the SqlServer:Identity
                // annotation "1, 1", which makes it an identity column with seed 1 and step 1.
                // Every int, bigint, bit and uniqueidentifier column is non-nullable, while every
                // string and byte[] column allows null. For the nvarchar(max) and varbinary(max)
                // columns, the store type is already unbounded, so maxLength (262144 characters,
                // 16777216 bytes) only records a limit in the operation's metadata.
                return new MachineStateRow<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
