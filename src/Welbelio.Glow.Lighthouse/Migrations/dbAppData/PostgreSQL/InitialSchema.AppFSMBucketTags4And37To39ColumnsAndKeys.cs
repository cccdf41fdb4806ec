/*
 * Defines the columns and keys of four tag tables for the initial PostgreSQL schema, one pair of
 * methods per table. Set1, Set2 and Set3 serve the tag tables suffixed 37, 38 and 39, and Set4
 * serves the table suffixed 4. Each column method returns its four column builders bundled as a
 * TagColumns value. EF Core's CreateTable hands that same value to its constraints callback as
 * CreateTableBuilder<TagColumns>, which is where the matching keys method runs. The keys method
 * then sets a primary key on the Id member and a cascading foreign key on the BucketId member.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using TagColumns = global::OperationBuilderQuad<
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
            /// Builds the column set for the table suffixed 37, which AddTagKeysSet1 later
            /// constrains.
            /// </summary>
            internal TagColumns AddTagColumnsSet1(ColumnsBuilder table)
            {
                // With the identity-by-default strategy, PostgreSQL fills Id from its identity
                // sequence when an insert leaves it out, but it still accepts an explicitly
                // supplied value.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                // Not nullable, so every tag row must name a bucket; the foreign key added in the
                // keys method makes that bucket exist.
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                // The SQL type and maxLength both state 16384, so the model and the database agree
                // on the limit. Null is allowed, and PostgreSQL rejects a longer string with an
                // error.
                var firstProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var secondProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                return new TagColumns(id, bucketId, firstProperties, secondProperties);
            }

            /// <summary>
            /// Runs in the constraints callback for table 37; x is the TagColumns value returned by
            /// AddTagColumnsSet1.
            /// </summary>
            internal void AddTagKeysSet1(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags37", x => x.Id);
                // Cascade means deleting a row from AppFSMBuckets37 also deletes every tag row
                // that references it through BucketId.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags37_AppFSMBuckets37_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column shape for the table suffixed 38, which AddTagKeysSet2
            /// constrains.
            /// </summary>
            internal TagColumns AddTagColumnsSet2(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var secondProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                return new TagColumns(id, bucketId, firstProperties, secondProperties);
            }

            /// <summary>
            /// Runs in the constraints callback for table 38, keyed to AppFSMBuckets38.
            /// </summary>
            internal void AddTagKeysSet2(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags38", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags38_AppFSMBuckets38_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column shape for the table suffixed 39, which AddTagKeysSet3
            /// constrains.
            /// </summary>
            internal TagColumns AddTagColumnsSet3(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var secondProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                return new TagColumns(id, bucketId, firstProperties, secondProperties);
            }

            /// <summary>
            /// Runs in the constraints callback for table 39, keyed to AppFSMBuckets39.
            /// </summary>
            internal void AddTagKeysSet3(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags39", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags39_AppFSMBuckets39_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Set4 belongs to the table suffixed 4, not 40, so the set number does not follow the
            /// table number here.
            /// </summary>
            internal TagColumns AddTagColumnsSet4(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var secondProperties = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                return new TagColumns(id, bucketId, firstProperties, secondProperties);
            }

            /// <summary>
            /// Runs in the constraints callback for table 4. The key names and principal table all
            /// use suffix 4, so they must stay in step with the table created with
            /// AddTagColumnsSet4.
            /// </summary>
            internal void AddTagKeysSet4(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags4", x => x.Id);
                // As with the other sets, deleting a row in AppFSMBuckets4 cascades to its tags.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags4_AppFSMBuckets4_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
