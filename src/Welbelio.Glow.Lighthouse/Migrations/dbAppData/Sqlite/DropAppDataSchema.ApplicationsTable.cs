#pragma warning disable IDE0300
#pragma warning disable CA1861
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <summary>
    /// EF Core records the id in the Migration attribute, not the class name, in its history table
    /// and applies migrations in id order. Changing the id makes an existing database treat this
    /// step as not yet applied, so Up runs again on a table that already exists.
    /// </summary>
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_84(MigrationBuilder migrationBuilder)
        {
            // The constraints lambda is empty, so this table gets no primary key, no unique index
            // and no foreign key. Rows with the same appuid can therefore coexist. Guid values are
            // stored as TEXT, and int and long are both stored as INTEGER. SQLite does not enforce
            // declared lengths, so maxLength values such as 4096 on name or 16777216 on the BLOB
            // columns only describe the column. Non-nullable columns have no default value, so an
            // insert that leaves one out, for example priority, fails the NOT NULL check. Only the
            // string and byte[] columns, plus appid and ioreqs, accept null.
            migrationBuilder.CreateTable(
                name: "applications",
                columns: table => new
                {
                    appuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    imageuid = table.Column<long>(type: "INTEGER", nullable: false),
                    simultaneous_instances = table.Column<int>(type: "INTEGER", nullable: false),
                    envdefid = table.Column<int>(type: "INTEGER", nullable: false),
                    owneraccuid = table.Column<int>(type: "INTEGER", nullable: false),
                    groupaccuid = table.Column<int>(type: "INTEGER", nullable: false),
                    mode = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    icon = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    qyscaffoldsecretcode = table.Column<int>(type: "INTEGER", nullable: false),
                    ayscaffoldsecretcode = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    tyscaffoldsecretcode = table.Column<long>(type: "INTEGER", nullable: false),
                    tys = table.Column<int>(type: "INTEGER", nullable: false),
                    cys = table.Column<int>(type: "INTEGER", nullable: false),
                    tcms = table.Column<int>(type: "INTEGER", nullable: false),
                    ccms = table.Column<int>(type: "INTEGER", nullable: false),
                    command_line_arguments = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    priority = table.Column<int>(type: "INTEGER", nullable: false),
                    arbitrary_label_1 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    arbitrary_label_2 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    trapp_lang = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    ctapp_lang = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    description = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    path = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    pathid = table.Column<long>(type: "INTEGER", nullable: false),
                    appid = table.Column<long>(type: "INTEGER", nullable: true),
                    cpreqs = table.Column<long>(type: "INTEGER", nullable: false),
                    memreqs = table.Column<long>(type: "INTEGER", nullable: false),
                    diskreqs = table.Column<long>(type: "INTEGER", nullable: false),
                    ioreqs = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                });
        }

        /// <inheritdoc />
        private void Down_84(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every row in it, so rolling back past this step loses all
            // application data. It fails if the table is already absent, because nothing here
            // checks whether it exists.
            migrationBuilder.DropTable(
                name: "applications");
        }
    }
}
