/*
 * Declares the columns and the primary-key constraint for a PostgreSQL table created by an Entity
 * Framework Core migration. BuildColumns3 and BuildColumnsVariant each declare the same eleven
 * columns on a ColumnsBuilder and return their AddColumnOperation builders as one
 * OperationBuilderTuple2. That tuple type is also the type argument of the CreateTableBuilder that
 * ConfigurePrimaryKey2 takes. So a table creation can take one of the column methods as its
 * columns callback and ConfigurePrimaryKey2 as its constraints callback, and the compiler checks
 * the key lambda against the same columns type.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares columns in a fixed order and passes them to the tuple constructor in that
            /// same order. The tuple's positions therefore follow the order of the Column calls
            /// below, and reordering either list changes which builder sits in which slot.
            /// </summary>
            internal global::OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildColumns3(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // A non-null bigint whose values PostgreSQL generates as an identity by default.
                // An insert that leaves the column out gets the next sequence value, while an
                // insert that supplies a value explicitly still succeeds.
                var x = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                // The explicit store type goes into the DDL as written, and maxLength records the
                // same limit of 1024 characters on the operation. A change to one should also be
                // made in the other.
                var y = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var p = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var q = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                // Allows four times the length of the three columns above, 4096 characters against
                // 1024, and is also nullable.
                var r = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                // Unlike x, this bigint is nullable and has no value-generation annotation, so it
                // stays null unless a value is written.
                var u = table.Column<long>(type: "bigint", nullable: true);
                // Unbounded text in PostgreSQL, so no maxLength is given for v or ew.
                var v = table.Column<string>(type: "text", nullable: true);
                var ew = table.Column<string>(type: "text", nullable: true);
                // Non-null with no default value here, so every inserted row must supply this
                // integer.
                var y2 = table.Column<int>(type: "integer", nullable: false);
                // z2 and a3 are non-null booleans with no default, so an insert must supply both
                // of them.
                var z2 = table.Column<bool>(type: "boolean", nullable: false);
                var a3 = table.Column<bool>(type: "boolean", nullable: false);
                // Target-typed new builds the OperationBuilderTuple2 named in the return type,
                // with its eleven arguments in declaration order.
                return new(x, y, p, q, r, u, v, ew, y2, z2, a3);
            }

            /// <summary>
            /// The CreateTableBuilder's type argument is exactly the tuple type returned by the two
            /// column methods, so this method fits only a table whose columns came from one of
            /// them.
            /// </summary>
            internal void ConfigurePrimaryKey2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The lambda selects the Id member of the columns object, and EF Core uses the
                // selected member to identify the key column. The constraint name is given
                // explicitly, so the database gets exactly PK_AppFSMBuckets2.
                table.PrimaryKey("PK_AppFSMBuckets2", x => x.Id);
            }

            /// <summary>
            /// Declares the same types, lengths, nullability and identity annotation as
            /// BuildColumns3, in the same order, and returns the same tuple type. Either method can
            /// therefore supply the columns for the table whose key ConfigurePrimaryKey2 sets, and
            /// a change to one column list leaves the two methods out of step unless it is made in
            /// both.
            /// </summary>
            internal global::OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildColumnsVariant(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The same identity-by-default bigint as in BuildColumns3: PostgreSQL generates a
                // value when an insert omits it.
                var x = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var y = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var p = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var q = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var r = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                var u = table.Column<long>(type: "bigint", nullable: true);
                var v = table.Column<string>(type: "text", nullable: true);
                var ew = table.Column<string>(type: "text", nullable: true);
                // Matches BuildColumns3 here as well: a non-null integer followed by two non-null
                // booleans, none of them with a default.
                var y2 = table.Column<int>(type: "integer", nullable: false);
                var z2 = table.Column<bool>(type: "boolean", nullable: false);
                var a3 = table.Column<bool>(type: "boolean", nullable: false);
                // Passes the eleven builders in declaration order, so slot positions match those
                // that BuildColumns3 returns.
                return new(x, y, p, q, r, u, v, ew, y2, z2, a3);
            }
        }
    }
}
