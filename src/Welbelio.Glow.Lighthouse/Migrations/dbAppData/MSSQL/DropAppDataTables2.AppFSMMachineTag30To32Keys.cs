/*
 * Sets up the keys of three link tables, each pairing a machine with a tag, for the numbered sets
 * 30, 31 and 32. Each method takes a table builder whose columns already come from MachineTagRow
 * and adds a composite primary key and two foreign keys to it. Only the numeric suffix in the
 * constraint and table names changes from one method to the next. The referenced machine and
 * bucket tag tables must exist before the create-table operation runs, or SQL Server rejects the
 * foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Adds constraints only. The FSMId and TagId columns come from the builder passed in,
            /// so they must already be defined on it.
            /// </summary>
            internal void CreateMachineTag30Table(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
              // A key on the pair lets one machine carry many tags and one tag belong to many
              // machines, but each pairing only once. With FSMId 5, rows (5,7) and (5,8) are both
              // accepted, while a second (5,7) is rejected.
              table.PrimaryKey("PK_AppFSMMachineTag30", x => new
              {
                FSMId = x.FSMId,
                TagId = x.TagId
              });
              // With cascade, deleting a row in AppFSMBucketTags30 also removes every link row
              // whose TagId points to it, so no link refers to a missing tag.
              table.ForeignKey("FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId", x => x.TagId, "AppFSMBucketTags30", "Id", onDelete: ReferentialAction.Cascade);
              // Deleting a machine likewise removes its tag links, so a link row lasts only as
              // long as both of its ends exist.
              table.ForeignKey("FK_AppFSMMachineTag30_AppFSMMachines30_FSMId", x => x.FSMId, "AppFSMMachines30", "Id", onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Same constraint layout as the set-30 method, with suffix 31 on every name and
            /// referenced table. Change all three methods together.
            /// </summary>
            internal void CreateMachineTag31Table(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
              table.PrimaryKey("PK_AppFSMMachineTag31", x => new
              {
                FSMId = x.FSMId,
                TagId = x.TagId
              });
              table.ForeignKey("FK_AppFSMMachineTag31_AppFSMBucketTags31_TagId", x => x.TagId, "AppFSMBucketTags31", "Id", onDelete: ReferentialAction.Cascade);
              table.ForeignKey("FK_AppFSMMachineTag31_AppFSMMachines31_FSMId", x => x.FSMId, "AppFSMMachines31", "Id", onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Set-32 counterpart. SQL Server requires constraint names to be unique within a
            /// schema, which is why every name carries its suffix.
            /// </summary>
            internal void CreateMachineTag32Table(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
              table.PrimaryKey("PK_AppFSMMachineTag32", x => new
              {
                FSMId = x.FSMId,
                TagId = x.TagId
              });
              table.ForeignKey("FK_AppFSMMachineTag32_AppFSMBucketTags32_TagId", x => x.TagId, "AppFSMBucketTags32", "Id", onDelete: ReferentialAction.Cascade);
              table.ForeignKey("FK_AppFSMMachineTag32_AppFSMMachines32_FSMId", x => x.FSMId, "AppFSMMachines32", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
