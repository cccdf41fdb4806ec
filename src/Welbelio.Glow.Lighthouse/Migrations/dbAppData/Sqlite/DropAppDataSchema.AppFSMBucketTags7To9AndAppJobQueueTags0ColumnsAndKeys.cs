/*
 * Defines, for SQLite, the columns and keys of four tag tables: AppFSMBucketTags7, 8 and 9, and
 * AppJobQueueTags0. Each Build method declares an autoincrement Id, a required parent id and two
 * nullable text columns. It bundles their builders into one quad object, whose type then
 * parameterizes the CreateTableBuilder passed to the matching Add method. That Add method selects
 * members of the quad by lambda to declare a primary key on Id and a cascading foreign key to the
 * parent table, so the keys refer to the columns the Build method made.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration {
    private sealed partial class ColumnDefinitions {
        /// <summary>
        /// Returns the four column builders in the order id, bucket id, tag value, tag name.
        /// </summary>
        internal OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildBucketTagColumns7(ColumnsBuilder table) {
            // The Sqlite:Autoincrement annotation makes this an AUTOINCREMENT key, so SQLite does
            // not reuse the Id of a deleted row.
            ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", value: true);
            // Not nullable, because every tag row must point to a bucket through the foreign key
            // added in AddBucketTagKeys7.
            ColumnBuilder bucketId = table.Column<long>(type: "INTEGER", nullable: false);
            // SQLite does not enforce the 16384 length on TEXT columns; the limit lives only in
            // the column definition.
            ColumnBuilder tagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            ColumnBuilder tagName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            // The quad carries the builders so the keys method can refer to them as x.Id and
            // x.BucketId.
            return new OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, bucketId, tagValue, tagName);
        }

        /// <summary>
        /// Expects the builder of a CreateTable call whose columns came from
        /// BuildBucketTagColumns7, since the key lambdas read that quad's Id and BucketId members.
        /// </summary>
        internal void AddBucketTagKeys7(CreateTableBuilder<OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table) {
            table.PrimaryKey("PK_AppFSMBucketTags7", x => x.Id);
            // Cascade means deleting an AppFSMBuckets7 row also deletes every tag row whose
            // BucketId equals its Id.
            table.ForeignKey(
                name: "FK_AppFSMBucketTags7_AppFSMBuckets7_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets7",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Same four columns as BuildBucketTagColumns7, here for AppFSMBucketTags8.
        /// </summary>
        internal OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildBucketTagColumns8(ColumnsBuilder table) {
            ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", value: true);
            ColumnBuilder bucketId = table.Column<long>(type: "INTEGER", nullable: false);
            ColumnBuilder tagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            ColumnBuilder tagName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            return new OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, bucketId, tagValue, tagName);
        }

        /// <summary>
        /// Keys for AppFSMBucketTags8, whose tags cascade from AppFSMBuckets8.
        /// </summary>
        internal void AddBucketTagKeys8(CreateTableBuilder<OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table) {
            table.PrimaryKey("PK_AppFSMBucketTags8", x => x.Id);
            table.ForeignKey(
                name: "FK_AppFSMBucketTags8_AppFSMBuckets8_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Same four columns again, here for AppFSMBucketTags9.
        /// </summary>
        internal OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildBucketTagColumns9(ColumnsBuilder table) {
            ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", value: true);
            ColumnBuilder bucketId = table.Column<long>(type: "INTEGER", nullable: false);
            ColumnBuilder tagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            ColumnBuilder tagName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            return new OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, bucketId, tagValue, tagName);
        }

        /// <summary>
        /// Keys for AppFSMBucketTags9, whose tags cascade from AppFSMBuckets9.
        /// </summary>
        internal void AddBucketTagKeys9(CreateTableBuilder<OperationBuilderQuad<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table) {
            table.PrimaryKey("PK_AppFSMBucketTags9", x => x.Id);
            table.ForeignKey(
                name: "FK_AppFSMBucketTags9_AppFSMBuckets9_BucketId",
                column: x => x.BucketId,
                principalTable: "AppFSMBuckets9",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Returns OperationBuilderQuad2 rather than OperationBuilderQuad, because its second
        /// member is read as QueueId instead of BucketId; otherwise the columns match the bucket
        /// tag tables.
        /// </summary>
        internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobQueueTagColumns0(ColumnsBuilder table) {
            ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", value: true);
            ColumnBuilder queueId = table.Column<long>(type: "INTEGER", nullable: false);
            ColumnBuilder tagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            ColumnBuilder tagName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
            return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, queueId, tagValue, tagName);
        }

        internal void AddJobQueueTagKeys0(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table) {
            table.PrimaryKey("PK_AppJobQueueTags0", x => x.Id);
            // Deleting an AppJobQueues0 row also deletes its tag rows.
            table.ForeignKey(
                name: "FK_AppJobQueueTags0_AppJobQueues0_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues0",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
