/*
 * Supplies the column layout and primary keys for two SQL Server bucket tables, AppFSMBuckets12
 * and AppFSMBuckets13, within the DropAppDataTables migration. AddBucketColumns turns a
 * ColumnsBuilder into a BucketColumns tuple of eleven column builders. The two Build methods each
 * take a CreateTableBuilder typed on that same tuple and declare one table's key. As a result, the
 * two tables share one column shape and differ here only in the key name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Declares the AppFSMBuckets12 primary key on the tuple's Id member. The name must differ
        /// from the one in BuildBuckets13Table because SQL Server requires constraint names to be
        /// unique within a schema.
        /// </summary>
        internal void BuildBuckets12Table(CreateTableBuilder<BucketColumns> table)
        {
            table.PrimaryKey("PK_AppFSMBuckets12", x => x.Id);
        }

        /// <summary>
        /// The builders are passed positionally to the BucketColumns constructor. Adding, removing
        /// or reordering a column therefore means changing the alias's eleven type arguments to
        /// match.
        /// </summary>
        internal BucketColumns AddBucketColumns(ColumnsBuilder table)
        {
            // The first column is a non-nullable bigint that SQL Server fills itself, starting at
            // 1 and stepping by 1. The nvarchar(450) width comes to 900 bytes at two bytes per
            // character, which is SQL Server's index key limit.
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
        /// Mirrors BuildBuckets12Table for AppFSMBuckets13, with its own distinct key name.
        /// </summary>
        internal void BuildBuckets13Table(CreateTableBuilder<BucketColumns> table)
        {
            table.PrimaryKey("PK_AppFSMBuckets13", x => x.Id);
        }
    }
}
