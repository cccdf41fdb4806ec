/*
 * Adds the primary key and a cascading foreign key to the AppFSMMachines14 table through the
 * create-table builder passed in by the migration.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

public partial class DropAppDataTables : Migration
{
    /// <summary>
    /// The builder's column set is typed as ColumnBuilderTuple2 over 24 column builders; only its
    /// Id and BucketId members are read here.
    /// </summary>
    private static void BuildMachinesTable5(
        CreateTableBuilder<ColumnBuilderTuple2<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
    {
        // The key lambda selects the Id column.
        table.PrimaryKey("PK_AppFSMMachines14", x => x.Id);
        // With Cascade, deleting a row in AppFSMBuckets14 also deletes each machine row whose
        // BucketId equals that row's Id.
        table.ForeignKey(
            name: "FK_AppFSMMachines14_AppFSMBuckets14_BucketId",
            column: x => x.BucketId,
            principalTable: "AppFSMBuckets14",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
    }
}
