/*
 * Defines the columns and keys of four tag tables for the PostgreSQL initial schema:
 * AppFSMBucketTags7 to AppFSMBucketTags9 and AppJobQueueTags0. Each Create method builds four
 * AddColumnOperation builders from a ColumnsBuilder and wraps them in a quad object. The matching
 * Add...Keys method takes a CreateTableBuilder typed on that same quad, so its key selectors reach
 * the columns through the quad's Id and BucketId or QueueId properties. Bucket and queue tables
 * use two distinct quad types, so a bucket column set cannot be given to the queue key method, or
 * the reverse.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using BucketTagColumns = global::OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using QueueTagColumns = global::OperationBuilderQuad2<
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
            /// Builds, in order, an identity bigint key, a required bigint parent reference and two
            /// nullable strings of up to 16384 characters; the quad takes them by position, so this
            /// order must match its parameters.
            /// </summary>
            internal BucketTagColumns CreateBucketTagColumns7(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn makes PostgreSQL generate the first column's value when
                // an insert omits it, while still accepting a value that is supplied explicitly.
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Adds the constraints for table 7; the foreign key needs AppFSMBuckets7 to exist with
            /// an Id column at the moment the constraint is created.
            /// </summary>
            internal void AddBucketTagKeys7(CreateTableBuilder<BucketTagColumns> table)
            {
                // The primary key sits on the identity column and is named PK_ plus the table
                // name.
                table.PrimaryKey("PK_AppFSMBucketTags7", x => x.Id);
                // Cascade means deleting a row of AppFSMBuckets7 also deletes every tag row whose
                // BucketId holds that row's Id; inserting a BucketId with no matching bucket is
                // refused.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags7_AppFSMBuckets7_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same four columns as table 7: the declared type and maxLength both say 16384, so a
            /// 20000-character string is rejected as too long.
            /// </summary>
            internal BucketTagColumns CreateBucketTagColumns8(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 8, pointing BucketId at AppFSMBuckets8 with cascading delete.
            /// </summary>
            internal void AddBucketTagKeys8(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags8", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags8_AppFSMBuckets8_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same column layout as tables 7 and 8; the three bucket column methods differ only in
            /// the table they serve.
            /// </summary>
            internal BucketTagColumns CreateBucketTagColumns9(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 9; each tag table's foreign key targets only the bucket table with
            /// the same number, so tags 9 refer to buckets 9.
            /// </summary>
            internal void AddBucketTagKeys9(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags9", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags9_AppFSMBuckets9_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The layout matches the bucket tags but is wrapped in the second quad type, whose key
            /// selectors use QueueId instead of BucketId.
            /// </summary>
            internal QueueTagColumns CreateQueueTagColumns0(ColumnsBuilder table)
            {
                return new QueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Primary key on Id and a cascading foreign key from QueueId to AppJobQueues0.Id, so
            /// removing a queue removes its tag rows; AppJobQueues0 must already exist when this
            /// constraint is created.
            /// </summary>
            internal void AddQueueTagKeys0(CreateTableBuilder<QueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags0", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags0_AppJobQueues0_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
