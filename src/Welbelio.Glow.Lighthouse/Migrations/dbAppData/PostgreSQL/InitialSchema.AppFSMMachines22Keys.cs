/*
 * Adds the primary key and the bucket foreign key to the AppFSMMachines22 table that an EF Core
 * migration creates in PostgreSQL.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration {
    private sealed partial class ColumnDefinitions {
        /// <summary>
        /// Takes the table builder whose columns are already declared, so Id and BucketId can be
        /// chosen from the column tuple by lambda.
        /// </summary>
        internal void BuildMachinesTable7(CreateTableBuilder<ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table) {
            // Id is the only key column.
            table.PrimaryKey("PK_AppFSMMachines22", x => x.Id);
            // Cascade means deleting an AppFSMBuckets22 row also deletes every machine row whose
            // BucketId points to it.
            table.ForeignKey(
                name: "FK_AppFSMMachines22_AppFSMBuckets22_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets22",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
