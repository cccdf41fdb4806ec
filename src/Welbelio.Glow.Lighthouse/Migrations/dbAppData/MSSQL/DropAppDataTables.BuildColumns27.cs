/*
 * Builds the definitions for an eighteen-column SQL Server table through Entity Framework Core's
 * column builder and returns them together in a MachineStateRow. Each Column call only describes
 * an add-column operation. Nothing reaches the database until the migration runs.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns27(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" makes SQL Server generate this key, starting at 1
                // and stepping by 1, so inserts leave it out.
                var idColumn = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var guidColumn = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var intColumn1 = table.Column<int>(type: "int", nullable: false);
                var intColumn2 = table.Column<int>(type: "int", nullable: false);
                var flagColumn = table.Column<bool>(type: "bit", nullable: false);
                var intColumn3 = table.Column<int>(type: "int", nullable: false);
                var intColumn4 = table.Column<int>(type: "int", nullable: false);
                // Nullable with a 32-character limit. Strings longer than 32 characters are
                // rejected by the database, while null is allowed.
                var shortTextColumn = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var intColumn5 = table.Column<int>(type: "int", nullable: false);
                var textColumn = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var intColumn6 = table.Column<int>(type: "int", nullable: false);
                // The explicit type creates the column as nvarchar(max). The maxLength of 262144
                // is carried on the operation alongside that type and does not change it.
                var longTextColumn1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var longTextColumn2 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                // The same pattern holds for binary data: the stored type is varbinary(max), with
                // 16777216 recorded as the operation's maxLength.
                var binaryColumn1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var binaryColumn2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var intColumn7 = table.Column<int>(type: "int", nullable: false);
                var longColumn1 = table.Column<long>(type: "bigint", nullable: false);
                var longColumn2 = table.Column<long>(type: "bigint", nullable: false);

                // All eighteen arguments share the ColumnOp type, so the compiler cannot catch a
                // reordering here. Swapping two variables would silently attach a definition to
                // the wrong position in the returned row.
                return new MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    idColumn, guidColumn, intColumn1, intColumn2, flagColumn, intColumn3, intColumn4, shortTextColumn, intColumn5,
                    textColumn, intColumn6, longTextColumn1, longTextColumn2, binaryColumn1, binaryColumn2, intColumn7, longColumn1, longColumn2);
            }
        }
    }
}
