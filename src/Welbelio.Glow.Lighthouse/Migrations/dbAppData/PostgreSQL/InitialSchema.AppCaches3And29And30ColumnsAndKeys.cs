/*
 * Defines column sets and primary keys for cache tables 3, 29 and 30 in a PostgreSQL EF Core
 * migration. Each DefineColumns method turns a ColumnsBuilder into a tuple of seven column
 * builders. The matching ConfigurePrimaryKey method gets a table builder typed on that tuple and
 * marks its Id member as the key, as CreateTable's columns and constraints callbacks would.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The name given here becomes the constraint name in the database, so renaming it changes
        /// the generated DDL.
        /// </summary>
        internal void ConfigurePrimaryKey29(CreateTableBuilder<OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCaches29", x => x.Id);
        }

        /// <summary>
        /// Columns in order: identity bigint, 1024-character text, 4096-character text, nullable
        /// bigint, two more 1024-character texts, non-null integer.
        /// </summary>
        internal OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineColumns29(ColumnsBuilder table)
        {
            // IdentityByDefaultColumn lets PostgreSQL fill the first column when an insert leaves
            // it out, while still accepting explicit values. The final integer is NOT NULL and
            // gets no default here, so every insert must supply it.
            return new OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<int>(type: "integer", nullable: false));
        }

        internal void ConfigurePrimaryKey3(CreateTableBuilder<OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCaches3", x => x.Id);
        }

        /// <summary>
        /// Builds the same seven-column layout as DefineColumns29, so the key methods for 3 and 29
        /// accept either result.
        /// </summary>
        internal OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineColumns3(ColumnsBuilder table)
        {
            return new OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
        /// Table 30's columns must come from a method that returns this same seven-builder tuple
        /// type for the key lambda to bind to Id.
        /// </summary>
        internal void ConfigurePrimaryKey30(CreateTableBuilder<OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppCaches30", x => x.Id);
        }
    }
}
