/*
 * Describes, for SQL Server, the eighteen columns of one table in an Entity Framework Core
 * migration and hands them back bundled in a MachineStateRow. Each table.Column call only records
 * an add-column operation; nothing runs against the database here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The eighteen arguments reach the row in the order the columns are declared. Swapping
            /// two builders changes which column type sits in which position.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                     ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                     ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns37(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" means seed 1 and increment 1, so SQL Server
                // numbers inserted rows 1, 2, 3 and so on.
                var column01 = table.Column<long>(type: "bigint", nullable: false)
                                    .Annotation("SqlServer:Identity", "1, 1");
                var column02 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var column03 = table.Column<int>(type: "int", nullable: false);
                var column04 = table.Column<int>(type: "int", nullable: false);
                var column05 = table.Column<bool>(type: "bit", nullable: false);
                var column06 = table.Column<int>(type: "int", nullable: false);
                var column07 = table.Column<int>(type: "int", nullable: false);
                // The 32-character limit is stated both in the type string and as maxLength, so
                // the two agree.
                var column08 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column09 = table.Column<int>(type: "int", nullable: false);
                var column10 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column11 = table.Column<int>(type: "int", nullable: false);
                // The store type is nvarchar(max). The maxLength of 262144 (256 × 1024 characters)
                // is carried on the operation alongside it.
                var column12 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column13 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                // Like the text columns above, varbinary(max) carries a separate maxLength of
                // 16777216 bytes (16 × 1024 × 1024).
                var column14 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column15 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column16 = table.Column<int>(type: "int", nullable: false);
                // The last two columns are non-nullable 64-bit integers with no identity
                // annotation, so rows supply their values.
                var column17 = table.Column<long>(type: "bigint", nullable: false);
                var column18 = table.Column<long>(type: "bigint", nullable: false);

                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                           ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                           ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    column01, column02, column03, column04, column05, column06,
                    column07, column08, column09, column10, column11, column12,
                    column13, column14, column15, column16, column17, column18);
            }
        }
    }
}
