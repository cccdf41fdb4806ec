/*
 * Changes, and restores again, the SQL Server schema of a group of tables whose names end in 17,
 * as two private halves of one migration step. Up_39 drops columns from Stacks17, Servers17 and
 * Screens17 and renames two columns and an index. It changes column types in Images17, Configs17,
 * Workspaces17 and Servers17, and adds Scheme columns to JsonKeys17 and JsonCaches17. It ends by
 * giving Workspaces17 a nullable WorkspaceID column with an index and a foreign key to its own Id.
 * Down_39 undoes these changes in roughly reverse order, then creates AppCaches17, AppCacheTags17
 * and AppDataItems17, and restores the IX_Workspaces17 index.
 */
using System;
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
        private void Up_39(MigrationBuilder migrationBuilder)
        {
            // The old IX_Workspaces17 index is removed first, before any other change to
            // Workspaces17; Down_39 restores it as a unique filtered index.
            migrationBuilder.DropIndex(
                name: "IX_Workspaces17",
                table: "Workspaces17");

            // Each DropColumn discards the stored data of that column. Down_39 re-adds the
            // Stacks17, Servers17 and Screens17 columns only with default values, so their earlier
            // contents are not recovered.
            migrationBuilder.DropColumn(
                name: "Deleted",
                table: "Stacks17");

            migrationBuilder.DropColumn(
                name: "Description",
                table: "Stacks17");

            migrationBuilder.DropColumn(
                name: "ImageName",
                table: "Stacks17");

            migrationBuilder.DropColumn(
                name: "Revision",
                table: "Stacks17");

            migrationBuilder.DropColumn(
                name: "Commands",
                table: "Servers17");

            migrationBuilder.DropColumn(
                name: "DockerHost",
                table: "Servers17");

            migrationBuilder.DropColumn(
                name: "Bridge",
                table: "Screens17");

            migrationBuilder.DropColumn(
                name: "HardwareFingerprint",
                table: "Screens17");

            // The rename must come before the AlterColumn on ServerID further down, because that
            // call names the column by its new name. If the order were swapped, the alteration
            // would target a column that does not exist yet.
            migrationBuilder.RenameColumn(
                name: "ServerType",
                table: "Servers17",
                newName: "ServerID");

            // Only the name changes here. The existing values of the column stay in place under
            // ScreenID.
            migrationBuilder.RenameColumn(
                name: "AccessToken",
                table: "Screens17",
                newName: "ScreenID");

            // The rename touches only the index name on Containers17; the indexed columns stay as
            // they are.
            migrationBuilder.RenameIndex(
                name: "IX_Containers17",
                table: "Containers17",
                newName: "IX_Containers17_ContainerID");

            // The store type stays int on both sides. Only the mapped CLR type recorded for the
            // column moves from long to int.
            migrationBuilder.AlterColumn<int>(
                name: "TimeOfDay",
                table: "Workspaces17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int");

            // The column is nullable, so rows already in Workspaces17 get NULL and need no parent
            // workspace. The self-reference added below can then be created without failing on
            // existing rows.
            migrationBuilder.AddColumn<long>(
                name: "WorkspaceID",
                table: "Workspaces17",
                type: "bigint",
                nullable: true);

            // Works on the column renamed from ServerType above. As with TimeOfDay, the store type
            // stays int and only the CLR type changes from long to int.
            migrationBuilder.AlterColumn<int>(
                name: "ServerID",
                table: "Servers17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int");

            // A NOT NULL column cannot be added to a populated table without a value for existing
            // rows. The defaultValue supplies that value, and JsonCaches17 below uses the same
            // pattern.
            migrationBuilder.AddColumn<string>(
                name: "Scheme",
                table: "JsonKeys17",
                type: "nvarchar(max)",
                maxLength: 16384,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Scheme",
                table: "JsonCaches17",
                type: "nvarchar(max)",
                maxLength: 16384,
                nullable: false,
                defaultValue: "");

            // SQL Server refuses to alter a column that belongs to a primary key constraint.
            // PK_Images17 is therefore dropped before ImageId is altered and re-added afterwards,
            // and Down_39 repeats the same drop, alter and re-add sequence.
            migrationBuilder.DropPrimaryKey(
                name: "PK_Images17",
                table: "Images17");

            // Runs while PK_Images17 is absent; ImageId keeps store type int, and its CLR type
            // goes from long to int.
            migrationBuilder.AlterColumn<int>(
                name: "ImageId",
                table: "Images17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int");

            // The column becomes nvarchar(max). The maxLength of 16777216 is kept as model
            // metadata, because nvarchar(max) carries no declared length in the store type.
            migrationBuilder.AlterColumn<string>(
                name: "Comment",
                table: "Images17",
                type: "nvarchar(max)",
                maxLength: 16777216,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(66000)",
                oldMaxLength: 66000);

            // Same widening as Comment: Architecture moves to nvarchar(max) with model maxLength
            // 16777216.
            migrationBuilder.AlterColumn<string>(
                name: "Architecture",
                table: "Images17",
                type: "nvarchar(max)",
                maxLength: 16777216,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(66000)",
                oldMaxLength: 66000);

            // Data moves from varbinary(3000000) to varbinary(max). The byte limit held in the
            // model grows from 3000000 to 16777216.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "Images17",
                type: "varbinary(max)",
                maxLength: 16777216,
                nullable: false,
                oldClrType: typeof(byte[]),
                oldType: "varbinary(3000000)",
                oldMaxLength: 3000000);

            // Widens ConfigTag from int to bigint, so every existing int value fits. Down_39
            // narrows it back.
            migrationBuilder.AlterColumn<long>(
                name: "ConfigTag",
                table: "Configs17",
                type: "bigint",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int");

            // The OldAnnotation records that the column carried SqlServer identity with seed 1 and
            // increment 1. The new definition has no identity annotation, and Down_39 adds it
            // back.
            migrationBuilder.AlterColumn<int>(
                name: "ConfigId",
                table: "Configs17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int")
                .OldAnnotation("SqlServer:Identity", "1, 1");

            // ConfigChainId keeps store type int; only its CLR type changes from long to int.
            migrationBuilder.AlterColumn<int>(
                name: "ConfigChainId",
                table: "Configs17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "int");

            // Restores the Images17 primary key on ImageId, now that the column alteration is
            // done.
            migrationBuilder.AddPrimaryKey(
                name: "PK_Images17",
                table: "Images17",
                column: "ImageId");

            // Indexes the new WorkspaceID column, which the self-referencing foreign key below
            // uses for lookups.
            migrationBuilder.CreateIndex(
                name: "IX_Workspaces17_WorkspaceID",
                table: "Workspaces17",
                column: "WorkspaceID");

            // Links each workspace row to a parent row in the same table through WorkspaceID. No
            // onDelete is given, so the default referential action applies.
            migrationBuilder.AddForeignKey(
                name: "FK_Workspaces17_Workspaces17_WorkspaceID",
                table: "Workspaces17",
                column: "WorkspaceID",
                principalTable: "Workspaces17",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        private void Down_39(MigrationBuilder migrationBuilder)
        {
            // SQL Server will not drop a column that a constraint or index still uses. The foreign
            // key goes first, then the index, and only then the WorkspaceID column itself.
            migrationBuilder.DropForeignKey(
                name: "FK_Workspaces17_Workspaces17_WorkspaceID",
                table: "Workspaces17");

            migrationBuilder.DropIndex(
                name: "IX_Workspaces17_WorkspaceID",
                table: "Workspaces17");

            migrationBuilder.DropColumn(
                name: "WorkspaceID",
                table: "Workspaces17");

            // Removes the Scheme columns added in Up_39, along with every value stored in them.
            migrationBuilder.DropColumn(
                name: "Scheme",
                table: "JsonKeys17");

            migrationBuilder.DropColumn(
                name: "Scheme",
                table: "JsonCaches17");

            // Reverts the rename from Up_39. The AlterColumn on ServerType further down depends on
            // this step having run first.
            migrationBuilder.RenameColumn(
                name: "ServerID",
                table: "Servers17",
                newName: "ServerType");

            migrationBuilder.RenameColumn(
                name: "ScreenID",
                table: "Screens17",
                newName: "AccessToken");

            migrationBuilder.RenameIndex(
                name: "IX_Containers17_ContainerID",
                table: "Containers17",
                newName: "IX_Containers17");

            // Reverses the TimeOfDay change: the store type stays int and the CLR type goes back
            // to long.
            migrationBuilder.AlterColumn<long>(
                name: "TimeOfDay",
                table: "Workspaces17",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // Re-adds the dropped flag as NOT NULL bit. Every existing row gets false, because the
            // earlier values were lost in Up_39.
            migrationBuilder.AddColumn<bool>(
                name: "Deleted",
                table: "Stacks17",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "Stacks17",
                type: "nvarchar(max)",
                maxLength: 66000,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ImageName",
                table: "Stacks17",
                type: "nvarchar(max)",
                maxLength: 66000,
                nullable: false,
                defaultValue: "");

            // The CLR type is long, but the store type is int and the default is 0. Existing rows
            // get Revision 0.
            migrationBuilder.AddColumn<long>(
                name: "Revision",
                table: "Stacks17",
                type: "int",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AlterColumn<long>(
                name: "ServerType",
                table: "Servers17",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // Unlike the other restored text columns, Commands is added without a maxLength.
            migrationBuilder.AddColumn<string>(
                name: "Commands",
                table: "Servers17",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "DockerHost",
                table: "Servers17",
                type: "nvarchar(max)",
                maxLength: 66000,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<bool>(
                name: "Bridge",
                table: "Screens17",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "HardwareFingerprint",
                table: "Screens17",
                type: "nvarchar(max)",
                maxLength: 66000,
                nullable: false,
                defaultValue: "");

            // Same reason as in Up_39: ImageId cannot be altered while PK_Images17 exists, so the
            // key is dropped here and re-added after the alteration.
            migrationBuilder.DropPrimaryKey(
                name: "PK_Images17",
                table: "Images17");

            migrationBuilder.AlterColumn<long>(
                name: "ImageId",
                table: "Images17",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // Narrows Comment from nvarchar(max) back to the varchar definition, with model
            // maxLength 66000.
            migrationBuilder.AlterColumn<string>(
                name: "Comment",
                table: "Images17",
                type: "varchar(66000)",
                maxLength: 66000,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldMaxLength: 16777216);

            migrationBuilder.AlterColumn<string>(
                name: "Architecture",
                table: "Images17",
                type: "varchar(66000)",
                maxLength: 66000,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldMaxLength: 16777216);

            // Narrows Data back to varbinary(3000000). Any stored value longer than 3000000 bytes
            // cannot fit the narrower column.
            migrationBuilder.AlterColumn<byte[]>(
                name: "Data",
                table: "Images17",
                type: "varbinary(3000000)",
                maxLength: 3000000,
                nullable: false,
                oldClrType: typeof(byte[]),
                oldType: "varbinary(max)",
                oldMaxLength: 16777216);

            // Narrows ConfigTag from bigint to int. A stored value outside the int range, such as
            // 3000000000, cannot be converted, and the alteration then fails.
            migrationBuilder.AlterColumn<int>(
                name: "ConfigTag",
                table: "Configs17",
                type: "int",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "bigint");

            // Puts back the identity annotation that Up_39 removed, with seed 1 and increment 1.
            migrationBuilder.AlterColumn<long>(
                name: "ConfigId",
                table: "Configs17",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .Annotation("SqlServer:Identity", "1, 1");

            migrationBuilder.AlterColumn<long>(
                name: "ConfigChainId",
                table: "Configs17",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // Restores PK_Images17 once ImageId has its old definition.
            migrationBuilder.AddPrimaryKey(
                name: "PK_Images17",
                table: "Images17",
                column: "ImageId");

            // Creates the parent table first, because AppCacheTags17 below refers to its Id. Id is
            // an identity column starting at 1 and increasing by 1.
            migrationBuilder.CreateTable(
                name: "AppCaches17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ApiVersion = table.Column<int>(type: "int", nullable: false),
                    ApiVersionSubType = table.Column<int>(type: "int", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Scheme = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCaches17", x => x.Id);
                });

            // Each tag row points to one AppCaches17 row through CacheId. Key and Value are
            // nullable, so a tag may lack either one.
            migrationBuilder.CreateTable(
                name: "AppCacheTags17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags17", x => x.Id);
                    // With cascade delete, removing an AppCaches17 row also removes all of its tag
                    // rows.
                    table.ForeignKey(
                        name: "FK_AppCacheTags17_AppCaches17_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AppDataItems17 has no foreign keys. Its Linked* columns are all nullable, so an item
            // need not reference anything, and Text and Data are both optional.
            migrationBuilder.CreateTable(
                name: "AppDataItems17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    OwnerId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    ApiVersion = table.Column<int>(type: "int", nullable: false),
                    ApiVersionSubType = table.Column<int>(type: "int", nullable: false),
                    Size = table.Column<long>(type: "bigint", nullable: false),
                    Text = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    Data = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    LinkedId = table.Column<long>(type: "bigint", nullable: true),
                    LinkedType = table.Column<int>(type: "int", nullable: true),
                    LinkedSubType = table.Column<int>(type: "int", nullable: true),
                    LinkedRef = table.Column<long>(type: "bigint", nullable: true),
                    LinkedTag = table.Column<long>(type: "bigint", nullable: true),
                    Version = table.Column<long>(type: "bigint", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ModificationDate = table.Column<DateTime>(type: "datetime2", nullable: false)
                });

            // The filter limits the uniqueness rule to rows whose WorkspaceID is not NULL. Any
            // number of rows may hold NULL, while two rows can never share the same non-null
            // value.
            migrationBuilder.CreateIndex(
                name: "IX_Workspaces17",
                table: "Workspaces17",
                column: "WorkspaceID",
                unique: true,
                filter: "[WorkspaceID] IS NOT NULL");

            // Indexes the foreign key column of AppCacheTags17. This speeds up finding the tags of
            // a cache, including the lookups done during cascade deletes.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheTags17_CacheId",
                table: "AppCacheTags17",
                column: "CacheId");
        }
    }
}
