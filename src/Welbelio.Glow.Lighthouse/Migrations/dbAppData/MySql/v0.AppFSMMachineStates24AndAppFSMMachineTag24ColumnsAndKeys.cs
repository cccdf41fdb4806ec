namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class v0 : Migration
    {
        #region Private classes

        private sealed partial class ColumnDefinitions
        {
            #region Internal methods

            /// <summary>
            /// This adds the key and foreign key to the states table. AppFSMMachines24 must already
            /// exist when this table is created, or the constraint cannot be added.
            /// </summary>
            internal void ConfigureMachineStateKeys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
                // Only Id identifies a state row. FSMId is a plain foreign key, not part of the
                // key.
                table.PrimaryKey("PK_AppFSMMachineStates24", x => x.Id);
                // Deleting a machine deletes all of its states. NoAction on update means a
                // machine's Id cannot change while states still reference it.
                table.ForeignKey(name: "FK_AppFSMMachineStates24_AppFSMMachines24_FSMId", column: x => x.FSMId, principalTable: "AppFSMMachines24", principalColumn: "Id", onUpdate: ReferentialAction.NoAction, onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The three columns are passed by position, so their order decides which row member
            /// each becomes. char(36) holds a Guid's hyphenated text form (32 hex digits plus 4
            /// hyphens), and the ascii collation keeps it one byte per character. The text column
            /// is utf8mb4 so it can store any Unicode character, including 4-byte ones.
            /// </summary>
            internal MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildMachineStateColumns4(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true).Annotation("MySql:CharSet", "utf8mb4"));

            /// <summary>
            /// Both AppFSMMachines24 and AppFSMBucketTags24 must exist before this link table is
            /// created.
            /// </summary>
            internal void ConfigureMachineTagKeys3(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
                // The composite key allows one link per machine and tag pair, so inserting the
                // same pair twice fails. FSMId comes first, so this key's index also covers
                // lookups by machine.
                table.PrimaryKey("PK_AppFSMMachineTag24", x => new
                {
                    x.FSMId,
                    x.TagId
                });
                // Deleting a tag removes its links, so no link row outlives either side.
                table.ForeignKey(name: "FK_AppFSMMachineTag24_AppFSMBucketTags24_TagId", column: x => x.TagId, principalTable: "AppFSMBucketTags24", principalColumn: "Id", onUpdate: ReferentialAction.NoAction, onDelete: ReferentialAction.Cascade);
                table.ForeignKey(name: "FK_AppFSMMachineTag24_AppFSMMachines24_FSMId", column: x => x.FSMId, principalTable: "AppFSMMachines24", principalColumn: "Id", onUpdate: ReferentialAction.NoAction, onDelete: ReferentialAction.Cascade);
            }

            #endregion
        }

        #endregion
    }
}
