/*
 * Describes, for an Entity Framework Core migration on PostgreSQL, the eleven columns of a bucket
 * table and its primary key. Two builder methods each turn a ColumnsBuilder into a BucketColumns
 * tuple of eleven AddColumnOperation builders. The key method takes a CreateTableBuilder typed
 * over that tuple, so it works on a table whose columns came from one of those builders. Both
 * column builders define the same column list.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using BucketColumns = global::OperationBuilderTuple2<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Builds the columns in a fixed order: an identity bigint, three 1024-character strings,
        /// one 4096-character string, a nullable bigint, two unbounded text columns, then a
        /// required integer and two required booleans. The arguments are positional, so moving one
        /// changes which tuple slot holds that column.
        /// </summary>
        internal BucketColumns BuildColumns6(ColumnsBuilder table)
        {
            // Each maxLength matches the length in its SQL type, so the model's limit and the
            // database's limit stay equal. The text columns carry no limit.
            return new BucketColumns(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<int>(type: "integer", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false));
        }

        /// <summary>
        /// Adds the key to a table whose columns came from a BucketColumns builder. The lambda
        /// picks the key column from that tuple instead of naming it by string.
        /// </summary>
        internal void AddPrimaryKey3(CreateTableBuilder<BucketColumns> table)
        {
            // The constraint name is fixed, so renaming it here changes the name PostgreSQL stores
            // for the key.
            table.PrimaryKey("PK_AppFSMBuckets30", x => x.Id);
        }

        /// <summary>
        /// Returns the same eleven column definitions as BuildColumns6, in the same order, so a
        /// table built from either has one layout and one tuple type. A change to one list has to
        /// be made in the other to keep them alike.
        /// </summary>
        internal BucketColumns BuildColumnsCopy(ColumnsBuilder table)
        {
            // IdentityByDefaultColumn makes PostgreSQL generate the first column as an identity by
            // default, so inserts may leave it out and still supply an explicit value when needed.
            return new BucketColumns(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<int>(type: "integer", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false));
        }
    }
}
