/*
 * Sets the keys for two tag link tables, suffixes 48 and 49, on a CreateTable builder: each method
 * adds a composite primary key on FSMId and TagId and two cascading foreign keys. The caller must
 * pass a builder whose columns object exposes FSMId and TagId, because the key lambdas read those
 * properties.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        [Serializable]
        private sealed partial class CacheEntryTagTables
        {
            internal void BuildMachineTag48Table(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key allows many tags per machine and many machines per tag, but
                // rejects a repeated FSMId and TagId pair.
                table.PrimaryKey("PK_AppFSMMachineTag48", x => new { x.FSMId, x.TagId });
                // Deleting a row from AppFSMBucketTags48 also removes the link rows that point to
                // it, through the cascade.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMBucketTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The machine side cascades too, so a link row goes when either parent row is
                // deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMMachines48_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Mirrors the 48 method, with only the suffix changed in the table and constraint
            /// names.
            /// </summary>
            internal void BuildMachineTag49Table(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag49", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMBucketTags49_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMMachines49_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
