/*
 * Builds the column and key definitions for SQL Server tables inside an EF Core migration.
 * BuildIdentityColumns returns four column operations, and ConfigureTableKeys takes a table
 * builder whose type argument is that same four-item tuple, so the two fit one table definition.
 * BuildAllColumns separately returns sixteen column operations for a wider table shape.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each builder call adds an AddColumnOperation to the table; the returned tuple keeps
            /// those operations so later key lambdas can point at them.
            /// </summary>
            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildIdentityColumns(ColumnsBuilder table)
            {
                // SQL Server identity "1, 1" means seed 1 and step 1, so the database numbers rows
                // from 1 upward and inserts must not supply this value.
                var id = table.Column<long>(type: "bigint", nullable: false)
                              .Annotation("SqlServer:Identity", "1, 1");
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                // The explicit type text sets the SQL type to nvarchar(max), and maxLength 16384
                // is recorded on the operation alongside it.
                var third = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                var fourth = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(id, cacheId, third, fourth);
            }

            /// <summary>
            /// Only works on a builder over the four-column tuple, so the Id and CacheId members
            /// picked by the lambdas are checked at compile time.
            /// </summary>
            internal void ConfigureTableKeys(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags15", x => x.Id);
                // Cascade means deleting a row in AppCaches15 also deletes every AppCacheTags15
                // row whose CacheId matches its Id.
                table.ForeignKey(
                            name: "FK_AppCacheTags15_AppCaches15_CacheId",
                            column: x => x.CacheId,
                            principalTable: "AppCaches15",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade
                );
            }

            /// <summary>
            /// Column nullability follows a fixed order: columns 1–8 and 14–16 are required except
            /// the text and binary columns 3, 7 and 8, while 9–13 accept null.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildAllColumns(ColumnsBuilder table)
            {
                // Same identity setup as in BuildIdentityColumns: seed 1, step 1.
                var column1 = table.Column<long>(type: "bigint", nullable: false)
                                   .Annotation("SqlServer:Identity", "1, 1");
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                var column6 = table.Column<long>(type: "bigint", nullable: false);
                var column7 = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true);
                // varbinary(max) holds raw bytes, with maxLength 16777216 recorded like the text
                // column above it.
                var column8 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column9 = table.Column<long>(type: "bigint", nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: true);
                var column11 = table.Column<int>(type: "int", nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                var column14 = table.Column<long>(type: "bigint", nullable: false);
                // Both datetime2 columns are non-nullable, so every insert must supply them.
                var column15 = table.Column<DateTime>(type: "datetime2", nullable: false);
                var column16 = table.Column<DateTime>(type: "datetime2", nullable: false);
                return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16);
            }
        }
    }
}
