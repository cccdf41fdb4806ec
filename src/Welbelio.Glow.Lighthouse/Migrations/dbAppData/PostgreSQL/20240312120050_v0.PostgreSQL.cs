/*
 * Defines the PostgreSQL columns and primary key for one table in an Entity Framework Core
 * migration. Two builder methods each wrap the same eleven column definitions in an
 * OperationBuilderTuple2. AddPrimaryKey then sets the key on that tuple's Id inside a table
 * builder typed by it, so it fits only a table whose columns came from one of those methods.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The first column is a non-null bigint that uses PostgreSQL identity-by-default
            /// generation, which supplies a value when an insert gives none. Three string columns
            /// are capped at 1024 characters and one at 4096, with the same limit in both the type
            /// and maxLength. The two text columns have no length cap.
            /// </summary>
            internal OperationBuilderTuple2 BuildColumns2(ColumnsBuilder table)
            {
                return new OperationBuilderTuple2(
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

            internal void AddPrimaryKey(CreateTableBuilder<OperationBuilderTuple2> table)
            {
                // The constraint name given here is the one created in the database, so renaming
                // it renames the constraint.
                table.PrimaryKey("PK_AppFSMBuckets14", x => x.Id);
            }

            /// <summary>
            /// Builds the same column types, lengths, nullability and identity setting as
            /// BuildColumns2, in the same order, so an edit to one must be repeated in the other to
            /// keep them matching.
            /// </summary>
            internal OperationBuilderTuple2 BuildColumnsAlternate(ColumnsBuilder table)
            {
                return new OperationBuilderTuple2(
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
