/*
 * Declares twenty-four column definitions for one table through EF Core's ColumnsBuilder, each
 * with an explicit SQL Server store type, nullability and, for strings, a maximum length. The
 * builders are gathered in declaration order into a ColumnBuilderTuple2 and returned to the
 * caller, so the method only describes columns and issues no SQL itself. It sits in the
 * ColumnDefinitions helper nested inside the DropAppDataTables migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the ColumnsBuilder supplied by a CreateTable call; each Column call only
            /// records an AddColumnOperation and hands back its builder, which is why every result
            /// is kept in a local and returned.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateColumns10(ColumnsBuilder table)
            {
                // No name argument is passed to any Column call, so EF Core takes each column's
                // name from the member of the returned columns object that holds its builder.
                var uniqueId = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var primaryKey = table.Column<long>(type: "bigint", nullable: false);
                var username = table.Column<int>(type: "int", nullable: false);
                var passwordSalt = table.Column<int>(type: "int", nullable: false);
                var passwordHash = table.Column<int>(type: "int", nullable: false);
                // The store type is given directly as nvarchar(max); when a type string is
                // supplied EF Core uses it as written, and the maxLength value is carried on the
                // operation as separate metadata.
                var metadata = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var syncId = table.Column<long>(type: "bigint", nullable: false);
                var revision = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var checksum = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var path = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true);
                var size = table.Column<int>(type: "int", nullable: false);
                var aTime = table.Column<long>(type: "bigint", nullable: true);
                var cTime = table.Column<long>(type: "bigint", nullable: true);
                var mTime = table.Column<string>(type: "nvarchar(max)", nullable: true);
                var exists = table.Column<bool>(type: "bit", nullable: false);
                var doesNotHaveLocalChanges = table.Column<bool>(type: "bit", nullable: false);
                var authenticationToken = table.Column<long>(type: "bigint", nullable: false);
                var username2 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var idProjectInstance = table.Column<long>(type: "bigint", nullable: false);
                // Of the id-prefixed columns only this one accepts null; the other id and key
                // bigint columns in this method are declared non-nullable.
                var idVirtualFilesystem = table.Column<long>(type: "bigint", nullable: true);
                var idUser = table.Column<long>(type: "bigint", nullable: false);
                var project4IdUser = table.Column<long>(type: "bigint", nullable: false);
                var project4 = table.Column<long>(type: "bigint", nullable: false);
                // This is the only datetime2 column here, and nullable: true lets a row carry no
                // login time.
                var lastLoginTime = table.Column<DateTime>(type: "datetime2", nullable: true);

                // Argument order fixes each builder's slot in the tuple, so reordering these lines
                // changes which column lands in which position; the twenty-four arguments match
                // the twenty-four type parameters one for one.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    uniqueId,
                    primaryKey,
                    username,
                    passwordSalt,
                    passwordHash,
                    metadata,
                    syncId,
                    revision,
                    checksum,
                    path,
                    size,
                    aTime,
                    cTime,
                    mTime,
                    exists,
                    doesNotHaveLocalChanges,
                    authenticationToken,
                    username2,
                    idProjectInstance,
                    idVirtualFilesystem,
                    idUser,
                    project4IdUser,
                    project4,
                    lastLoginTime);
            }
        }
    }
}
