using Microsoft.EntityFrameworkCore.Migrations;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void DefineMachinesTable6(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<ColumnBuilderTuple2<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppFSMMachines35", x => x.Id);
            table.ForeignKey("FK_AppFSMMachines35_AppFSMBuckets35_BucketId", x => x.BucketId, principalTable: "AppFSMBuckets35", principalColumn: "Id", principalSchema: null, onUpdate: ReferentialAction.NoAction, onDelete: ReferentialAction.Cascade);
        }
    }
}
