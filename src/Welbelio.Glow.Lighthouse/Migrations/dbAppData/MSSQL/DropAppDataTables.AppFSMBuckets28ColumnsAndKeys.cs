/*
 * Supplies the column and key definitions for one SQL Server table in an EF Core migration. Each
 * column builder takes the migration's ColumnsBuilder and returns one eleven-element BucketColumns
 * tuple, so the columns can be referenced by member later. AddPrimaryKey4 receives the
 * CreateTableBuilder typed on that same tuple and declares the key on its Id member. In EF Core's
 * CreateTable, the columns callback runs before the constraints callback, so a column builder must
 * supply the tuple before AddPrimaryKey4 can use it.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using BucketColumns = OperationBuilderTuple2<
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

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Arguments go into the tuple by position, so their order fixes which tuple member
            /// each column becomes. Moving one shifts every later member, including the member
            /// AddPrimaryKey4 keys on.
            /// </summary>
            internal BucketColumns BuildBucketColumns5(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" means seed 1 and increment 1: the first inserted
                // row gets 1 and the next gets 2. The nvarchar(450) column holds 450 two-byte
                // characters, which is 900 bytes and fits within SQL Server's index key size.
                return new BucketColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }

            /// <summary>
            /// Meant for the constraints callback of CreateTable, after the columns from
            /// BuildBucketColumns5 or BuildBucketColumnsAlt exist.
            /// </summary>
            internal void AddPrimaryKey4(CreateTableBuilder<BucketColumns> table)
            {
                // The key uses the fixed name PK_AppFSMBuckets28. SQL Server requires constraint
                // names to be unique within a schema, so reusing this name on another table there
                // would fail.
                table.PrimaryKey("PK_AppFSMBuckets28", x => x.Id);
            }

            /// <summary>
            /// Produces the same eleven columns, with the same types, lengths and nullability, as
            /// BuildBucketColumns5. A change made to one of these methods does not carry over to
            /// the other.
            /// </summary>
            internal BucketColumns BuildBucketColumnsAlt(ColumnsBuilder table)
            {
                // Only four columns are non-nullable: the identity key, the int and the two bit
                // columns. Every insert must give values for the int and bit columns, because none
                // of them has a default here.
                return new BucketColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }
        }
    }
}
