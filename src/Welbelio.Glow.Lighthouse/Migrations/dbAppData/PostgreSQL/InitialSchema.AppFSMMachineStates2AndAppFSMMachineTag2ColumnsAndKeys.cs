/*
 * Defines part of the PostgreSQL schema in an Entity Framework Core migration for the
 * AppFSMMachineStates2 and AppFSMMachineTag2 tables. The methods taking a CreateTableBuilder add
 * keys and foreign keys inside a table's constraints callback. DefineStateColumns3 takes a
 * ColumnsBuilder and builds the column set for the tag table's row type. Both tables reference
 * AppFSMMachines2 through FSMId with cascading deletes.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStatesTable3(CreateTableBuilder<MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // Id alone is the primary key, and the cascade means deleting an AppFSMMachines2
                // row also deletes every state row whose FSMId points to it.
                table.PrimaryKey("PK_AppFSMMachineStates2", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates2_AppFSMMachines2_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns in order: a non-null uuid, a non-null bigint and a nullable
            /// string capped at 16384 characters; MachineTagRow's constructor decides which
            /// property each becomes.
            /// </summary>
            internal MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineStateColumns3(ColumnsBuilder table)
            {
                return new MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<System.Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagTable3(CreateTableBuilder<MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The composite key on FSMId and TagId allows each machine and tag pair only once.
                table.PrimaryKey("PK_AppFSMMachineTag2", x => new MachineTagKey<AddColumnBuilder, AddColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a bucket tag removes the rows that link it to machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag2_AppFSMBucketTags2_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine likewise removes its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag2_AppFSMMachines2_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
