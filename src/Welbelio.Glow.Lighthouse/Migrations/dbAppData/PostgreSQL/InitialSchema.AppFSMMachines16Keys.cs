/*
 * Adds the key constraints to the AppFSMMachines16 table as it is created in the PostgreSQL
 * migration: a primary key on Id and a foreign key from BucketId to AppFSMBuckets16.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The builder's column type holds 24 column operations, and the key lambdas below
            /// select its Id and BucketId members.
            /// </summary>
            internal void BuildMachinesTable5(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                    // Makes Id the primary key under the constraint name PK_AppFSMMachines16.
                    table.PrimaryKey("PK_AppFSMMachines16", x => x.Id);
                    // With cascade delete, removing an AppFSMBuckets16 row also removes every
                    // machine row whose BucketId matches it. PostgreSQL needs AppFSMBuckets16 to
                    // exist before this constraint is created.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines16_AppFSMBuckets16_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
