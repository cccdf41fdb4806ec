/*
 * Supplies the key and column definitions that an Entity Framework Core migration uses to build
 * two SQLite tables: machine states and machine tags. The column method returns a three-column
 * row, and the tag-table method gives that row shape a composite key and two cascading foreign
 * keys. The state-table method adds a single-column primary key and one cascading foreign key.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable9(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates40", x => x.Id);
                // Cascade makes the database delete a machine's state rows when its
                // AppFSMMachines40 row is deleted.
                table.ForeignKey("FK_AppFSMMachineStates40_AppFSMMachines40_FSMId", x => x.FSMId, "AppFSMMachines40", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns12(ColumnsBuilder table)
            {
                // SQLite has no native GUID type, so the Guid column is stored as TEXT and the
                // long column as INTEGER; only the string column may be null, and its length is
                // capped at 16384.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable9(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key allows each FSMId and TagId pair only once, so a tag links to
                // a machine at most once.
                table.PrimaryKey("PK_AppFSMMachineTag40", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Both foreign keys cascade, so deleting either the tag or the machine removes the
                // link row.
                table.ForeignKey("FK_AppFSMMachineTag40_AppFSMBucketTags40_TagId", x => x.TagId, "AppFSMBucketTags40", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppFSMMachineTag40_AppFSMMachines40_FSMId", x => x.FSMId, "AppFSMMachines40", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
