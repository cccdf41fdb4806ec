/*
 * Defines the shared column set and primary keys for two PostgreSQL bucket tables in an EF Core
 * migration. CreateBucketColumns2 builds eleven columns and packs them into one BucketColumns
 * value. ConfigureBuckets29Table and ConfigureBuckets3Table each take a table builder typed on
 * that value and key it on its Id member.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using BucketColumns = global::OperationBuilderTuple2<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureBuckets29Table(CreateTableBuilder<BucketColumns> table)
            {
                // The key covers Id alone; PostgreSQL backs it with an index of this name, so it
                // must differ from every other index name in the schema.
                table.PrimaryKey("PK_AppFSMBuckets29", x => x.Id);
            }

            internal BucketColumns CreateBucketColumns2(ColumnsBuilder table)
            {
                // Identity by default lets PostgreSQL fill Id when an insert omits it, while still
                // accepting an explicit value.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                // maxLength repeats the varchar length so the model's limit matches the column's.
                var text1 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var text2 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var text3 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var text4 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                // Unlike id, this bigint accepts NULL.
                var number = table.Column<long>(type: "bigint", nullable: true);
                var data1 = table.Column<string>(type: "text", nullable: true);
                var data2 = table.Column<string>(type: "text", nullable: true);
                // These three columns reject NULL, so every row must supply them.
                var count = table.Column<int>(type: "integer", nullable: false);
                var flag1 = table.Column<bool>(type: "boolean", nullable: false);
                var flag2 = table.Column<bool>(type: "boolean", nullable: false);
                // Arguments bind by position, so this order must follow the tuple's constructor or
                // columns land on the wrong members.
                return new BucketColumns(id, text1, text2, text3, text4, number, data1, data2, count, flag1, flag2);
            }

            internal void ConfigureBuckets3Table(CreateTableBuilder<BucketColumns> table)
            {
                // Same column shape as table 29, with its own key name.
                table.PrimaryKey("PK_AppFSMBuckets3", x => x.Id);
            }
        }
    }
}
