using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using MachinesColumns = global::ColumnBuilderTuple2<
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Only adds the key constraints; the columns come from the table builder passed in.
            /// </summary>
            internal void ConfigureMachinesTable8(CreateTableBuilder<MachinesColumns> table)
            {
                // Id must be unique and non-null across all machine rows.
                table.PrimaryKey("PK_AppFSMMachines37", x => x.Id);
                // Deleting a row from AppFSMBuckets37 also deletes every machine whose BucketId
                // points to it, so machines never outlive their bucket. Inserting a BucketId that
                // matches no bucket Id is rejected.
                table.ForeignKey(
                    name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
