/*
 * Builds the PostgreSQL table shape for four bucket-tag tables, numbered 19, 2, 20 and 21. Each
 * table gets two methods. A Define method returns a TagColumns quad of four column builders. An
 * AddTagConstraints method takes the CreateTableBuilder typed on that quad and declares the
 * table's keys. The four column sets are identical, so only the constraint names and the principal
 * bucket table differ.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using TagColumns = OperationBuilderQuad<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the columns in a fixed order: an identity bigint, a required bigint, and two
            /// nullable strings of at most 16384 characters.
            /// </summary>
            internal TagColumns DefineTagColumns19(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn maps to GENERATED BY DEFAULT AS IDENTITY in PostgreSQL,
                // so inserts that supply an explicit first-column value are still accepted.
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Reads the Id and BucketId members of the quad, so the table builder must come from
            /// the columns that DefineTagColumns19 produced.
            /// </summary>
            internal void AddTagConstraints19(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey(name: "PK_AppFSMBucketTags19", columns: x => x.Id);
                // With Cascade, deleting a row in AppFSMBuckets19 also deletes every tag row whose
                // BucketId points to it.
                table.ForeignKey(name: "FK_AppFSMBucketTags19_AppFSMBuckets19_BucketId", column: x => x.BucketId, principalTable: "AppFSMBuckets19", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Despite the 22 suffix, this builds the same four columns that the
            /// AddTagConstraints22 keys refer to.
            /// </summary>
            internal TagColumns DefineTagColumns22(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The names and principal table used here are AppFSMBucketTags2 and AppFSMBuckets2,
            /// not 22, so the method suffix does not match the table number.
            /// </summary>
            internal void AddTagConstraints22(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey(name: "PK_AppFSMBucketTags2", columns: x => x.Id);
                table.ForeignKey(name: "FK_AppFSMBucketTags2_AppFSMBuckets2_BucketId", column: x => x.BucketId, principalTable: "AppFSMBuckets2", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column layout as set 19, for table 20.
            /// </summary>
            internal TagColumns DefineTagColumns20(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Ties tags of table 20 to AppFSMBuckets20, and deleting a bucket there removes its
            /// tags.
            /// </summary>
            internal void AddTagConstraints20(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey(name: "PK_AppFSMBucketTags20", columns: x => x.Id);
                table.ForeignKey(name: "FK_AppFSMBucketTags20_AppFSMBuckets20_BucketId", column: x => x.BucketId, principalTable: "AppFSMBuckets20", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column layout as set 19, for table 21.
            /// </summary>
            internal TagColumns DefineTagColumns21(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Declares the primary key on Id and the cascading BucketId foreign key to
            /// AppFSMBuckets21.
            /// </summary>
            internal void AddTagConstraints21(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey(name: "PK_AppFSMBucketTags21", columns: x => x.Id);
                table.ForeignKey(name: "FK_AppFSMBucketTags21_AppFSMBuckets21_BucketId", column: x => x.BucketId, principalTable: "AppFSMBuckets21", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
