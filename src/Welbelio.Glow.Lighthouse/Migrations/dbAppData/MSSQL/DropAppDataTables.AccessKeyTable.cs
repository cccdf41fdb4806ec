/*
 * Builds the AccessKey table and its lookup indexes on SQL Server as one step of the
 * DropAppDataTables migration, which is spread across partial class files. The Up step first
 * creates the table with a Guid primary key, then adds single-column indexes, and must run in that
 * order because each index refers to the new table. The Down step reverses it by dropping the
 * whole table. Both methods only queue operations on the MigrationBuilder passed in; nothing
 * touches the database until the migration runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
  /// <inheritdoc />
  public partial class DropAppDataTables : Migration
  {
    /// <inheritdoc />
    private void Up_DropAppDataTables_114( MigrationBuilder migrationBuilder )
    {
      // Columns marked nullable: false reject NULL, so inserts must supply a value for every one
      // of them. Several text and binary columns pair a max SQL type with a maxLength, for example
      // ValueText as nvarchar(max) with 262144. Because the explicit type is max, the database
      // column does not cap values at that length. ValueBinary is a text column, while
      // ValueBinary_1 and ValueBinary_3 hold bytes.
      migrationBuilder.CreateTable (
          name: "AccessKey",
          columns: table => new
          {
            ID = table.Column<Guid> ( type: "uniqueidentifier", nullable: false ),
            AccessKeyStatusID = table.Column<long> ( type: "bigint", nullable: false ),
            AccessKeyTypeID = table.Column<int> ( type: "int", nullable: false ),
            CreatedByIdentityID = table.Column<int> ( type: "int", nullable: false ),
            CreatedByServiceID = table.Column<int> ( type: "int", nullable: false ),
            IdentityID = table.Column<int> ( type: "int", nullable: false ),
            Value = table.Column<long> ( type: "bigint", nullable: false ),
            ValueBinary = table.Column<string> ( type: "nvarchar(max)", maxLength: 4096, nullable: true ),
            ValueBinary_1 = table.Column<byte[]> ( type: "varbinary(max)", maxLength: 16777216, nullable: true ),
            ValueBinary_2 = table.Column<int> ( type: "int", nullable: false ),
            ValueBinary_3 = table.Column<byte[]> ( type: "varbinary(max)", maxLength: 16777216, nullable: true ),
            ValueBinary_4 = table.Column<long> ( type: "bigint", nullable: false ),
            ValueBinaryStatus = table.Column<int> ( type: "int", nullable: false ),
            ValueInt = table.Column<int> ( type: "int", nullable: false ),
            ValueInt_1 = table.Column<int> ( type: "int", nullable: false ),
            ValueInt_2 = table.Column<int> ( type: "int", nullable: false ),
            ValueSignature = table.Column<string> ( type: "nvarchar(1024)", maxLength: 1024, nullable: true ),
            ValueSignatureVersion = table.Column<int> ( type: "int", nullable: false ),
            ValueText = table.Column<string> ( type: "nvarchar(max)", maxLength: 262144, nullable: true ),
            ValueUrl = table.Column<string> ( type: "nvarchar(max)", maxLength: 262144, nullable: true ),
            ValueVersion = table.Column<string> ( type: "nvarchar(32)", maxLength: 32, nullable: true ),
            ValueVersionOld = table.Column<string> ( type: "nvarchar(32)", maxLength: 32, nullable: true ),
            ValueWeb = table.Column<string> ( type: "nvarchar(1024)", maxLength: 1024, nullable: true ),
            Version = table.Column<string> ( type: "nvarchar(256)", maxLength: 256, nullable: true ),
            VisibilityReasonID = table.Column<long> ( type: "bigint", nullable: false ),
            XRefAccessKeyID1 = table.Column<long> ( type: "bigint", nullable: true ),
            XRefAccessKeyID2 = table.Column<long> ( type: "bigint", nullable: false ),
            XRefFiberID1 = table.Column<long> ( type: "bigint", nullable: false ),
            XRefFiberID2 = table.Column<long> ( type: "bigint", nullable: false ),
            YRefIdentity = table.Column<long> ( type: "bigint", nullable: true ),
          },
          constraints: table =>
          {
            // ID is the only key column and the only uniqueness rule on the table, so any other
            // column may repeat across rows.
            table.PrimaryKey ( "PK_AccessKey", x => x.ID );
          } );

      // Every index created below covers a single column and is not unique. These indexes speed up
      // filtering and joining on that column but allow duplicate values.
      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_AccessKeyStatusID",
          table: "AccessKey",
          column: "AccessKeyStatusID" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_AccessKeyTypeID",
          table: "AccessKey",
          column: "AccessKeyTypeID" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_CreatedByServiceID",
          table: "AccessKey",
          column: "CreatedByServiceID" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_ValueBinaryStatus",
          table: "AccessKey",
          column: "ValueBinaryStatus" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_ValueInt",
          table: "AccessKey",
          column: "ValueInt" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_ValueInt_1",
          table: "AccessKey",
          column: "ValueInt_1" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_ValueInt_2",
          table: "AccessKey",
          column: "ValueInt_2" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_VisibilityReasonID",
          table: "AccessKey",
          column: "VisibilityReasonID" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_XRviCiepzfKthZU4",
          table: "AccessKey",
          column: "XRviCiepzfKthZU4" );

      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_XRfnUuedcvEwaRU8",
          table: "AccessKey",
          column: "XRfnUuedcvEwaRU8" );

      // The index name and the indexed column differ here: this index covers IdentityID.
      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_XRefIdentityID",
          table: "AccessKey",
          column: "IdentityID" );

      // YRefIdentity is nullable, so rows with NULL are still stored in this non-unique index
      // alongside rows that have values.
      migrationBuilder.CreateIndex (
          name: "IX_AccessKey_YRefIdentity",
          table: "AccessKey",
          column: "YRefIdentity" );
    }

    /// <inheritdoc />
    private void Down_114( MigrationBuilder migrationBuilder )
    {
      // Dropping the table also removes its primary key and every index created above, so no
      // separate DropIndex calls are needed. All rows in AccessKey are lost when this runs.
      migrationBuilder.DropTable (
          name: "AccessKey" );
    }
  }
}
