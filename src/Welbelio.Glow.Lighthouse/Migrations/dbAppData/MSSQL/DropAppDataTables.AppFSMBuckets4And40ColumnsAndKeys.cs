/*
 * Defines the column layout and primary keys for the bucket tables created by a SQL Server
 * migration. DefineBucketColumns6 builds the eleven column operations and packs them into the
 * BucketColumns tuple. That tuple then types the CreateTableBuilder that both key methods receive.
 * The two key methods differ only in constraint name, so both tables can share one column layout.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using BucketColumns = global::OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Puts the PK_AppFSMBuckets4 constraint on the Id member of the column set, which
            /// exists only because DefineBucketColumns6 supplied the columns that typed this
            /// builder.
            /// </summary>
            internal void ConfigurePrimaryKey4(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets4", x => x.Id);
            }

            /// <summary>
            /// Returns the columns by position, so the constructor argument order fixes which
            /// builder lands in which slot of the tuple; reordering the arguments silently remaps
            /// the columns.
            /// </summary>
            internal BucketColumns DefineBucketColumns6(ColumnsBuilder table)
            {
                // Identity "1, 1" means seed 1 and step 1: the first row gets Id 1, the next gets
                // 2, and so on.
                var idColumn = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");

                var firstText = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);

                var secondText = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);

                var thirdText = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);

                // The explicit SQL type is nvarchar(max), while the operation also carries a 4096
                // max length.
                var longText = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);

                var optionalNumber = table.Column<long>(type: "bigint", nullable: true);

                var unboundedText = table.Column<string>(type: "nvarchar(max)", nullable: true);

                // At 2 bytes per character, 450 characters is 900 bytes, a common bound for SQL
                // Server index keys.
                var indexedText = table.Column<string>(type: "nvarchar(450)", nullable: true);

                // This column and both bit columns are non-nullable with no default given here, so
                // every insert must supply a value.
                var intValue = table.Column<int>(type: "int", nullable: false);

                var firstFlag = table.Column<bool>(type: "bit", nullable: false);

                var secondFlag = table.Column<bool>(type: "bit", nullable: false);

                return new BucketColumns(idColumn, firstText, secondText, thirdText, longText, optionalNumber, unboundedText, indexedText, intValue, firstFlag, secondFlag);
            }

            /// <summary>
            /// Same key shape as ConfigurePrimaryKey4, but it names the constraint
            /// PK_AppFSMBuckets40 for the second table.
            /// </summary>
            internal void ConfigureAltPrimaryKey(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets40", x => x.Id);
            }
        }
    }
}
