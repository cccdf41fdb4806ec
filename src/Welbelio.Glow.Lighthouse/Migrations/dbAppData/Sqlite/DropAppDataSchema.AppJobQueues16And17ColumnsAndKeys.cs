/*
 * Describes the columns and primary keys for job queue tables in an Entity Framework Core Sqlite
 * migration. DefineColumns6 declares ten columns and bundles their builders into a ColumnSet.
 * SetPrimaryKey16 and SetPrimaryKey17 take a table builder typed on that same ColumnSet and key it
 * on its Id member.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using ColumnSet = ColumnBuilderTuple<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The lambda reads Id from the ColumnSet, so this applies only to a table whose
            /// columns came back as a ColumnSet.
            /// </summary>
            internal void SetPrimaryKey16(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppJobQueues16", x => x.Id);
            }

            internal ColumnSet DefineColumns6(ColumnsBuilder table)
            {
                // The Autoincrement annotation has Sqlite generate each new Id, so inserts need
                // not supply it.
                var Id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var nameSpace = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var shortName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var commandLine = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var AppId = table.Column<long>(type: "INTEGER", nullable: true);
                var dagLink = table.Column<string>(type: "TEXT", nullable: true);
                var Verifier = table.Column<string>(type: "TEXT", nullable: true);
                // The flags below are bools stored as non-null INTEGER, because Sqlite has no
                // separate boolean type.
                var ProcessTag = table.Column<int>(type: "INTEGER", nullable: false);
                var streaming = table.Column<bool>(type: "INTEGER", nullable: false);
                var hungry = table.Column<bool>(type: "INTEGER", nullable: false);

                // Arguments are positional, so reordering them changes which builder each tuple
                // slot holds.
                return new ColumnSet(Id, nameSpace, shortName, commandLine, AppId, dagLink, Verifier, ProcessTag, streaming, hungry);
            }

            /// <summary>
            /// Same key as SetPrimaryKey16, but the constraint is named for table 17.
            /// </summary>
            internal void SetPrimaryKey17(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppJobQueues17", x => x.Id);
            }
        }
    }
}
