/*
 * Defines the SQL Server schema for three app-data tables and how to remove it. Up creates
 * AppData_XKEntities, then AppData, then AppDataRestoreEntry, and then adds their indexes. AppData
 * and AppData_XKEntities have foreign keys pointing at each other, so the key from
 * AppData_XKEntities back to AppData is added last, once both tables exist. Down undoes this in
 * reverse: it drops that late key first, then the tables. The nested ColumnDefinitions helper
 * builds a separate fixed, positional set of 24 column builders from a ColumnsBuilder.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns 24 column builders in a fixed order, all created on the passed
            /// ColumnsBuilder, so a caller must read each column by its position. The slots hold,
            /// in order: a GUID, a bigint, three ints, six mixed strings and longs, and so on,
            /// ending with a nullable datetime2 in slot 24. When a store type is given explicitly,
            /// as in slot 6 ("nvarchar(max)" with maxLength 4096), SQL Server receives that type,
            /// and the length travels only as operation metadata.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                         AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                         AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                         AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineColumns38(ColumnsBuilder table)
            {
                // The constructor arguments map one-to-one onto the 24 type parameters (four lines
                // of six each), so inserting or removing a column means changing both lists in
                // step.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                               AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                               AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                               AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true));
            }
        }

        /// <inheritdoc />
        private void Up_f20240312115846_v0_dbAppData_MSSQL(MigrationBuilder migrationBuilder)
        {
            // Created before AppData because AppData's foreign key points at AppData_XKEntities.ID;
            // its own key to AppData.ID is added once AppData exists, at the end.
            migrationBuilder.CreateTable(
                name: "AppData_XKEntities",
                columns: table => new
                    {
                        ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                        EID = table.Column<long>(type: "bigint", nullable: false),
                        TypeName = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: false),
                        Key = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                        Value = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        IsDefault = table.Column<bool>(type: "bit", nullable: false),
                        IsBaseMap = table.Column<bool>(type: "bit", nullable: false),
                        pluginAppDataRecordId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        entityId = table.Column<long>(type: "bigint", nullable: true),
                        baseMapId = table.Column<long>(type: "bigint", nullable: true),
                        SourceMapId = table.Column<long>(type: "bigint", nullable: true),
                        TargetMapId = table.Column<long>(type: "bigint", nullable: true)
                    },
                constraints: table =>
                {
                    // ID has no default and no identity, so every insert must supply its own GUID.
                    table.PrimaryKey("PK_AppData_XKEntities", x => x.ID);
                });

            // AppData is created second because its foreign key needs AppData_XKEntities to exist
            // already. XKEntity_ID and XKEntity_EID are nullable, so an AppData row can exist
            // without any entity link.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                    {
                        ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                        CreatedOn = table.Column<long>(type: "bigint", nullable: false),
                        CreatedOnTimezone = table.Column<int>(type: "int", nullable: false),
                        CreatedOn_TZOffset = table.Column<int>(type: "int", nullable: false),
                        CreatedBy_UID = table.Column<int>(type: "int", nullable: true),
                        CreatedBy_HostAddress = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: false),
                        CreatedBy_HostPort = table.Column<long>(type: "bigint", nullable: false),
                        CreatedBy_XKAppId = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                        CreatedBy_XKDeviceId = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                        ModifiedOn = table.Column<long>(type: "bigint", nullable: false),
                        ModifiedOnTimezone = table.Column<int>(type: "int", nullable: false),
                        ModifiedOn_TZOffset = table.Column<int>(type: "int", nullable: false),
                        ModifiedBy_UID = table.Column<int>(type: "int", nullable: true),
                        ModifiedBy_HostAddress = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: false),
                        ModifiedBy_HostPort = table.Column<long>(type: "bigint", nullable: false),
                        ModifiedBy_XKAppId = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                        ModifiedBy_XKDeviceId = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                        XKEntity_ID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        XKEntity_EID = table.Column<long>(type: "bigint", nullable: true),
                        Name = table.Column<string>(type: "nvarchar(48)", maxLength: 48, nullable: false),
                        Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                        Content = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        Type = table.Column<long>(type: "bigint", nullable: false),
                        SerializationMethod = table.Column<long>(type: "bigint", nullable: false),
                        Secret_IsLocked = table.Column<bool>(type: "bit", nullable: false),
                        Pattern = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: false)
                    },
                constraints: table =>
                {
                    // The GUID key, like the one in AppData_XKEntities, is not generated by the
                    // server.
                    table.PrimaryKey("PK_AppData", x => x.ID);
                    // No onDelete is given, so the action is NoAction. Deleting an
                    // AppData_XKEntities row that an AppData row still references fails until
                    // XKEntity_ID is cleared or that AppData row is removed.
                    table.ForeignKey(
                        name: "FK_AppData_XKEntities_XKEntity_ID",
                        column: x => x.XKEntity_ID,
                        principalTable: "AppData_XKEntities",
                        principalColumn: "ID");
                },
                comment: "App Data Table");

            // AppDataRestoreEntry has no foreign keys. AppDataRecordId and NewAppDataRecordId are
            // plain nullable GUIDs, so the database does not check them against AppData.ID.
            migrationBuilder.CreateTable(
                name: "AppDataRestoreEntry",
                columns: table => new
                    {
                        keyId = table.Column<long>(type: "bigint", nullable: false)
                            .Annotation("SqlServer:Identity", "1, 1"),
                        AppDataRecordId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        NewAppDataRecordId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        Timestamp = table.Column<DateTime>(type: "datetime2", nullable: false)
                    },
                constraints: table =>
                {
                    // keyId is an identity column with seed 1 and step 1: the first row gets 1,
                    // the next 2, and so on, so inserts must not supply keyId.
                    table.PrimaryKey("PK_AppDataRestoreEntry", x => x.keyId);
                });

            // This index on the foreign key column supports joins from AppData to
            // AppData_XKEntities. It also speeds up the reference check made when an
            // AppData_XKEntities row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppData_XKEntity_ID",
                table: "AppData",
                column: "XKEntity_ID");

            // This indexes the column that the foreign key below constrains, for the same join and
            // delete-check purposes.
            migrationBuilder.CreateIndex(
                name: "IX_AppData_XKEntities_pluginAppDataRecordId",
                table: "AppData_XKEntities",
                column: "pluginAppDataRecordId");

            // This key closes the cycle between the two tables. It could not be declared inside
            // the first CreateTable because AppData did not exist yet. Because the column is
            // nullable and the key uses NoAction, a linked pair can be inserted in three steps: an
            // AppData_XKEntities row with a null pluginAppDataRecordId, then an AppData row
            // pointing to it, then an update that sets the back-reference.
            migrationBuilder.AddForeignKey(
                name: "FK_AppData_XKEntities_AppData_pluginAppDataRecordId",
                table: "AppData_XKEntities",
                column: "pluginAppDataRecordId",
                principalTable: "AppData",
                principalColumn: "ID");
        }

        /// <inheritdoc />
        private void Down_f20240312115846_v0_dbAppData_MSSQL(MigrationBuilder migrationBuilder)
        {
            // This key must go first. While it exists, AppData_XKEntities references AppData, and
            // dropping AppData would fail.
            migrationBuilder.DropForeignKey(
                name: "FK_AppData_XKEntities_AppData_pluginAppDataRecordId",
                table: "AppData_XKEntities");

            // Dropping AppData also removes its own key to AppData_XKEntities and the
            // IX_AppData_XKEntity_ID index.
            migrationBuilder.DropTable(
                name: "AppData");

            // Nothing references this table and it references nothing, so its place in the drop
            // order does not matter.
            migrationBuilder.DropTable(
                name: "AppDataRestoreEntry");

            // This table is dropped last, after the AppData key that pointed at it has gone with
            // AppData.
            migrationBuilder.DropTable(
                name: "AppData_XKEntities");
        }
    }
}
