/*
 * Defines, for the PostgreSQL initial-schema migration, one table's twenty-four columns as
 * add-column operations and returns them bundled in a single generic value. The caller passes in
 * the ColumnsBuilder it received for the table. Each Column call records one column with its
 * PostgreSQL store type and nullability. The method then only groups the resulting builders by
 * position, so each column's meaning depends on which slot it occupies in the returned value.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using Welbelio.Glow.Lighthouse.AppDataDatabase;

using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns twenty-four operation builders. The number of type arguments here, the
            /// number in the constructor call below and the number of values passed must stay
            /// equal, so adding or removing a column means editing all three.
            /// </summary>
            internal global::ColumnBuilderTuple2<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineColumns23(ColumnsBuilder table)
            {
                // Twenty-three of the columns are kept in locals numbered in order, and each
                // number matches the slot that column fills in the returned value; for example,
                // column6 goes into the sixth slot.
                var column1 = table.Column<Guid>(type: "uuid", nullable: false);
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "integer", nullable: false);
                var column4 = table.Column<int>(type: "integer", nullable: false);
                var column5 = table.Column<int>(type: "integer", nullable: false);
                // Text columns state their length twice, inside the store type and as maxLength.
                // Both say 4096 here, and they should be changed together.
                var column6 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                var column8 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var column9 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var column10 = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true);
                var column11 = table.Column<int>(type: "integer", nullable: false);
                // This bigint column and the next one allow NULL, while column2, column7 and the
                // other non-nullable bigint columns require a value in every row.
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                // Holds an array of 64-bit integers, stored as the PostgreSQL bigint[] type; the
                // whole array may be NULL.
                var column14 = table.Column<long[]>(type: "bigint[]", nullable: true);
                var column15 = table.Column<bool>(type: "boolean", nullable: false);
                var column16 = table.Column<bool>(type: "boolean", nullable: false);
                var column17 = table.Column<long>(type: "bigint", nullable: false);
                var column18 = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true);
                var column19 = table.Column<long>(type: "bigint", nullable: false);
                var column20 = table.Column<long>(type: "bigint", nullable: true);
                var column21 = table.Column<long>(type: "bigint", nullable: false);
                var column22 = table.Column<long>(type: "bigint", nullable: false);
                var column23 = table.Column<long>(type: "bigint", nullable: false);

                // The twenty-fourth column is built inline rather than in a local. It is a
                // nullable timestamp with time zone, and it fills the final slot after column23.
                return new global::ColumnBuilderTuple2<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23,
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: true));
            }
        }
    }

}
