/*
 * Declares the columns of one table for an Entity Framework Core migration that targets
 * PostgreSQL. Each column is added through the supplied ColumnsBuilder, and the 24 resulting
 * AddColumnOperation builders are returned together in a ColumnBuilderTuple2. The caller can then
 * read or configure each column by its position in that tuple.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Works only through the builder passed in and keeps no state of its own. The result
            /// is positional, so each column is identified by its slot in the tuple: inserting,
            /// removing or reordering a line here moves every column after it.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_165(ColumnsBuilder table)
            {
                // Non-nullable uuid column that maps to a CLR Guid.
                var id = table.Column<Guid>(type: "uuid", nullable: false);
                var CertificateId = table.Column<long>(type: "bigint", nullable: false);
                var ProcessId = table.Column<int>(type: "integer", nullable: false);
                // Declared as a plain integer, not text, despite its name; the code gives no unit
                // or meaning.
                var EnvironmentVariables = table.Column<int>(type: "integer", nullable: false);
                var Helper1 = table.Column<int>(type: "integer", nullable: false);
                // The maxLength argument repeats the varchar bound so the migration operation
                // records the 4096 limit as well as the store type.
                var Status = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                var ApplicationId = table.Column<long>(type: "bigint", nullable: false);
                // Identifier and the next column share the same nullable varchar(32) shape.
                var Identifier = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var VersionIdentifier = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var BuildID = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true);
                var Delay_Hours = table.Column<int>(type: "integer", nullable: false);
                // Although long is a value type, nullable: true lets the database column hold
                // NULL; compare id_ApplicationKeys, which is NOT NULL.
                var id_CertificateCallback = table.Column<long>(type: "bigint", nullable: true);
                var id_CertificateWebhook = table.Column<long>(type: "bigint", nullable: true);
                // Stored as a PostgreSQL bigint array rather than a single value, so one row can
                // hold several longs or NULL.
                var id_ApplicationID = table.Column<long[]>(type: "bigint[]", nullable: true);
                // Both boolean columns are NOT NULL, so each row must store an explicit true or
                // false.
                var id_HologramUploaded = table.Column<bool>(type: "boolean", nullable: false);
                var id_PackageUploaded = table.Column<bool>(type: "boolean", nullable: false);
                var id_ApplicationKeys = table.Column<long>(type: "bigint", nullable: false);
                var id_applicationName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true);
                var id_Package = table.Column<long>(type: "bigint", nullable: false);
                var id_ApplicationKeys2 = table.Column<long>(type: "bigint", nullable: true);
                var id_Hologram = table.Column<long>(type: "bigint", nullable: false);
                var id_Chart = table.Column<long>(type: "bigint", nullable: false);
                var id_Photon = table.Column<long>(type: "bigint", nullable: false);
                // Nullable timestamp with time zone, the only date column in this set.
                var TimeStamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true);

                // The argument order must match the 24 type parameters and the declaration order
                // above, for example id first and TimeStamp last.
                return new ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    id,
                    CertificateId,
                    ProcessId,
                    EnvironmentVariables,
                    Helper1,
                    Status,
                    ApplicationId,
                    Identifier,
                    VersionIdentifier,
                    BuildID,
                    Delay_Hours,
                    id_CertificateCallback,
                    id_CertificateWebhook,
                    id_ApplicationID,
                    id_HologramUploaded,
                    id_PackageUploaded,
                    id_ApplicationKeys,
                    id_applicationName,
                    id_Package,
                    id_ApplicationKeys2,
                    id_Hologram,
                    id_Chart,
                    id_Photon,
                    TimeStamp);
            }
        }
    }
}
