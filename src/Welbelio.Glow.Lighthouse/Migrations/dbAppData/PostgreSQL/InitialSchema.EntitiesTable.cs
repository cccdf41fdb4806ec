/*
 * Builds the PostgreSQL "Entities" table for the InitialSchema migration and removes it again.
 * Up_255 first creates the table with a uuid primary key, then adds seven single-column,
 * non-unique indexes on it. Down_255 reverses that by dropping the whole table. Both methods are
 * private, so they run only when another member of InitialSchema calls them with its
 * MigrationBuilder.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_255(MigrationBuilder migrationBuilder)
        {
            // The table must exist before the CreateIndex calls below, because each index refers
            // to one of its columns. Columns marked nullable: false get no default value here, so
            // every insert must supply them. ReferenceItemsUids maps to a native PostgreSQL bigint
            // array rather than a separate table.
            migrationBuilder.CreateTable(
                name: "Entities",
                columns: table => new
                {
                    Uid = table.Column<Guid>(type: "uuid", nullable: false),
                    DTCreate = table.Column<long>(type: "bigint", nullable: false),
                    DTCreateNano = table.Column<int>(type: "integer", nullable: false),
                    DTDelete = table.Column<int>(type: "integer", nullable: false),
                    DTUpdate = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    Metadata = table.Column<long>(type: "bigint", nullable: false),
                    IdString = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    IdHash = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    LookupData = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    Generation = table.Column<int>(type: "integer", nullable: false),
                    DTCreateDay = table.Column<long>(type: "bigint", nullable: true),
                    DTUpdateDay = table.Column<long>(type: "bigint", nullable: true),
                    ReferenceItemsUids = table.Column<long[]>(type: "bigint[]", nullable: true),
                    __HasRead = table.Column<bool>(type: "boolean", nullable: false),
                    __HasWrite = table.Column<bool>(type: "boolean", nullable: false),
                    ChangeID = table.Column<long>(type: "bigint", nullable: false),
                    __TrusteeUID = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    __OwnerGroupUID = table.Column<long>(type: "bigint", nullable: false),
                    __OwnerAccountUID = table.Column<long>(type: "bigint", nullable: true),
                    __AttributesAccountUID = table.Column<long>(type: "bigint", nullable: false),
                    __AttributesGroupUID = table.Column<long>(type: "bigint", nullable: false),
                    __AttributesEveryoneUID = table.Column<long>(type: "bigint", nullable: false),
                    ___Reserved16 = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key already gives Uid a unique index, so no separate index on
                    // Uid is created below.
                    table.PrimaryKey("PK_Entities", x => x.Uid);
                });

            // Like every index in this method, this one is not unique, so duplicate and NULL
            // IdHash values are allowed.
            migrationBuilder.CreateIndex(
                name: "Idx_C_IdHash",
                table: "Entities",
                column: "IdHash");

            // This and Idx_C_IdHash use explicit names, while the other indexes follow the
            // IX_Entities_<column> pattern.
            migrationBuilder.CreateIndex(
                name: "Idx_C_Name",
                table: "Entities",
                column: "Name");

            // An index on ChangeID supports filtering or ordering rows by that value.
            migrationBuilder.CreateIndex(
                name: "IX_Entities_ChangeID",
                table: "Entities",
                column: "ChangeID");

            // DTCreate, DTDelete and DTUpdate each get their own index, so a filter on any one of
            // them can use an index.
            migrationBuilder.CreateIndex(
                name: "IX_Entities_DTCreate",
                table: "Entities",
                column: "DTCreate");

            migrationBuilder.CreateIndex(
                name: "IX_Entities_DTDelete",
                table: "Entities",
                column: "DTDelete");

            migrationBuilder.CreateIndex(
                name: "IX_Entities_DTUpdate",
                table: "Entities",
                column: "DTUpdate");

            // IdString has its own index, separate from the IdHash index above.
            migrationBuilder.CreateIndex(
                name: "IX_Entities_IdString",
                table: "Entities",
                column: "IdString");
        }

        /// <inheritdoc />
        private void Down_255(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its data, its primary key and all seven indexes from
            // Up_255, so no DropIndex calls are needed.
            migrationBuilder.DropTable(
                name: "Entities");
        }
    }
}
