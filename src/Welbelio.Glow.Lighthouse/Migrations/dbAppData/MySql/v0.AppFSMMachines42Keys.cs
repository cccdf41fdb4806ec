using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds only the key and the foreign key. The columns come from the table builder
            /// passed in.
            /// </summary>
            internal void ConfigureMachinesTable10(
                CreateTableBuilder<global::ColumnBuilderTuple2<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key is Id alone, so each machine's Id must be unique and non-null.
                table.PrimaryKey("PK_AppFSMMachines42", x => x.Id);
                // Deleting a row in AppFSMBuckets42 also deletes every machine whose BucketId
                // matches its Id. Any non-null BucketId must match an existing bucket Id, so the
                // buckets table must exist before this constraint is created.
                table.ForeignKey(
                    name: "FK_AppFSMMachines42_AppFSMBuckets42_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
