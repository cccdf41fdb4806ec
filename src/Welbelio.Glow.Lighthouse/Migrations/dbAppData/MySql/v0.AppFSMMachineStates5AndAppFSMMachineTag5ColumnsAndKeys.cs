/*
 * Helpers inside the migration define MySQL columns and constraints for a machine-state table and
 * a machine-tag link table. The column method returns a TagRow whose members the key method's
 * lambdas then select, so columns are defined before constraints on the same table builder. Both
 * tables are tied to AppFSMMachines5 by cascading foreign keys, and the link table is also tied to
 * AppFSMBucketTags5.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using StateRow = global::MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using TagRow = global::MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using TagKey = global::MachineTagKey<ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateKeys3(CreateTableBuilder<StateRow> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates5", x => x.Id);
                // Cascade means deleting a machine row also deletes every state row whose FSMId
                // points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates5_AppFSMMachines5_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagRow DefineStateColumns7(ColumnsBuilder table)
            {
                // Arguments are positional and must follow the TagRow constructor order: a
                // non-null GUID stored as 36-character ASCII text, a non-null bigint, and nullable
                // utf8mb4 TEXT declared with max length 16384.
                return new TagRow(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddMachineTagKeys3(CreateTableBuilder<TagRow> table)
            {
                // The composite key over FSMId then TagId lets a machine carry a given tag at most
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag5", x => new TagKey(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag5_AppFSMBucketTags5_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both foreign keys cascading, deleting either the tag or the machine removes
                // the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag5_AppFSMMachines5_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
