/*
 * Creates the SQL Server table AppFSMMachines8 as one step of the partial DropAppDataTables
 * migration. The table holds an identity key, soft-state columns (deletion marker, enabled flag,
 * created and updated times), three property bags stored as nvarchar(max) text, a
 * database-generated GUID and a required link to a bucket row in AppFSMBuckets8.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_255(MigrationBuilder migrationBuilder)
        {
            // Defaults are applied by the database on insert. DeletionMarker starts at 0,
            // IsEnabled starts true, CreatedOn takes the server's UTC time and GlowGuid takes a
            // fresh NEWID() value. Id numbers rows from 1 upward by 1, so the first three inserts
            // get 1, 2 and 3.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines8",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DeletionMarker = table.Column<ulong>(type: "bigint", nullable: true, defaultValue: 0ul),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "GETUTCDATE()"),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InternalProps = table.Column<Properties<InternalProp>>(type: "nvarchar(max)", nullable: true, comment: "These are internal properties for the Entity. They should be set only with the appropriate methods.").Annotation("MySQL:CharSet", "utf8mb4"),
                    PublicProps = table.Column<Welbelio.Glow.Base.Properties<Welbelio.Glow.Base.PublicProp>>(type: "nvarchar(max)", nullable: true).Annotation("MySQL:CharSet", "utf8mb4"),
                    PrivateProps = table.Column<Welbelio.Glow.Base.Properties<Welbelio.Glow.Base.PrivateProp>>(type: "nvarchar(max)", nullable: true).Annotation("MySQL:CharSet", "utf8mb4"),
                    GlowGuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "NEWID()"),
                    BucketId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the key, so each row is found by its identity value and not by
                    // GlowGuid.
                    table.PrimaryKey("PK_AppFSMMachines8", x => x.Id);
                    // The foreign key is created along with the table, so AppFSMBuckets8 must
                    // already exist when this step runs. Deleting a bucket deletes all of its
                    // machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines8_AppFSMBuckets8_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("SqlServer:IdentityIncrement", 1)
                .Annotation("SqlServer:IdentitySeed", 1);
        }
    }
}
