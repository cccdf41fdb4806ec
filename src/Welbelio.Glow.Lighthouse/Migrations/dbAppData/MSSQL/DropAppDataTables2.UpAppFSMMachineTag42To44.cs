/*
 * Creates three link tables, suffixed 42 to 44, that pair rows from AppFSMMachines with rows from
 * AppFSMBucketTags of the same suffix. Each table has only the two integer key columns, a
 * composite primary key over both, and two cascading foreign keys. The three definitions differ
 * only in the suffix, so a change to one normally belongs in all three.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        private void Up_21(MigrationBuilder migrationBuilder)
        {
            // The referenced AppFSMBucketTags42 and AppFSMMachines42 tables must already exist
            // when this runs, because SQL Server rejects a foreign key to a missing table.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag42",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine–tag pair appear once: a second row with
                    // FSMId 5 and TagId 7 is rejected, while FSMId 5 with TagId 8 is allowed.
                    table.PrimaryKey("PK_AppFSMMachineTag42", x => new { x.FSMId, x.TagId });
                    // Cascade delete removes a tag's link rows when the tag row is deleted, so no
                    // link points at a missing tag.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag42_AppFSMBucketTags42_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting a machine row deletes every link row carrying its Id.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag42_AppFSMMachines42_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The same shape as the 42 table, with both foreign keys pointing at the 43 tables.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag43",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag43", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag43_AppFSMBucketTags43_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag43_AppFSMMachines43_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The same shape again, with both foreign keys pointing at the 44 tables.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag44",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag44", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag44_AppFSMBucketTags44_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As in the other two tables, both foreign keys cascade, so deleting a parent
                    // row removes its links.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag44_AppFSMMachines44_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
