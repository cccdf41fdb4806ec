/*
 * Supplies the column and key definitions for one SQLite table inside the DropAppDataSchema
 * migration. BuildColumns27 returns sixteen column builders packed into a single ColumnsTuple
 * value. AddConstraints then receives a CreateTableBuilder typed by that same tuple. Its key
 * lambdas select tuple members, so the column order in BuildColumns27 decides which physical
 * column each key uses. Both methods live in the nested ColumnDefinitions class and share no
 * state.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using ColumnsTuple = global::OperationBuilderTuple3<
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
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Only the first column carries the Sqlite:Autoincrement annotation, so SQLite generates
        /// its values on insert. The other columns give their own CLR type, storage type,
        /// nullability and length limit; for example, the first string column is TEXT capped at
        /// 16384 characters, while the second string and the byte array allow up to 16777216.
        /// </summary>
        internal ColumnsTuple BuildColumns27( ColumnsBuilder table )
        {
            // The constructor takes sixteen arguments of the same type, so nothing checks their
            // order. Swapping two lines silently changes what the tuple members, and the key
            // lambdas that read them, refer to. The DateTime values use the TEXT storage type in
            // this schema.
            return new ColumnsTuple(
                table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<int>(type: "INTEGER", nullable: true),
                table.Column<int>(type: "INTEGER", nullable: true),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<DateTime>(type: "TEXT", nullable: false),
                table.Column<DateTime>(type: "TEXT", nullable: false));
        }

        /// <summary>
        /// The lambdas here pick members of ColumnsTuple, not column names, so they depend on the
        /// positions fixed in BuildColumns27.
        /// </summary>
        internal void AddConstraints( CreateTableBuilder<ColumnsTuple> table )
        {
            // Names the primary key explicitly as PK_AppCacheEntries39, on the tuple's Id member.
            table.PrimaryKey("PK_AppCacheEntries39", x => x.Id);
            // Links CacheId to Id in AppCaches39; with ReferentialAction.Cascade, deleting a row
            // there also deletes the rows here that reference it.
            table.ForeignKey(
                name: "FK_AppCacheEntries39_AppCaches39_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
