/*
 * Adds key constraints to a table being created through an Entity Framework Core migration for SQL
 * Server. A nested method receives the create-table builder, whose generic column tuple already
 * carries the table's column operations, and attaches a primary key on Id and a foreign key from
 * BucketId to AppFSMBuckets9. The method adds no columns of its own, so the caller must first
 * build the table with a column tuple that exposes Id and BucketId, and then pass that same
 * builder here.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL {
    using System;
    
    public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration {
        
        private sealed partial class ColumnDefinitions {
            
            /// <summary>
            /// Returns nothing and mutates the builder it is given, so both constraints join the
            /// same create-table operation the caller is assembling. Each lambda selects a column
            /// from the tuple by member, so renaming a tuple member or its column changes which
            /// column the constraint targets.
            /// </summary>
            internal void CreateAppFsmMachines(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<ColumnBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
                // The key name is a fixed string rather than one derived from the table, so any
                // later migration that drops or renames this primary key must use exactly this
                // name.
                table.PrimaryKey("PK_AppFSMMachines9", x => x.Id);
                // With Cascade, deleting a row in AppFSMBuckets9 also deletes every row here whose
                // BucketId refers to it. AppFSMBuckets9 and its Id column must already exist when
                // this table is created, or the constraint cannot be added.
                table.ForeignKey(
                            name: "FK_AppFSMMachines9_AppFSMBuckets9_BucketId",
                            column: x => x.BucketId,
                            principalTable: "AppFSMBuckets9",
                            principalColumn: "Id",
                            onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
