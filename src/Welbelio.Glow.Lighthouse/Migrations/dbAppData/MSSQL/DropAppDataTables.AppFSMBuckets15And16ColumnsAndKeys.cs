/*
 * Supplies the shared column and key definitions for creating two bucket tables through EF Core's
 * migration builders. One method turns a ColumnsBuilder into an eleven-member tuple of column
 * builders. Two other methods declare a primary key on that tuple's Id member, one for table 15
 * and one for table 16. The column method's result is the column shape that a
 * CreateTableBuilder<BucketColumns> carries into either key method. The alias lists eleven
 * AddColumnOperation builders, so its arity must match the constructor call below exactly.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using BucketColumns = global::OperationBuilderTuple2<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Differs from the table 16 method only in the constraint name, so each table gets its
            /// own key name within the database.
            /// </summary>
            internal void AddBucketsPrimaryKey15(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets15", x => x.Id);
            }

            /// <summary>
            /// No column names are given here, so each argument's position alone decides which
            /// tuple member, and so which column, it becomes. Reordering the arguments silently
            /// swaps column types.
            /// </summary>
            internal BucketColumns BuildBucketColumns2(ColumnsBuilder table)
            {
                // In order, the columns are: a non-null bigint identity starting at 1 and stepping
                // by 1; three nullable nvarchar(1024) strings; an nvarchar(max) string capped at
                // 4096 by maxLength; a nullable bigint; an unbounded nvarchar(max); an
                // nvarchar(450), which at 900 bytes fits SQL Server's clustered index key limit; a
                // non-null int; and two non-null bit flags.
                return new BucketColumns(
                    table.Column<long>(
                        type: "bigint",
                        nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(
                        type: "nvarchar(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(max)",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(max)",
                        nullable: true),
                    table.Column<string>(
                        type: "nvarchar(450)",
                        nullable: true),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<bool>(
                        type: "bit",
                        nullable: false),
                    table.Column<bool>(
                        type: "bit",
                        nullable: false));
            }

            /// <summary>
            /// Uses the same Id member as the table 15 key but the name PK_AppFSMBuckets16.
            /// </summary>
            internal void AddBucketsPrimaryKey16(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets16", x => x.Id);
            }
        }
    }
}
