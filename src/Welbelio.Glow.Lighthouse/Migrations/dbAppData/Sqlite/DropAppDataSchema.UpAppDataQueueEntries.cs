/*
 * Creates the AppData$QueueEntries table in a SQLite database as one step of the DropAppDataSchema
 * migration. Up_85 is private, so it runs only when another member of this partial class calls it
 * and passes in the MigrationBuilder. The table operation is queued on that builder. The table
 * flattens device, entry position, request URI, response, stack and user fields into one row, with
 * prefixes such as Response_, URI_ and User_ grouping related columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_85(MigrationBuilder migrationBuilder)
        {
            // Guid values are stored as TEXT, and the long date and timestamp columns as INTEGER,
            // in line with SQLite's type affinities. SQLite does not enforce the maxLength values
            // on TEXT or BLOB columns, so they act only as model metadata. Only the string and
            // byte-array columns, plus User_DeletedDate and User_Timestamp_Authenticated, allow
            // null. No column declares a default here, so an insert that leaves out any other
            // column is rejected by its NOT NULL constraint.
            migrationBuilder.CreateTable(
                name: "AppData$QueueEntries",
                columns: table => new
                {
                    Device_UUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    EntryTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    ID = table.Column<int>(type: "INTEGER", nullable: false),
                    LineCharster = table.Column<int>(type: "INTEGER", nullable: false),
                    LineFile = table.Column<int>(type: "INTEGER", nullable: false),
                    LineNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseDate = table.Column<long>(type: "INTEGER", nullable: false),
                    Response_ClusterID = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Response_Data = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    Response_HTTPCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Response_HashedResponse = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    Response_ID = table.Column<long>(type: "INTEGER", nullable: false),
                    Response_Result = table.Column<int>(type: "INTEGER", nullable: false),
                    Response_Status = table.Column<int>(type: "INTEGER", nullable: false),
                    Response_SuccessMessage = table.Column<int>(type: "INTEGER", nullable: false),
                    Response_SuccessMessage2 = table.Column<int>(type: "INTEGER", nullable: false),
                    SourceFile = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    StackID = table.Column<int>(type: "INTEGER", nullable: false),
                    StackLocation = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    Stacktrace = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    URI_Method = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    URI_Path = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    URI_QueryString = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    User_AccountID = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    User_CreatedDate = table.Column<long>(type: "INTEGER", nullable: false),
                    User_DeletedDate = table.Column<long>(type: "INTEGER", nullable: true),
                    User_LastSeenDate = table.Column<long>(type: "INTEGER", nullable: false),
                    User_ModifiedDate = table.Column<long>(type: "INTEGER", nullable: false),
                    User_Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    User_Timestamp_Authenticated = table.Column<long>(type: "INTEGER", nullable: true)
                });
        }
    }
}
