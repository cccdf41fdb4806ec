/*
 * Supplies the column set and primary-key steps for two SQL Server bucket tables with identical
 * layouts. BuildBucketColumns8 builds eleven column operations in a fixed order and packs them
 * into the BucketColumns tuple. The table builder typed on that tuple is then passed to
 * ApplyBucketPrimaryKey or ApplyBucketPrimaryKeyV7, which differ only in the constraint name.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using BucketColumns = OperationBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ApplyBucketPrimaryKey(CreateTableBuilder<BucketColumns> table)
            {
                // Keys the table on its Id member; each table needs its own constraint name
                // because SQL Server requires constraint names to be unique within a schema.
                table.PrimaryKey("PK_AppFSMBuckets6", x => x.Id);
            }

            internal BucketColumns BuildBucketColumns8(ColumnsBuilder table)
            {
                // Arguments are positional, so moving one changes which tuple member it fills. The
                // identity annotation "1, 1" means seed 1 and increment 1, so new rows get 1, 2, 3
                // and so on.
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

            internal void ApplyBucketPrimaryKeyV7(CreateTableBuilder<BucketColumns> table)
            {
                // Uses the same Id key as ApplyBucketPrimaryKey under the second table's name, so
                // one column set can build both tables.
                table.PrimaryKey("PK_AppFSMBuckets7", x => x.Id);
            }
        }
    }
}
