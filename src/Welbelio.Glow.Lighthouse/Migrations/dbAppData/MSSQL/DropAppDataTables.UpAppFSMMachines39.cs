/*
 * Creates the AppFSMMachines39 table on SQL Server as one step of this migration's Up work. It
 * adds a string primary key, a cascading foreign key to AppFSMBuckets39 through BucketId, and
 * single-column indexes on BucketId, Id and the three tick columns. The table must be created
 * before its indexes, since each CreateIndex names it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_221(MigrationBuilder migrationBuilder)
        {
            // Only the three tick columns accept NULL; every other column is required. The string
            // columns use a case-insensitive collation (the CI in Latin1_General_CI_AS), so values
            // that differ only in letter case compare as equal. LTriggers, LMachine and PMachine
            // take a length of int.MaxValue, the limit of the text and varbinary(max) types.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines39",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(250)", nullable: false)
                        .Annotation("Relational:Collation", "Latin1_General_CI_AS"),
                    Name = table.Column<string>(type: "varchar(250)", nullable: false)
                        .Annotation("Relational:Collation", "Latin1_General_CI_AS"),
                    PCount = table.Column<long>(type: "bigint", nullable: false),
                    CCount = table.Column<long>(type: "bigint", nullable: false),
                    GCount = table.Column<long>(type: "bigint", nullable: false),
                    PPointer = table.Column<long>(type: "bigint", nullable: false),
                    BFType = table.Column<int>(type: "int", nullable: false),
                    LStartupAddress = table.Column<long>(type: "bigint", nullable: false),
                    LStartupPayload = table.Column<string>(type: "varchar(250)", maxLength: 250, nullable: false)
                        .Annotation("Relational:Collation", "Latin1_General_CI_AS"),
                    LTriggers = table.Column<string>(type: "text", maxLength: 2147483647, nullable: false, collation: "Latin1_General_CI_AS"),
                    LMachine = table.Column<byte[]>(type: "varbinary(max)", maxLength: 2147483647, nullable: false),
                    PMachine = table.Column<byte[]>(type: "varbinary(max)", maxLength: 2147483647, nullable: false),
                    BucketId = table.Column<string>(type: "varchar(250)", nullable: false)
                        .Annotation("Relational:Collation", "Latin1_General_CI_AS"),
                    CreatedAtTicks = table.Column<long>(type: "bigint", nullable: true),
                    LastUpdatedTicks = table.Column<long>(type: "bigint", nullable: true),
                    DeletedAtTicks = table.Column<long>(type: "bigint", nullable: true),
                    AuthorId = table.Column<string>(type: "varchar(250)", nullable: false)
                        .Annotation("Relational:Collation", "Latin1_General_CI_AS")
                },
                constraints: table =>
                {
                    // Because Id uses a case-insensitive collation, inserting "abc" after "ABC"
                    // violates this key.
                    table.PrimaryKey("PK_AppFSMMachines39", x => x.Id);
                    // AppFSMBuckets39 must exist before this runs, with an Id column whose type
                    // and collation match BucketId, or SQL Server rejects the constraint. Deleting
                    // a bucket deletes all of its machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines39_AppFSMBuckets39_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "latin1");

            // SQL Server does not index a foreign key column by itself. This one serves lookups of
            // machines by bucket.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines39_BucketId",
                table: "AppFSMMachines39",
                column: "BucketId");

            // Creation, update and deletion times are stored as tick counts in bigint columns, so
            // ordering by these numbers is ordering by time. This index and the two on the other
            // tick columns support range filters and sorting. Rows whose column is NULL are still
            // stored in the index.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines39_CreatedAtTicks",
                table: "AppFSMMachines39",
                column: "CreatedAtTicks");

            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines39_DeletedAtTicks",
                table: "AppFSMMachines39",
                column: "DeletedAtTicks");

            // This index is created without IsUnique, so it allows duplicates. Uniqueness of Id
            // comes only from the primary key above.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines39_Id",
                table: "AppFSMMachines39",
                column: "Id");

            // Being the last step, this index is added after every row-level constraint and the
            // other indexes are in place.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines39_LastUpdatedTicks",
                table: "AppFSMMachines39",
                column: "LastUpdatedTicks");
        }
    }
}
