/*
 * Supplies the column layout and key constraints for four PostgreSQL tag tables, suffixed 3, 30,
 * 31 and 32, as parts of an Entity Framework Core migration. Each Build method returns a group of
 * four add-column builders. The matching Configure method takes a table builder typed by that same
 * group, so its lambdas can select the Id and BucketId members to declare a primary key and a
 * cascading foreign key to the bucket table with the same suffix. The four column layouts are
 * identical copies, so each one has to be edited on its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using BucketTagColumns = global::OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The columns are built in the order passed to the group's constructor: an identity
            /// bigint, a required bigint with no generated value, then two nullable strings of up
            /// to 16384 characters each.
            /// </summary>
            internal BucketTagColumns BuildBucketTags3Columns(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn makes PostgreSQL generate the first column as GENERATED
                // BY DEFAULT AS IDENTITY, so an insert that supplies its own value is still
                // accepted.
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The key and constraint names include the table suffix. Copying this method for
            /// another table means the primary key name, the foreign key name and the principal
            /// table must all be changed together.
            /// </summary>
            internal void ConfigureBucketTags3Table(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags3", x => x.Id);
                // With Cascade, deleting a row from AppFSMBuckets3 makes PostgreSQL also delete
                // every tag row whose BucketId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags3_AppFSMBuckets3_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This has the same layout as the suffix-3 columns. Changing a type or length here
            /// does not change the other three tables.
            /// </summary>
            internal BucketTagColumns BuildBucketTags30Columns(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// This is the suffix-3 configuration with every name switched to 30, so the primary
            /// key is on Id and BucketId references AppFSMBuckets30.
            /// </summary>
            internal void ConfigureBucketTags30Table(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags30", x => x.Id);
                // Deleting an AppFSMBuckets30 row removes all of its tag rows in
                // AppFSMBucketTags30.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags30_AppFSMBuckets30_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Identity first column, required bigint second, and two optional strings capped at
            /// 16384 characters, matching the other tag tables.
            /// </summary>
            internal BucketTagColumns BuildBucketTags31Columns(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The primary key and foreign key names must stay unique across the schema, which is
            /// why each one carries the suffix 31.
            /// </summary>
            internal void ConfigureBucketTags31Table(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags31", x => x.Id);
                // The cascading delete follows AppFSMBuckets31.Id, so removing a bucket leaves no
                // orphaned tags.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags31_AppFSMBuckets31_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// These are the suffix-32 columns, identical to the layouts above.
            /// </summary>
            internal BucketTagColumns BuildBucketTags32Columns(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// This pairs with BuildBucketTags32Columns through the shared column-group type, from
            /// which x.Id and x.BucketId are read.
            /// </summary>
            internal void ConfigureBucketTags32Table(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags32", x => x.Id);
                // Deleting an AppFSMBuckets32 row cascades to the tag rows that reference its Id.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags32_AppFSMBuckets32_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
