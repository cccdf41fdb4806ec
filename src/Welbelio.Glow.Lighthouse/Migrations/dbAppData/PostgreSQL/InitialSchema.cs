/*
 * Describes PostgreSQL columns and primary keys for three tables with the same layout, through a
 * nested helper of a partial Entity Framework Core migration. Each BuildColumns method turns a
 * columns builder into a tuple of seven add-column builders aliased as AppCacheColumns. Each
 * AddPrimaryKey method then keys a table of that tuple type on its Id member. The constraint names
 * carry the same numeric suffix as the builder methods that use them.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppCacheColumns = global::OperationBuilderTuple<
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
            /// <summary>
            /// Keys the table on the single Id member under a numbered name, so each table's
            /// constraint name stays distinct.
            /// </summary>
            internal void AddPrimaryKey10(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches10", x => x.Id);
            }

            /// <summary>
            /// Returns a bigint identity column, four nullable text columns, a nullable bigint and
            /// a required integer.
            /// </summary>
            internal AppCacheColumns BuildColumns10(ColumnsBuilder table)
            {
                // Arguments are positional, so reordering them changes which tuple member, such as
                // the Id used for the key, each column is bound to.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false));
            }

            /// <summary>
            /// Same key selector as set 10, differing only in the constraint name.
            /// </summary>
            internal void AddPrimaryKey11(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches11", x => x.Id);
            }

            /// <summary>
            /// Column layout is identical to BuildColumns10.
            /// </summary>
            internal AppCacheColumns BuildColumns11(ColumnsBuilder table)
            {
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false));
            }

            /// <summary>
            /// Names the constraint for the third table, keyed on the same Id member as sets 10 and
            /// 11.
            /// </summary>
            internal void AddPrimaryKey12(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches12", x => x.Id);
            }
        }
    }
}
