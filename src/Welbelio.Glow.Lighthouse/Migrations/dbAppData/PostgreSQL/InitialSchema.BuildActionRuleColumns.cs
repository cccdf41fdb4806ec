/*
 * Defines the thirty columns of the action-rule table for the PostgreSQL initial-schema migration
 * and returns their builders as one positional group. Each local calls ColumnsBuilder.Column with
 * an explicit PostgreSQL store type, so the provider's default type mapping is not used, and
 * nullable decides NOT NULL. No column is given a name here; the caller supplies the
 * ColumnsBuilder and consumes the returned group.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Every slot of the return type is the same ColumnBuilder type, so the compiler checks
            /// only that there are thirty builders, not which column lands in which slot.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildActionRuleColumns(ColumnsBuilder table)
            {
                // A nullable: false argument makes its column NOT NULL, as this uuid key column
                // is. Every string and byte[] column below passes nullable: true and accepts NULL.
                var id = table.Column<Guid>(type: "uuid", nullable: false);
                var isDeleted = table.Column<long>(type: "bigint", nullable: false);
                var entityRevision = table.Column<int>(type: "integer", nullable: false);
                var lastChangedBy = table.Column<int>(type: "integer", nullable: false);
                var dateCreated = table.Column<int>(type: "integer", nullable: false);
                var dateDeleted = table.Column<int>(type: "integer", nullable: false);
                var dateLastModified = table.Column<long>(type: "bigint", nullable: false);
                // For character varying(n), the same n is also passed as maxLength, so the
                // operation's MaxLength matches the type text; here both are 4096, and changing
                // only one puts them out of step.
                var action = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                // 16777216 is 16 × 1024 × 1024 bytes. PostgreSQL's bytea takes no length modifier,
                // so this limit is kept only on the operation's MaxLength and not in the store
                // type.
                var actionDataId = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                var rule = table.Column<int>(type: "integer", nullable: false);
                var actionData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                var doForThisIncident = table.Column<long>(type: "bigint", nullable: false);
                var doForAllIncidents = table.Column<int>(type: "integer", nullable: false);
                var alwaysNotify = table.Column<int>(type: "integer", nullable: false);
                var persistent = table.Column<int>(type: "integer", nullable: false);
                var actionWorker = table.Column<int>(type: "integer", nullable: false);
                var actionWorkerSettings = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var cronTime = table.Column<int>(type: "integer", nullable: false);
                // 262144 is 256 × 1024 characters, the largest varchar limit in this method; the
                // smallest is 32, on executionReport and requiredCRFCode.
                var explicitExecutionDateTime = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                var notificationPriority = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                var executionReport = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var requiredCRFCode = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                var environment = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var timeFilter = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true);
                var userCreated = table.Column<long>(type: "bigint", nullable: false);
                // userDeleted and nextExecution are the only bigint columns that accept NULL;
                // every other bigint column is NOT NULL.
                var userDeleted = table.Column<long>(type: "bigint", nullable: true);
                var userLastModified = table.Column<long>(type: "bigint", nullable: false);
                var entityCategoryId = table.Column<long>(type: "bigint", nullable: false);
                var lastExecuted = table.Column<long>(type: "bigint", nullable: false);
                var nextExecution = table.Column<long>(type: "bigint", nullable: true);

                // The argument order follows the declaration order, so the k-th slot holds the
                // k-th column declared above. Swapping two arguments still compiles and puts a
                // builder in the wrong slot.
                return new OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    id, isDeleted, entityRevision, lastChangedBy, dateCreated,
                    dateDeleted, dateLastModified, action, actionDataId, rule,
                    actionData, doForThisIncident, doForAllIncidents, alwaysNotify, persistent,
                    actionWorker, actionWorkerSettings, cronTime, explicitExecutionDateTime, notificationPriority,
                    executionReport, requiredCRFCode, environment, timeFilter, userCreated,
                    userDeleted, userLastModified, entityCategoryId, lastExecuted, nextExecution);
            }
        }
    }
} // namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
