/*
 * Declares the columns of one SQLite table for the DropAppDataSchema migration and hands the
 * column builders back together in a single MachineStateRow. The caller supplies the
 * ColumnsBuilder, and each table.Column call produces one AddColumnOperation builder. The builders
 * are passed to the MachineStateRow constructor positionally, so their order is the only thing
 * that ties each builder to its slot.
 */
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns eighteen builders, all of the same ColumnBuilder type, so the compiler
            /// cannot catch two swapped arguments in the constructor call below.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_161(ColumnsBuilder table)
            {
                // The id is a non-null 64-bit INTEGER, and the Sqlite:Autoincrement annotation
                // asks the SQLite provider to make it an autoincrementing key.
                ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite has no native GUID type, so the Guid is stored as TEXT.
                ColumnBuilder guid = table.Column<Guid>(type: "TEXT", nullable: false);
                ColumnBuilder int1 = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder int2 = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite has no boolean type either, so the bool is declared as INTEGER.
                ColumnBuilder flag = table.Column<bool>(type: "INTEGER", nullable: false);
                ColumnBuilder int3 = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder int4 = table.Column<int>(type: "INTEGER", nullable: false);
                // The maxLength values (32, 1024 and 262144 here) are kept on the operation;
                // SQLite itself does not enforce lengths on TEXT columns.
                ColumnBuilder shortText = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                ColumnBuilder int5 = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder mediumText = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                ColumnBuilder int6 = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder longText1 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                ColumnBuilder longText2 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                // Both byte-array columns are nullable BLOBs with a maxLength of 16777216.
                ColumnBuilder blob1 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                ColumnBuilder blob2 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                ColumnBuilder int7 = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder long1 = table.Column<long>(type: "INTEGER", nullable: false);
                ColumnBuilder long2 = table.Column<long>(type: "INTEGER", nullable: false);
                // The argument order must match the declaration order above, from id through
                // long2.
                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    id, guid, int1, int2, flag, int3, int4, shortText, int5, mediumText, int6, longText1, longText2, blob1, blob2, int7, long1, long2);
            }
        }
    }
}
