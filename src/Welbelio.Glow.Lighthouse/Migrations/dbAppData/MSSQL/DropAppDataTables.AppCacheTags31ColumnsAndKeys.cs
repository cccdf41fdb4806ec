/*
 * Supplies the column and key definitions that a SQL Server migration, nested in
 * DropAppDataTables, uses to build the AppCacheTags31 table and a sixteen-column cache table.
 * DefineTagColumns3 and DefineCacheColumns5 each turn a ColumnsBuilder into a tuple of
 * AddColumnOperation builders, and the argument order of each tuple constructor fixes which slot,
 * and so which property, every column lands in. AddTagConstraints works on a CreateTableBuilder
 * typed over the same four-slot tuple that DefineTagColumns3 returns, and adds the primary key and
 * the cascading link to AppCaches31 through the Id and CacheId properties. No state is kept
 * between the calls; each method only builds or annotates operations on the builder it is given.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the four tag columns in fixed slot order: an identity bigint, a required
            /// bigint, then two nullable nvarchar(max) strings. EF Core names each column after the
            /// columns object's property when no name is passed, so moving an argument in the
            /// constructor below moves that column's definition under a different name, and the key
            /// lambdas in AddTagConstraints rely on the Id and CacheId slots.
            /// </summary>
            internal BuilderTuple4 < Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation >> DefineTagColumns3(
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The first column gets the SQL Server identity annotation with seed 1 and
                // increment 1, so the database generates its values, e.g. 1, 2, 3 for the first
                // three rows inserted into an empty table. The store type is given explicitly as
                // nvarchar(max), so the maxLength of 16384 is carried on the operation next to it
                // rather than choosing the SQL type.
                BuilderTuple4 < Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation > , Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder < Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation >> columns = new(table.Column < long > (type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"), table.Column < long > (type: "bigint", nullable: false), table.Column < string > (type: "nvarchar(max)", maxLength: 16384, nullable: true), table.Column < string > (
                    type: "nvarchar(max)", maxLength: 16384,
                    nullable: true));

                return columns;
            }

            /// <summary>
            /// Adds the keys for the tag table and returns nothing. Its parameter type only accepts
            /// a CreateTableBuilder whose columns object is the four-slot tuple that
            /// DefineTagColumns3 produces, so the Id and CacheId properties it selects must exist
            /// on that tuple.
            /// </summary>
            internal void AddTagConstraints(
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<
        BuilderTuple4<
            Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.
                OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.
                    Operations.AddColumnOperation>,
            Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.
                OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.
                    Operations.AddColumnOperation>,
            Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.
                OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.
                    Operations.AddColumnOperation>,
            Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.
                OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.
                    Operations.AddColumnOperation>>> table)
            {
                // The primary key covers the single Id column, the identity column from slot one,
                // under the constraint name PK_AppCacheTags31.
                table.PrimaryKey(
                    name: "PK_AppCacheTags31",
                    columns: x => x.Id);
                // Each tag row's CacheId must match an existing Id in AppCaches31, and with
                // Cascade, deleting a cache row also deletes every tag row that points to it. SQL
                // Server needs AppCaches31 to exist when this constraint is created.
                table.ForeignKey(
                    name: "FK_AppCacheTags31_AppCaches31_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the sixteen cache columns in slot order: identity bigint, required bigint,
            /// nullable nvarchar(max) of 16384, two required ints, a bigint with no explicit
            /// nullability, a nullable nvarchar(max) and a nullable varbinary(max) each of
            /// 16777216, a nullable bigint, two nullable ints, two nullable bigints, a required
            /// bigint and two required datetime2 values.
            /// </summary>
            internal OperationBuilderTuple3<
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
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineCacheColumns5(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The sixth column passes no nullable argument, so its nullability is whatever the
                // ColumnsBuilder.Column default gives for long, unlike its neighbours, which state
                // it. The two large columns use maxLength 16777216, which is 1024 times the 16384
                // used for the shorter string. As with the tag columns, the explicit (max) store
                // types decide the SQL type. Slot order matters here too, since each column is
                // named after the tuple property it is placed in.
                OperationBuilderTuple3<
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
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
                    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> columns = new(table.Column < long > (type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"), table.Column < long > (type: "bigint", nullable: false), table.Column < string > (type: "nvarchar(max)", maxLength: 16384, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<long>(type: "bigint"),
                table.Column<string>(
                    type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                table.Column<byte[]>(
                    type: "varbinary(max)", maxLength: 16777216, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<int>(type: "int", nullable: true),
                table.Column<int>(type: "int", nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<DateTime>(type: "datetime2", nullable: false),
                table.Column<DateTime>(type: "datetime2", nullable: false));

                // The returned tuple is the value a CreateTable columns lambda would yield, so its
                // property names become the column names and the targets for any key lambdas.
                return columns;
            }
        }
    }
}
