/*
 * Builds the column layout for one table of the PostgreSQL initial-schema migration: 24 columns,
 * each with a PostgreSQL store type, a CLR type and a nullability flag, created in a fixed order
 * from the given ColumnsBuilder. No column names are passed, so each column is identified only by
 * its position in the returned tuple. The string columns pair a character varying(n) type with a
 * matching maxLength, so the database limit and the model limit agree. The method is an internal
 * member of the nested ColumnDefinitions class and keeps no state between calls.
 */
using global::System;
using global::Welbelio.Glow.Lighthouse.AppDataDatabase;
using global::Microsoft.EntityFrameworkCore;
using global::Microsoft.EntityFrameworkCore.Infrastructure;
using global::Microsoft.EntityFrameworkCore.Migrations;
using global::Microsoft.EntityFrameworkCore.Migrations.Operations;
using global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using global::Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using global::Pomelo.EntityFrameworkCore.MySql.Migrations;
using global::Welbelio.Glow.Base;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each call to table.Column creates a new add-column operation, so calling this method
            /// twice on the same builder defines every column twice. The return type lists 24
            /// identical OperationBuilder&lt;AddColumnOperation&gt; slots. Because the slots share
            /// one type, the compiler cannot catch a column swapped or moved to another slot; only
            /// its position distinguishes it.
            /// </summary>
            internal ColumnBuilderTuple2<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns58(ColumnsBuilder table)
            {
                // The arguments run in slot order, from a non-nullable uuid first to a nullable
                // timestamp with time zone last. Reordering, inserting or removing an argument
                // shifts every later column into a different tuple slot, so slot order must be
                // kept stable. Of the 24 columns, 14 are non-nullable, and those rows need a value
                // on every insert. The other 10 are nullable: four strings, three single bigints,
                // the bigint[] array and the timestamp. An example of matched limits is the
                // 4096-character column, whose type is character varying(4096) and whose maxLength
                // is 4096; the column as a whole may also be null.
                return new ColumnBuilderTuple2<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long[]>(type: "bigint[]", nullable: true),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: true));
            }
        }
    }
}
