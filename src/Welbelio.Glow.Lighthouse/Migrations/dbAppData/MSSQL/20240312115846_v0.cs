/*
 * Supplies the table-definition pieces an EF Core migration uses for two machine-related tables.
 * One helper declares three columns into a MachineTagRow. That row's properties are then the
 * targets of the lambda selectors that declare a composite key and two cascading foreign keys. The
 * states-table helper is generic over the column object and builds its selectors from property
 * names at runtime, so it works with any column type that exposes Id and FSMId.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
    [Migration("20240312115846_v0")]
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Keys the table on Id and adds a cascading foreign key from FSMId to
            /// AppFSMMachines13.Id, so deleting a machine removes its states; building either
            /// selector throws if TColumns lacks that property.
            /// </summary>
            internal static void CreateMachineStatesTable<TColumns>(CreateTableBuilder<TColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates13", ColumnSelector<TColumns>("Id"));
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates13_AppFSMMachines13_FSMId",
                    column: ColumnSelector<TColumns>("FSMId"),
                    principalTable: "AppFSMMachines13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal static MachineTagRow BuildMachineStateColumns(ColumnsBuilder table)
            {
                // The arguments are positional: the non-null Guid becomes FSMId, the non-null
                // bigint becomes TagId and the nullable nvarchar(max) becomes Value, so reordering
                // them swaps column types.
                return new MachineTagRow(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal static void CreateMachineTagTable(CreateTableBuilder<MachineTagRow> table)
            {
                // The composite key lets each FSM and tag pair appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag13", x => new { x.FSMId, x.TagId });
                // Both foreign keys cascade, so a row disappears when either its tag or its
                // machine is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag13_AppFSMBucketTags13_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag13_AppFSMMachines13_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            private static Expression<Func<TColumns, object>> ColumnSelector<TColumns>(string propertyName)
            {
                // Builds x => (object)x.propertyName; the conversion boxes value-type properties
                // such as Guid so every selector fits Func<TColumns, object>.
                ParameterExpression x = Expression.Parameter(typeof(TColumns), "x");
                return Expression.Lambda<Func<TColumns, object>>(
                    Expression.Convert(Expression.Property(x, propertyName), typeof(object)),
                    x);
            }
        }
    }
}

/// <summary>
/// EF Core takes the column names from these property names, since the column builders give none.
/// </summary>
internal sealed class MachineTagRow
{
    public MachineTagRow(
        OperationBuilder<AddColumnOperation> fsmId,
        OperationBuilder<AddColumnOperation> tagId,
        OperationBuilder<AddColumnOperation> value)
    {
        FSMId = fsmId;
        TagId = tagId;
        Value = value;
    }

    public OperationBuilder<AddColumnOperation> FSMId { get; }

    public OperationBuilder<AddColumnOperation> TagId { get; }

    public OperationBuilder<AddColumnOperation> Value { get; }
}
