/*
 * Supplies column and primary-key pieces for job queue tables in the PostgreSQL initial schema.
 * DefineColumns8 builds a ten-column set typed as the TableColumns tuple alias, and
 * ApplyPrimaryKey16 and ApplyPrimaryKey17 act on a CreateTableBuilder of that same tuple type.
 * Each key method therefore belongs in the constraints step of a CreateTable call whose columns
 * came from this shape.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using TableColumns = global::ColumnBuilderTuple<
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

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ApplyPrimaryKey16(CreateTableBuilder<TableColumns> table)
            {
                // Keys the table on the tuple's Id member. PostgreSQL backs the primary key with
                // an index of this name, which must be unique within the schema.
                table.PrimaryKey("PK_AppJobQueues16", x => x.Id);
            }

            internal TableColumns DefineColumns8(ColumnsBuilder table)
            {
                // The argument order fixes the tuple positions, so reordering these calls changes
                // which builder each member refers to. Only the first column uses
                // IdentityByDefault, so PostgreSQL fills it when an insert omits it but still
                // accepts an explicit value.
                return new TableColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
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

            internal void ApplyPrimaryKey17(CreateTableBuilder<TableColumns> table)
            {
                // This matches ApplyPrimaryKey16 except for the constraint name, which keeps the
                // keys of the two tables distinct.
                table.PrimaryKey("PK_AppJobQueues17", x => x.Id);
            }
        }
    }
}
