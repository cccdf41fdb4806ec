/*
 * Builds part of an Entity Framework Core migration for PostgreSQL: it defines one three-column
 * row layout and adds keys and foreign keys to two table builders. CreateMachineStatesTable2 and
 * CreateMachineTagTable2 take a table builder whose row type already carries the columns and only
 * attach constraints to it. BuildSharedColumns produces columns in exactly the row shape that
 * CreateMachineTagTable2 receives, so it can serve as the column definition for that table. Each
 * foreign key cascades, so deleting a parent row also removes its dependent rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
public partial class InitialSchema : Migration
{
private sealed partial class ColumnDefinitions
{
/// <summary>
/// Adds constraints to a table whose columns are already defined by the row type. The key names the
/// Id column and the link names the FSMId column, so both must exist on that row.
/// </summary>
internal void CreateMachineStatesTable2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
{
// The database creates the constraint under this exact name, so a later drop or rename has to use
// the same string.
table.PrimaryKey("PK_AppFSMMachineStates11", x => x.Id);

// Because of the cascade, deleting a row in AppFSMMachines11 also deletes every state row whose
// FSMId holds that row's Id.
table.ForeignKey("FK_AppFSMMachineStates11_AppFSMMachines11_FSMId", x => x.FSMId, principalTable: "AppFSMMachines11", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
}
/// <summary>
/// Returns three column definitions in constructor order: a non-null uuid, a non-null bigint and a
/// nullable bounded string.
/// </summary>
internal global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildSharedColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
{
// The type text and maxLength both give 16384, and they must stay in agreement. PostgreSQL rejects
// strings longer than 16384 characters, while null is accepted in this column only.
return new global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<System.Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
}
/// <summary>
/// Attaches a composite key and two cascading links, turning the table into a join between machines
/// and bucket tags.
/// </summary>
internal void CreateMachineTagTable2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
{
// The composite key allows each (FSMId, TagId) pair only once. Inserting machine A with tag T a
// second time fails, but A with a different tag succeeds.
table.PrimaryKey("PK_AppFSMMachineTag11", x => new { x.FSMId, x.TagId });

// Deleting a bucket tag removes every link row that points to it. The machine rows themselves are
// not affected.
table.ForeignKey("FK_AppFSMMachineTag11_AppFSMBucketTags11_TagId", x => x.TagId, principalTable: "AppFSMBucketTags11", principalColumn: "Id", onDelete: ReferentialAction.Cascade);

// Deleting a machine removes all of its tag links, but the tags it was linked to stay in place.
table.ForeignKey("FK_AppFSMMachineTag11_AppFSMMachines11_FSMId", x => x.FSMId, principalTable: "AppFSMMachines11", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
}
}
}
}
