/*
 * Supplies the column and primary-key definitions that an EF Core migration passes to CreateTable
 * for a PostgreSQL table. BuildTableColumns and BuildTableColumnsCopy each return the same eleven
 * column builders packed into the aliased tuple type. AddPrimaryKey7 then declares the key on the
 * tuple's Id member, so it runs in the constraints callback after the columns callback has
 * produced that tuple.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using ColumnsTuple = OperationBuilderTuple2<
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
            /// Each builder fills the tuple constructor slot in the same position, so reordering
            /// these calls changes which tuple member gets which column type.
            /// </summary>
            internal ColumnsTuple BuildTableColumns(ColumnsBuilder table)
            {
                // The first column is a non-null bigint with identity-by-default, so PostgreSQL
                // generates its value unless an insert supplies one. String columns pass a
                // maxLength equal to the length in their store type, 1024 for character
                // varying(1024), while the text columns have no limit.
                return new ColumnsTuple(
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
            /// The string becomes the primary-key constraint name in the database.
            /// </summary>
            internal void AddPrimaryKey7(CreateTableBuilder<ColumnsTuple> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets5", x => x.Id);
            }

            /// <summary>
            /// Builds new builders with the same types, lengths, nullability and identity
            /// annotation as BuildTableColumns; an edit to one method does not carry over to the
            /// other.
            /// </summary>
            internal ColumnsTuple BuildTableColumnsCopy(ColumnsBuilder table)
            {
                return new ColumnsTuple(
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
}
