/*
 * Defines eighteen SQL Server column operations through an Entity Framework Core ColumnsBuilder
 * and returns them together in one MachineStateRow value. Each table.Column call adds one column
 * operation with an explicit store type and nullability. The operations are passed to the
 * MachineStateRow constructor in the order they are declared here, so that order decides which
 * column fills which type argument.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The return type has eighteen ColumnOperation type arguments, one per column built
            /// below, so adding or removing a column means changing this signature and the
            /// constructor call together.
            /// </summary>
            internal MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                                     ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                                     ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns44(ColumnsBuilder table)
            {
                // The SqlServer:Identity annotation with "1, 1" makes this bigint an identity
                // column starting at 1 and increasing by 1, so the database supplies its values.
                ColumnOperation id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnOperation uuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                ColumnOperation int1 = table.Column<int>(type: "int", nullable: false);
                ColumnOperation int2 = table.Column<int>(type: "int", nullable: false);
                ColumnOperation bit1 = table.Column<bool>(type: "bit", nullable: false);
                ColumnOperation int3 = table.Column<int>(type: "int", nullable: false);
                ColumnOperation int4 = table.Column<int>(type: "int", nullable: false);
                // The string and binary columns are the only nullable ones; every int, bit, bigint
                // and uniqueidentifier column is declared non-nullable.
                ColumnOperation text32 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                ColumnOperation int5 = table.Column<int>(type: "int", nullable: false);
                ColumnOperation text1024 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                ColumnOperation int6 = table.Column<int>(type: "int", nullable: false);
                // The explicit type string is nvarchar(max), so maxLength 262144 is recorded on
                // the operation rather than written as an nvarchar length.
                ColumnOperation textMax1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                ColumnOperation textMax2 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                // Likewise, varbinary(max) is the store type here, and maxLength 16777216 is
                // stored as metadata.
                ColumnOperation binary1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                ColumnOperation binary2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                ColumnOperation int7 = table.Column<int>(type: "int", nullable: false);
                ColumnOperation long1 = table.Column<long>(type: "bigint", nullable: false);

                // The eighteenth column, a non-nullable bigint, is created inline as the last
                // constructor argument rather than through a named local.
                return new MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                                           ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                                           ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    id, uuid, int1, int2, bit1, int3, int4, text32, int5, text1024, int6, textMax1, textMax2, binary1, binary2, int7, long1,
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
