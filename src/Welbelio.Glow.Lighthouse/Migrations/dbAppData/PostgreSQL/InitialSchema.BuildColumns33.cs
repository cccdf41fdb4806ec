/*
 * Defines one helper of the InitialSchema migration that describes an eighteen-column PostgreSQL
 * table through an EF Core ColumnsBuilder, as used in a CreateTable call. BuildColumns33 asks the
 * supplied builder for each column in turn and packs the resulting AddColumnOperation builders, in
 * that order, into a MachineStateRow. The constructor arguments are positional, so their order
 * fixes which slot each column occupies.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns eighteen column builders, matching the eighteen type arguments: seventeen
            /// named locals, then one bigint column created inline in the constructor call.
            /// </summary>
            internal MachineStateRow<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns33(ColumnsBuilder table)
            {
                // Identity by default lets PostgreSQL fill id from its sequence when an insert
                // omits it, while still accepting an explicit value. This column and every uuid,
                // integer, boolean and bigint column below are non-nullable with no default value,
                // so inserts must supply them, apart from id through this identity.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var guid = table.Column<Guid>(type: "uuid", nullable: false);
                var int1 = table.Column<int>(type: "integer", nullable: false);
                var int2 = table.Column<int>(type: "integer", nullable: false);
                var flag = table.Column<bool>(type: "boolean", nullable: false);
                var int3 = table.Column<int>(type: "integer", nullable: false);
                var int4 = table.Column<int>(type: "integer", nullable: false);
                // Only the string and byte-array columns are nullable. The varchar length in the
                // store type matches maxLength, for example 32 characters here.
                var text32 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var int5 = table.Column<int>(type: "integer", nullable: false);
                var text1024 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var int6 = table.Column<int>(type: "integer", nullable: false);
                // 262144 is 256 × 1024 characters, and both large text columns share this limit.
                var largeText1 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                var largeText2 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                // The store type is plain bytea with no length. The 16777216 limit (16 × 1024 ×
                // 1024) therefore lives only in the operation's maxLength, not in the PostgreSQL
                // column type.
                var data1 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                var data2 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                var int7 = table.Column<int>(type: "integer", nullable: false);
                var long1 = table.Column<long>(type: "bigint", nullable: false);

                // Arguments are matched by position, so reordering them would move columns between
                // slots of the row. The final bigint has no local and, unlike id, carries no
                // identity annotation.
                return new MachineStateRow<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    id, guid, int1, int2, flag, int3, int4, text32, int5, text1024, int6, largeText1, largeText2, data1, data2, int7, long1,
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
