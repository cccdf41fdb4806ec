/*
 * Adds the primary key and a cascading foreign key to the machines table while an Entity Framework
 * Core migration creates it.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using MachineColumns = ColumnBuilderTuple2<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds constraints only; the x.Id and x.BucketId lambdas compile only because the
            /// 24-member column tuple exposes those properties.
            /// </summary>
            internal void BuildMachinesTable20(CreateTableBuilder<MachineColumns> t)
            {
                        // The key covers the single column Id.
                        t.PrimaryKey("PK_AppFSMMachines5", x => x.Id);
                        // Each BucketId must match an existing Id in AppFSMBuckets5, and Cascade
                        // makes deleting a bucket row also delete its machine rows.
                        t.ForeignKey(
                            name: "FK_AppFSMMachines5_AppFSMBuckets5_BucketId",
                            column: x => x.BucketId,
                            principalTable: "AppFSMBuckets5",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
