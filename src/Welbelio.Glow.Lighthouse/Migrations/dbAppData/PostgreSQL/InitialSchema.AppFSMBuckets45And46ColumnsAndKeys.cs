/*
 * Builds the shared column layout and the primary keys for two bucket tables in a PostgreSQL
 * migration. BuildBucketColumns6 adds eleven columns to a ColumnsBuilder and returns them bundled
 * as a BucketColumns tuple. A create-table builder typed over that tuple is then handed to
 * AddBucketsPrimaryKey45 or AddBucketsPrimaryKey46, which key it on Id, so the columns must exist
 * before either key method runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using BucketColumns = OperationBuilderTuple2<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares the PK_AppFSMBuckets45 constraint over the tuple's Id column.
            /// </summary>
            internal void AddBucketsPrimaryKey45(CreateTableBuilder<BucketColumns> table)
            {
                // Primary Key - Id
                table.PrimaryKey("PK_AppFSMBuckets45", x => x.Id);
            }

            /// <summary>
            /// The constructor arguments must follow the BucketColumns positions exactly, or the Id
            /// selected by the key methods would refer to a different column.
            /// </summary>
            internal BucketColumns BuildBucketColumns6(ColumnsBuilder table)
            {
                // Identity by default lets PostgreSQL generate Id while still accepting explicit
                // values; it is non-null because it becomes the primary key.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                // The maxLength matches the varchar length so the model and the column type agree.
                var bucket = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var namespaceName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var path = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var cdnDownloadUrl = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                // Unlike Id, this bigint column allows nulls.
                var ids = table.Column<long>(type: "bigint", nullable: true);
                var mime = table.Column<string>(type: "text", nullable: true);
                var eTag = table.Column<string>(type: "text", nullable: true);
                // A PostgreSQL integer holds at most 2,147,483,647, so larger sizes will not fit.
                var size = table.Column<int>(type: "integer", nullable: false);
                var isAttached = table.Column<bool>(type: "boolean", nullable: false);
                var toBeEncoded = table.Column<bool>(type: "boolean", nullable: false);
                return new BucketColumns(id, bucket, namespaceName, path, cdnDownloadUrl, ids, mime, eTag, size, isAttached, toBeEncoded);
            }

            /// <summary>
            /// Declares the PK_AppFSMBuckets46 constraint, which differs from the 45 variant only
            /// in its name.
            /// </summary>
            internal void AddBucketsPrimaryKey46(CreateTableBuilder<BucketColumns> table)
            {
                // Primary Key - Id
                table.PrimaryKey("PK_AppFSMBuckets46", x => x.Id);
            }
        }
    }
}
