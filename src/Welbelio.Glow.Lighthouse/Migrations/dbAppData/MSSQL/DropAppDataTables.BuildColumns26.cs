/*
 * Declares 24 SQL Server column definitions for a single table inside an Entity Framework Core
 * migration and returns them together in declaration order. The caller supplies the
 * ColumnsBuilder, and each table.Column call yields an OperationBuilder for an AddColumnOperation.
 * The method returns those builders in one ColumnBuilderTuple2 value rather than as an anonymous
 * type.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// No name argument is passed to any Column call, so the local variable names are only
            /// labels here and no column name is set by this method; the result is identified only
            /// by its position in the returned tuple.
            /// </summary>
            internal ColumnBuilderTuple2<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns26(ColumnsBuilder table)
            {
                // Each non-nullable column is declared with nullable: false, which the SQL Server
                // provider renders as NOT NULL; here that is a uniqueidentifier holding a Guid.
                var data_key = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var id = table.Column<long>(type: "bigint", nullable: false);
                var sender_device_id = table.Column<int>(type: "int", nullable: false);
                var recipient_device_id = table.Column<int>(type: "int", nullable: false);
                var status_communication = table.Column<int>(type: "int", nullable: false);
                // The explicit store type is used as written, so this column is nvarchar(max) in
                // SQL Server; the 4096 maxLength is only carried on the AddColumnOperation.
                var status_execution_result = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var created_id = table.Column<long>(type: "bigint", nullable: false);
                var port = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var uri = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var content = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true);
                var trials_comm = table.Column<int>(type: "int", nullable: false);
                var modified_id = table.Column<long>(type: "bigint", nullable: true);
                var execution_start_time_utc = table.Column<long>(type: "bigint", nullable: true);
                // Unlike most string columns here, this one has no maxLength and is left as
                // nvarchar(max) and nullable.
                var InProgress = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // Each bool column maps to bit and is NOT NULL, so it needs a value or default
                // when rows exist.
                var local = table.Column<bool>(type: "bit", nullable: false);
                var local_processing = table.Column<bool>(type: "bit", nullable: false);
                var _id = table.Column<long>(type: "bigint", nullable: false);
                var context_server_startup_session_key = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var timeout_id = table.Column<long>(type: "bigint", nullable: false);
                var execution_expire_id = table.Column<long>(type: "bigint", nullable: true);
                var hashcode = table.Column<long>(type: "bigint", nullable: false);
                var comm_stop_reason = table.Column<long>(type: "bigint", nullable: false);
                var version = table.Column<long>(type: "bigint", nullable: false);
                // This is the only DateTime column; datetime2 keeps higher precision than
                // datetime, and the column is nullable.
                var created = table.Column<DateTime>(type: "datetime2", nullable: true);

                // Arguments are positional and all 24 share one type, so reordering them compiles
                // cleanly but moves each builder into a different slot for the caller.
                return new ColumnBuilderTuple2<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    data_key, id, sender_device_id, recipient_device_id,
                    status_communication, status_execution_result, created_id, port,
                    uri, content, trials_comm, modified_id,
                    execution_start_time_utc, InProgress, local, local_processing,
                    _id, context_server_startup_session_key, timeout_id, execution_expire_id,
                    hashcode, comm_stop_reason, version, created);
            }
        }
    }
}
