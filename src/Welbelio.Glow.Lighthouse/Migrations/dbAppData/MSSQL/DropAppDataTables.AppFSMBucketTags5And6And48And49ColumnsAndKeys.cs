/*
 * Supplies the column and key definitions for four bucket-tag tables, suffixed 48, 49, 5 and 6,
 * inside the DropAppDataTables migration. Each Build method turns the given ColumnsBuilder into a
 * quad of four AddColumnOperation builders. Each matching AddBucketTagKeys method takes a
 * CreateTableBuilder typed on that same quad and adds a primary key on Id plus a cascading foreign
 * key from BucketId to the buckets table with the same suffix. The signatures fit the columns and
 * constraints callbacks of MigrationBuilder.CreateTable, so a key method can only be used on a
 * table whose columns came from a Build method.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Defines table 48 as an identity bigint, a required bigint and two nullable strings,
            /// in that order.
            /// </summary>
            internal OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildBucketTagColumns48(ColumnsBuilder table)
            {
                // The Identity annotation value "1, 1" makes SQL Server number this column from 1
                // in steps of 1, so inserts must not supply it.
                return new OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The Id and BucketId members that the lambdas read come from the quad that
            /// BuildBucketTagColumns48 returned, which is why the builder is typed on that quad.
            /// </summary>
            internal void AddBucketTagKeys48(CreateTableBuilder<OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // Pairing this key with the identity column gives every tag row a unique,
                // server-generated Id.
                table.PrimaryKey("PK_AppFSMBucketTags48", x => x.Id);
                // With Cascade, deleting a row of AppFSMBuckets48 also deletes every tag row whose
                // BucketId holds that bucket's Id.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags48_AppFSMBuckets48_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Table 49 repeats table 48's column set exactly, so a change to one set leaves the
            /// others unchanged.
            /// </summary>
            internal OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildBucketTagColumns49(ColumnsBuilder table)
            {
                // Both string columns state maxLength 16384 next to an explicit nvarchar(max)
                // type, and nullable true lets rows leave them empty.
                return new OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 49, matching the quad from BuildBucketTagColumns49.
            /// </summary>
            internal void AddBucketTagKeys49(CreateTableBuilder<OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags49", x => x.Id);
                // BucketId in table 49 may only hold an Id that exists in AppFSMBuckets49.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags49_AppFSMBuckets49_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Table 5 uses the same four columns as tables 48 and 49.
            /// </summary>
            internal OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildBucketTagColumns5(ColumnsBuilder table)
            {
                return new OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 5, matching the quad from BuildBucketTagColumns5.
            /// </summary>
            internal void AddBucketTagKeys5(CreateTableBuilder<OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags5", x => x.Id);
                // Each tag table refers only to the buckets table with its own suffix, so table 5
                // never refers to buckets 6.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags5_AppFSMBuckets5_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Table 6 uses the same four columns as the other tables.
            /// </summary>
            internal OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildBucketTagColumns6(ColumnsBuilder table)
            {
                return new OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 6, matching the quad from BuildBucketTagColumns6.
            /// </summary>
            internal void AddBucketTagKeys6(CreateTableBuilder<OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags6", x => x.Id);
                // Deleting a bucket in AppFSMBuckets6 also deletes its tag rows here, as with the
                // other three tables.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags6_AppFSMBuckets6_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
