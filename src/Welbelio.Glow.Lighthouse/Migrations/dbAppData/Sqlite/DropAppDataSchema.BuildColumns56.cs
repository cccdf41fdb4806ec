/*
 * Declares the 24 columns of one table for an Entity Framework Core migration on SQLite, as
 * AddColumnOperation builders bundled into a ColumnBuilderTuple2. BuildColumns56 only describes
 * the columns through the ColumnsBuilder it is given; the database is not touched until the
 * caller's migration applies the returned builders. Each column's place in the tuple is set by its
 * place in the constructor call, so the order of the arguments matters as much as the definitions.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions {
        /// <summary>
        /// Every type argument is OperationBuilder&lt;AddColumnOperation&gt;, so the compiler
        /// cannot catch two arguments that are swapped. Reordering the columns below changes which
        /// tuple slot each definition fills, even though the code still compiles.
        /// </summary>
        internal ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns56(ColumnsBuilder table) {
            // A Guid is stored in a TEXT column because SQLite has no dedicated GUID type.
            var column1 = table.Column<Guid>(type: "TEXT", nullable: false);
            var column2 = table.Column<long>(type: "INTEGER", nullable: false);
            var column3 = table.Column<int>(type: "INTEGER", nullable: false);
            var column4 = table.Column<int>(type: "INTEGER", nullable: false);
            var column5 = table.Column<int>(type: "INTEGER", nullable: false);
            // The maxLength values (4096 here, 32, 2048 and 256 further down) are recorded on the
            // operation, but the declared store type stays plain TEXT.
            var column6 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
            var column7 = table.Column<long>(type: "INTEGER", nullable: false);
            var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
            var column9 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
            var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true);
            var column11 = table.Column<int>(type: "INTEGER", nullable: false);
            // Value types such as long are non-nullable in C#, so nullable: true is what lets this
            // column and the other nullable long columns hold no value.
            var column12 = table.Column<long>(type: "INTEGER", nullable: true);
            var column13 = table.Column<long>(type: "INTEGER", nullable: true);
            // This string column is the only one with no maxLength, so its TEXT column has no
            // recorded length limit.
            var column14 = table.Column<string>(type: "TEXT", nullable: true);
            // SQLite has no boolean type, so bool values are stored as INTEGER.
            var column15 = table.Column<bool>(type: "INTEGER", nullable: false);
            var column16 = table.Column<bool>(type: "INTEGER", nullable: false);
            var column17 = table.Column<long>(type: "INTEGER", nullable: false);
            var column18 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true);
            var column19 = table.Column<long>(type: "INTEGER", nullable: false);
            var column20 = table.Column<long>(type: "INTEGER", nullable: true);
            var column21 = table.Column<long>(type: "INTEGER", nullable: false);
            var column22 = table.Column<long>(type: "INTEGER", nullable: false);
            var column23 = table.Column<long>(type: "INTEGER", nullable: false);
            // Only 23 columns are held in locals; the 24th, a nullable DateTime stored as TEXT, is
            // built inline as the last argument. The builders are passed in declaration order, so
            // column1 fills the first slot and the DateTime column fills the 24th.
            return new ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11, column12, column13, column14, column15, column16, column17, column18, column19, column20, column21, column22, column23, table.Column<DateTime>(type: "TEXT", nullable: true));
        }
    }
}
