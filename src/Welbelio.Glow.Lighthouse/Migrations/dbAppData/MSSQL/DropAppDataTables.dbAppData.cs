/*
 * Builds the SQL Server column definitions used by the DropAppDataTables migration for the
 * dbAppData context. The nested ColumnDefinitions class has one method. It takes an Entity
 * Framework Core ColumnsBuilder and calls its Column method thirty times, once per column. It then
 * returns the resulting AddColumnOperation builders together in one OperationBuilderTuple4 value.
 * Each column fixes its CLR type, store type, optional maximum length and nullability. None is
 * given a name here, so each column is identified only by its place in the argument list.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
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
            /// <summary>
            /// Returns the thirty column builders in declaration order, and calling it has no
            /// effect beyond the builder calls it makes. Value-type columns are not nullable,
            /// except two bigint columns (the twenty-sixth and the last) that accept null. Every
            /// string and byte array column is nullable. Because the definitions are positional,
            /// inserting, removing or reordering one shifts every later column into a different
            /// slot of the tuple.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns_DropAppDataTables_dbAppData(ColumnsBuilder table)
            {
                // The explicit type argument sets the SQL Server store type, and maxLength is
                // recorded as separate column metadata. Several nvarchar(max) and varbinary(max)
                // columns therefore carry a length that the store type itself does not limit. The
                // first string column records 4096 and two others record 262144. The two byte
                // array columns record 16777216, which is 16 × 1024 × 1024. Bounded strings use
                // matching pairs such as nvarchar(32) with 32, nvarchar(256) with 256 and
                // nvarchar(1024) with 1024. Keep each type and length together when editing a
                // column, since changing one without the other leaves them out of step.
                return new OperationBuilderTuple4<
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                    ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(
                        type: "uniqueidentifier",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "nvarchar(max)",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "varbinary(max)",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<byte[]>(
                        type: "varbinary(max)",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<string>(
                        type: "nvarchar(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<string>(
                        type: "nvarchar(max)",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(max)",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(32)",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(32)",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(256)",
                        maxLength: 256,
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true));
            }
        }
    }
}
