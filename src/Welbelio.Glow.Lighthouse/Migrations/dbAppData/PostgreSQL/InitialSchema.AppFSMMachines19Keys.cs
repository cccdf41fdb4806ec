/*
 * Adds the key constraints for the AppFSMMachines19 table in the initial PostgreSQL schema
 * migration. It sets a primary key on Id and a foreign key from BucketId to AppFSMBuckets19,
 * working on a create-table builder whose column tuple holds 24 column operations.
 */
#nullable disable

using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The builder must come from the table creation for AppFSMMachines19, because the
            /// lambdas select its Id and BucketId columns.
            /// </summary>
            internal void ConfigureTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<ColumnBuilderTuple2<
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The primary key is the single Id column.
                table.PrimaryKey("PK_AppFSMMachines19", x => x.Id);
                // Because of cascade delete, removing an AppFSMBuckets19 row also deletes every
                // machine row whose BucketId references it.
                table.ForeignKey(
                    name: "FK_AppFSMMachines19_AppFSMBuckets19_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets19",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
