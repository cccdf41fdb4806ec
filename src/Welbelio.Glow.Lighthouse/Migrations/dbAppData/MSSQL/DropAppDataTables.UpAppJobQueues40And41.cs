/*
 * Adds a private step to the partial migration class that creates two SQL Server tables,
 * AppJobQueues40 and AppJobQueues41, with the same ten columns and a primary key on Id. Neither
 * table has a foreign key, so the two CreateTable calls can run in either order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_33(MigrationBuilder migrationBuilder)
        {
            // Id is a bigint identity that starts at 1 and steps by 1, so SQL Server assigns it on
            // insert. CommandRequestSender and the two result bits are non-nullable, so no row can
            // hold NULL there. For CommandRequest, the explicit nvarchar(max) type decides the
            // column's type in the database, and the 4096 length stays only as model metadata.
            migrationBuilder.CreateTable(
                name: "AppJobQueues40",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ClientId = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    ClientName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    CommandRequest = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    CommandRequestId = table.Column<long>(type: "bigint", nullable: true),
                    CommandRequestName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CommandRequestReceiver = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    CommandRequestSender = table.Column<int>(type: "int", nullable: false),
                    CommandResultError = table.Column<bool>(type: "bit", nullable: false),
                    CommandResultSuccess = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // With SQL Server defaults, this primary key also becomes the clustered index,
                    // so rows are stored in Id order.
                    table.PrimaryKey("PK_AppJobQueues40", x => x.Id);
                });

            // This definition is a copy of the previous one and is not shared with it, so a schema
            // change must be made in both blocks to keep the tables identical.
            migrationBuilder.CreateTable(
                name: "AppJobQueues41",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ClientId = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    ClientName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    CommandRequest = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    CommandRequestId = table.Column<long>(type: "bigint", nullable: true),
                    CommandRequestName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CommandRequestReceiver = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    CommandRequestSender = table.Column<int>(type: "int", nullable: false),
                    CommandResultError = table.Column<bool>(type: "bit", nullable: false),
                    CommandResultSuccess = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is named for its own table because SQL Server rejects a constraint
                    // name that is already used in the same schema.
                    table.PrimaryKey("PK_AppJobQueues41", x => x.Id);
                });
        }
    }
}
