/*
 * Sets the primary key and the bucket foreign key on the AppFSMMachines12 table while a migration
 * creates it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The columns come in as a generic tuple of add-column builders, and the key lambdas
            /// below pick columns through it, so Id and BucketId must be members of that tuple
            /// type.
            /// </summary>
            internal void BuildMachinesTable3(CreateTableBuilder<ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // Id alone forms the primary key, so every machine row needs a distinct, non-null
                // Id.
                table.PrimaryKey("PK_AppFSMMachines12", x => x.Id);
                // Each BucketId must match an existing Id in AppFSMBuckets12, and deleting a
                // bucket makes the database delete its machines too.
                table.ForeignKey("FK_AppFSMMachines12_AppFSMBuckets12_BucketId", x => x.BucketId, "AppFSMBuckets12", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
