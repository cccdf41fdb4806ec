/*
 * Defines the columns and primary key of a SQLite job-queue table for an Entity Framework Core
 * migration. Two methods each return a tuple of ten add-column builders, and a third sets the key
 * on a table builder typed by that same tuple. Their signatures match the columns and constraints
 * callbacks of EF Core's CreateTable. SQLite types are given as storage classes: longs, ints and
 * bools map to INTEGER, and strings map to TEXT.
 */
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Returns ten column builders in a fixed order: an autoincrement non-null long, two
        /// nullable strings capped at 1024 characters, one capped at 4096, a nullable long, two
        /// unbounded nullable strings, a non-null int and two non-null bools. SQLite has no boolean
        /// type, so the bools are stored as INTEGER. SQLite TEXT does not enforce the maxLength
        /// values, so they only describe the model.
        /// </summary>
        internal ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobQueueColumns3(ColumnsBuilder table)
        {
            // The tuple's ten generic arguments must match the CreateTableBuilder type that
            // AddJobQueuePrimaryKey takes, or that method cannot be used as the constraints
            // callback.
            return new ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<string>(type: "TEXT", nullable: true),
                table.Column<string>(type: "TEXT", nullable: true),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<bool>(type: "INTEGER", nullable: false),
                table.Column<bool>(type: "INTEGER", nullable: false));
        }

        internal void AddJobQueuePrimaryKey(CreateTableBuilder<ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // Names the key PK_AppJobQueues42 and picks its column through the tuple's Id member.
            // SQLite accepts AUTOINCREMENT only on an INTEGER PRIMARY KEY, so the autoincrement
            // column has to be the one this key selects.
            table.PrimaryKey("PK_AppJobQueues42", x => x.Id);
        }

        /// <summary>
        /// Returns the same ten columns as DefineJobQueueColumns3, with the same order, types,
        /// lengths, nullability and autoincrement annotation, so either result fits
        /// AddJobQueuePrimaryKey. Any change to one must also be made in the other, or the two will
        /// build different table shapes.
        /// </summary>
        internal ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobQueueColumnsFallback(ColumnsBuilder table)
        {
            return new ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<string>(type: "TEXT", nullable: true),
                table.Column<string>(type: "TEXT", nullable: true),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<bool>(type: "INTEGER", nullable: false),
                table.Column<bool>(type: "INTEGER", nullable: false));
        }
    }
}
