using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {

        /// <inheritdoc />
        private void Up_85(MigrationBuilder migrationBuilder)
        {
            // Id is assigned by MySQL auto-increment. BucketId is not nullable, so every machine
            // must belong to a bucket.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines1",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.MySqlValueGenerationStrategy.IdentityColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines1", x => x.Id);
                    // Deleting a bucket also deletes its machines, while updating a bucket Id does
                    // not cascade. AppFSMBuckets1 must already have an Id column when this runs.
                    table.ForeignKey("FK_AppFSMMachines1_AppFSMBuckets1_BucketId", x => x.BucketId, "AppFSMBuckets1", "Id", null, global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction, global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
        }
    }
}
