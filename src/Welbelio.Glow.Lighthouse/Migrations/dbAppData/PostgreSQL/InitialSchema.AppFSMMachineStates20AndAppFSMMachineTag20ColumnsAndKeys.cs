/*
 * Declares the PostgreSQL column and key layout for two tables in the initial schema: the machine
 * states table and the link table joining machines to bucket tags. The column builder returns a
 * typed row whose properties name the columns. Each key method receives that row through a
 * CreateTableBuilder and selects columns from it by property. All foreign keys cascade, so
 * deleting a referenced machine or tag also deletes the dependent rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStatesKeys(CreateTableBuilder<MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // Id alone identifies a state row; FSMId ties it to its owning machine.
                table.PrimaryKey("PK_AppFSMMachineStates20", x => x.Id);
                table.ForeignKey("FK_AppFSMMachineStates20_AppFSMMachines20_FSMId", x => x.FSMId, "AppFSMMachines20", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns in a fixed order and passes them to the row constructor in that
            /// same order.
            /// </summary>
            internal MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineMachineStatesColumns(ColumnsBuilder table)
            {
                OperationBuilder<AddColumnOperation> value = table.Column<Guid>(type: "uuid", nullable: false);
                OperationBuilder<AddColumnOperation> value2 = table.Column<long>(type: "bigint", nullable: false);
                // Passing the same limit as maxLength keeps the model metadata in step with the
                // character varying(16384) type text.
                Nullable<int> maxLength = new int?(16384);
                // Nullable, so this text column may be left empty, unlike the uuid and bigint
                // columns.
                OperationBuilder<AddColumnOperation> value3 = table.Column<string>(type: "character varying(16384)", maxLength: maxLength, nullable: true);
                return new MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(value, value2, value3);
            }

            internal void ConfigureMachineTagKeys(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key allows each (FSMId, TagId) pair only once, so a tag links to a
                // given machine at most once.
                table.PrimaryKey("PK_AppFSMMachineTag20", x => new { x.FSMId, x.TagId });
                // Deleting a bucket tag removes every link row that points to it.
                table.ForeignKey("FK_AppFSMMachineTag20_AppFSMBucketTags20_TagId", x => x.TagId, "AppFSMBucketTags20", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppFSMMachineTag20_AppFSMMachines20_FSMId", x => x.FSMId, "AppFSMMachines20", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
