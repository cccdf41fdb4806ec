/*
 * Creates and removes a SQLite table of property types as one numbered step of a partial migration
 * class. Up_180 defines the table's columns, its primary key on guid, a foreign key from owner_id
 * back to the same table, and two indexes. Down_180 reverses the step by dropping the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_180(MigrationBuilder migrationBuilder)
        {
            // Column types follow the SQLite mapping used throughout: Guid, string and DateTime
            // values are stored as TEXT, and int, long and bool values as INTEGER. The maxLength
            // values are recorded on the columns, but the declared type stays plain TEXT. Columns
            // marked nullable: false must be given a value on every insert.
            migrationBuilder.CreateTable(
                name: "TCore_Property_Types",
                columns: table => new
                {
                    guid = table.Column<Guid>(type: "TEXT", nullable: false),
                    __id = table.Column<long>(type: "INTEGER", nullable: false),
                    __object_id_hash = table.Column<int>(type: "INTEGER", nullable: false),
                    __storage_id = table.Column<int>(type: "INTEGER", nullable: false),
                    dep_id = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    path = table.Column<long>(type: "INTEGER", nullable: false),
                    index = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    type = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    __storageProvider = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    storage_flags = table.Column<int>(type: "INTEGER", nullable: false),
                    __storageCommitMode = table.Column<long>(type: "INTEGER", nullable: true),
                    __storageReadOnly = table.Column<long>(type: "INTEGER", nullable: true),
                    __lastModified = table.Column<string>(type: "TEXT", nullable: true),
                    _locks = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_deleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    extInfo_descId = table.Column<long>(type: "INTEGER", nullable: false),
                    extInfo_sort = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    owner_id = table.Column<Guid>(type: "TEXT", nullable: false),
                    owner_type = table.Column<long>(type: "INTEGER", nullable: true),
                    behaviour = table.Column<long>(type: "INTEGER", nullable: false),
                    visibility = table.Column<long>(type: "INTEGER", nullable: false),
                    used_by = table.Column<long>(type: "INTEGER", nullable: false),
                    _datetime_value = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // guid is the key that owner_id points at, so each row's identity is its guid,
                    // not __id.
                    table.PrimaryKey("PK_TCore_Property_Types", x => x.guid);
                    // owner_id cannot be null, so each row must name an existing row of this same
                    // table as its owner. Deleting a row cascades to every row it owns, and from
                    // those to the rows they own, down the whole chain.
                    table.ForeignKey(
                        name: "FK_TCore_Property_Types_TCore_Property_Types_owner_id",
                        column: x => x.owner_id,
                        principalTable: "TCore_Property_Types",
                        principalColumn: "guid",
                        onDelete: ReferentialAction.Cascade);
                });

            // __id must be unique, so inserting a second row with the same __id value fails.
            migrationBuilder.CreateIndex(
                name: "IX_TCore_Property_Types___id",
                table: "TCore_Property_Types",
                column: "__id",
                unique: true);

            // This index is not unique, because many rows can share one owner. It speeds finding a
            // row's owned rows, including during cascaded deletes.
            migrationBuilder.CreateIndex(
                name: "IX_TCore_Property_Types_owner_id",
                table: "TCore_Property_Types",
                column: "owner_id");
        }

        /// <inheritdoc />
        private void Down_180(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and its foreign key, and every stored
            // row is lost.
            migrationBuilder.DropTable(
                name: "TCore_Property_Types");
        }
    }
}
