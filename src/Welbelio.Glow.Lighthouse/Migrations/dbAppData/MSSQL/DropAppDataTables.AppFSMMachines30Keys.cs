/*
 * Adds the key constraints for the AppFSMMachines30 table to a SQL Server create-table migration
 * step. ConfigureMachinesTable2 takes the CreateTableBuilder whose columns are already described
 * by a ColumnBuilderTuple2, where each member wraps an add-column operation. It then records a
 * primary key on Id and a foreign key from BucketId to AppFSMBuckets30.Id that cascades on delete.
 * Nothing touches the database here; the calls only attach constraint definitions to the builder,
 * and the migration emits them as SQL.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The long generic parameter has to match the column tuple type of the
            /// CreateTableBuilder exactly, because the key lambdas below are typed against that
            /// tuple. If a column is added to or removed from the table, this signature must change
            /// with it. The Id and BucketId members used below must also exist on the tuple, or the
            /// code will not compile. The method returns nothing and only mutates the builder it is
            /// given, so it must be called before that builder's create-table operation is turned
            /// into SQL.
            /// </summary>
            internal void ConfigureMachinesTable2(
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<
                    global::ColumnBuilderTuple2<
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >
                    >
                > table
            )
            {
                // The lambda selects the tuple member, and EF Core maps it to the column operation
                // created for that member, so the key covers whichever column that member defines.
                // Renaming the constraint string changes only the constraint name in the database,
                // not which column is keyed. Id must be non-nullable, because SQL Server rejects a
                // primary key on a nullable column.
                table.PrimaryKey("PK_AppFSMMachines30", x => x.Id);
                // The referenced column AppFSMBuckets30.Id must be a primary key or unique key
                // when this constraint is created, or SQL Server rejects it. That means the
                // AppFSMBuckets30 table has to exist first in the migration order. Cascade means
                // deleting one bucket row also deletes every AppFSMMachines30 row whose BucketId
                // equals that bucket's Id. For example, removing the bucket with Id 7 also removes
                // all machines with BucketId 7, with no separate cleanup step. A row whose
                // BucketId is null is not checked against the bucket table.
                table.ForeignKey(
                    name: "FK_AppFSMMachines30_AppFSMBuckets30_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade
                );
            }
        }
    }
}
