/*
 * Creates eleven PostgreSQL tables and their secondary indexes in one migration step, and removes
 * the same eleven tables when reversed. Up_59 declares every table with explicit column types,
 * length limits, nullability and primary key, then adds indexes, most of which lead with id_host
 * and, where the table has it, id_partition. Down_59 drops the tables by name, and PostgreSQL
 * removes each table's indexes with it. No foreign keys are declared, so no row requires a
 * matching row in another table and the tables can be created or dropped in any order. Both
 * methods are private, so only other code of InitialSchema can invoke them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

#pragma warning disable CA1505
public partial class InitialSchema : Migration
{
    /// <summary>
    /// Emits every CreateTable before any CreateIndex, because each index names a table that must
    /// already exist when the statements run in sequence. Each column gets an explicit PostgreSQL
    /// type string, so the generated SQL uses exactly these types rather than ones inferred from
    /// the CLR type.
    /// </summary>
    private void Up_59(MigrationBuilder migrationBuilder)
    {
        // Only key, certificate, certificate_chain, name_client, capabilities, properties,
        // manufacturer, model_family, generation, client_uuid, revoked and expiration accept NULL;
        // every other column must be supplied on insert, since no default is declared. A character
        // varying(n) column makes PostgreSQL reject a longer string with an error, so a
        // 33-character manufacturer fails against its limit of 32.
        migrationBuilder.CreateTable(
            name: "agent",
            columns: table => new
            {
                reference = table.Column<Guid>(type: "uuid", nullable: false),
                creation = table.Column<long>(type: "bigint", nullable: false),
                status = table.Column<int>(type: "integer", nullable: false),
                hologram = table.Column<int>(type: "integer", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_user = table.Column<int>(type: "integer", nullable: false),
                session_id = table.Column<long>(type: "bigint", nullable: false),
                key = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                certificate = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                id_creator = table.Column<int>(type: "integer", nullable: false),
                certificate_chain = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                activated = table.Column<long>(type: "bigint", nullable: false),
                id_endpoint = table.Column<int>(type: "integer", nullable: false),
                major = table.Column<int>(type: "integer", nullable: false),
                build = table.Column<int>(type: "integer", nullable: false),
                revision = table.Column<int>(type: "integer", nullable: false),
                name_client = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                platform = table.Column<int>(type: "integer", nullable: false),
                capabilities = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                properties = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                manufacturer = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                model_family = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                generation = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                client_uuid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                register_time = table.Column<long>(type: "bigint", nullable: false),
                revoked = table.Column<long>(type: "bigint", nullable: true),
                last_seen = table.Column<long>(type: "bigint", nullable: false),
                last_update = table.Column<long>(type: "bigint", nullable: false),
                last_connect = table.Column<long>(type: "bigint", nullable: false),
                expiration = table.Column<long>(type: "bigint", nullable: true)
            },
            constraints: table =>
            {
                // The primary key constraint is named agent_pkey; the unique index device_pkey
                // created further down is a separate object, so anything that looks up this
                // table's primary key by name must use agent_pkey.
                table.PrimaryKey("agent_pkey", x => x.reference);
            });

        // All ten columns are NOT NULL, so every row carries both agent uuids, both ports, a hash
        // of at most 512 characters and a created value.
        migrationBuilder.CreateTable(
            name: "conflict_mitigation",
            columns: table => new
            {
                source = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: false),
                target = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_source_agent = table.Column<Guid>(type: "uuid", nullable: false),
                id_target_agent = table.Column<Guid>(type: "uuid", nullable: false),
                port = table.Column<int>(type: "integer", nullable: false),
                payload_port = table.Column<int>(type: "integer", nullable: false),
                hash = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                created = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // Eight of the ten columns form the key, leaving only hash and created outside it,
                // so inserting a second row that differs only in hash or created fails with a
                // unique violation and a changed hash has to be written as an update.
                table.PrimaryKey("conflict_mitigation_pkey", x => new { x.id_host, x.id_partition, x.source, x.target, x.id_source_agent, x.id_target_agent, x.port, x.payload_port });
            });

        // Here source is limited to 1024 characters, half the 2048 allowed in conflict_mitigation,
        // so a source of length 1500 fits there but is rejected here.
        migrationBuilder.CreateTable(
            name: "control_link",
            columns: table => new
            {
                source = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                target = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                session_id = table.Column<long>(type: "bigint", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_target_agent = table.Column<Guid>(type: "uuid", nullable: false),
                id_source_agent = table.Column<Guid>(type: "uuid", nullable: false),
                payload_port = table.Column<int>(type: "integer", nullable: false),
                port = table.Column<int>(type: "integer", nullable: false),
                status = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                // The key is host, partition, source, target and session_id, so one source and
                // target pair holds one row per session; the agent uuids, both ports and status
                // sit outside the key and can change without changing the row's identity, while
                // two inserts with the same key but different ports collide.
                table.PrimaryKey("control_link_pkey", x => new { x.id_host, x.id_partition, x.source, x.target, x.session_id });
            });

        // name is declared as integer, not text, so this column stores a number; the same holds
        // for hologram.name.
        migrationBuilder.CreateTable(
            name: "endpoint",
            columns: table => new
            {
                reference = table.Column<Guid>(type: "uuid", nullable: false),
                creation = table.Column<long>(type: "bigint", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_user = table.Column<int>(type: "integer", nullable: false),
                name = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                // reference alone identifies an endpoint; id_host is not part of the key.
                table.PrimaryKey("endpoint_pkey", x => x.reference);
            });

        // address and port are both nullable, so a bind row can exist with neither an address nor
        // a port, while bind_type must always be given.
        migrationBuilder.CreateTable(
            name: "endpoint_bind",
            columns: table => new
            {
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_endpoint = table.Column<int>(type: "integer", nullable: false),
                id_bind = table.Column<int>(type: "integer", nullable: false),
                bind_type = table.Column<int>(type: "integer", nullable: false),
                address = table.Column<string>(type: "character varying(276)", maxLength: 276, nullable: true),
                port = table.Column<int>(type: "integer", nullable: true)
            },
            constraints: table =>
            {
                // id_bind is unique only within its host, partition and endpoint, so (1, 1, 7, 1)
                // and (1, 1, 8, 1) are distinct rows sharing id_bind 1.
                table.PrimaryKey("endpoint_bind_pkey", x => new { x.id_host, x.id_partition, x.id_endpoint, x.id_bind });
            });

        // Unlike endpoint_bind, address is NOT NULL here, so every peer row must carry an address
        // of at most 276 characters.
        migrationBuilder.CreateTable(
            name: "endpoint_bind_peer",
            columns: table => new
            {
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_endpoint = table.Column<int>(type: "integer", nullable: false),
                id_bind = table.Column<int>(type: "integer", nullable: false),
                id_peer = table.Column<int>(type: "integer", nullable: false),
                address = table.Column<string>(type: "character varying(276)", maxLength: 276, nullable: false)
            },
            constraints: table =>
            {
                // The key repeats endpoint_bind's four key columns and adds id_peer, which makes a
                // peer a child of a bind by convention only: with no foreign key, a peer row can
                // be inserted for a bind that does not exist and remains after that bind is
                // deleted.
                table.PrimaryKey("endpoint_bind_peer_pkey", x => new { x.id_host, x.id_partition, x.id_endpoint, x.id_bind, x.id_peer });
            });

        // description and the hologram bytes are NOT NULL, though an empty string or zero-length
        // array still satisfies that. The type string is plain bytea, which PostgreSQL stores
        // without a length modifier, so the 16777216-byte (16 MiB) maxLength lives in the column
        // metadata rather than in the database type; agent's certificate columns and
        // raw_events.event work the same way. The comment argument becomes a column comment in the
        // database catalog and does not restrict values.
        migrationBuilder.CreateTable(
            name: "hologram",
            columns: table => new
            {
                reference = table.Column<Guid>(type: "uuid", nullable: false),
                creation = table.Column<long>(type: "bigint", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_user = table.Column<int>(type: "integer", nullable: false),
                name = table.Column<int>(type: "integer", nullable: false),
                description = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: false),
                hologram = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false, comment: "Serialized, compressed hologram")
            },
            constraints: table =>
            {
                // As with agent and endpoint, the primary key is the uuid reference alone.
                table.PrimaryKey("hologram_pkey", x => x.reference);
            });

        // The property is written @event because event is a C# keyword; the name argument makes
        // the database column plain event. Apart from the three key columns, timestamp, type and
        // event, every column is nullable, so a row may leave any of the remaining columns empty.
        migrationBuilder.CreateTable(
            name: "raw_events",
            columns: table => new
            {
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_event = table.Column<long>(type: "bigint", nullable: false),
                timestamp = table.Column<long>(type: "bigint", nullable: false),
                type = table.Column<int>(type: "integer", nullable: false),
                @event = table.Column<byte[]>(name: "event", type: "bytea", maxLength: 16777216, nullable: false, comment: "Serialized class based on the mapped type from the \"type\" allocated field"),
                id_device = table.Column<int>(type: "integer", nullable: true),
                id_node = table.Column<int>(type: "integer", nullable: true),
                destination = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                id_cluster = table.Column<int>(type: "integer", nullable: true),
                source = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                sequence = table.Column<long>(type: "bigint", nullable: true),
                assoc_process = table.Column<bool>(type: "boolean", nullable: true),
                id_session = table.Column<long>(type: "bigint", nullable: true),
                reference = table.Column<Guid>(type: "uuid", nullable: true),
                id_agent = table.Column<int>(type: "integer", nullable: true),
                id_agent_to = table.Column<int>(type: "integer", nullable: true),
                status = table.Column<int>(type: "integer", nullable: true),
                id_user = table.Column<int>(type: "integer", nullable: true),
                operation = table.Column<int>(type: "integer", nullable: true),
                duration = table.Column<long>(type: "bigint", nullable: true),
                success = table.Column<bool>(type: "boolean", nullable: true),
                id_user_inc_enf_agent = table.Column<int>(type: "integer", nullable: true),
                id_user_inc_mtb_cons = table.Column<int>(type: "integer", nullable: true)
            },
            constraints: table =>
            {
                // id_event is unique only within a host and partition, so event 42 may exist once
                // under partition 1 and again under partition 2.
                table.PrimaryKey("raw_events_pkey", x => new { x.id_host, x.id_partition, x.id_event });
            });

        // Every column belongs to the key, so a row records nothing but a link from id_session to
        // id_next within one host and partition.
        migrationBuilder.CreateTable(
            name: "session_chain",
            columns: table => new
            {
                id_session = table.Column<long>(type: "bigint", nullable: false),
                id_next = table.Column<long>(type: "bigint", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                // Because id_next is in the key, one session may link to several next sessions:
                // (1, 1, 10, 11) and (1, 1, 10, 12) coexist, while inserting (1, 1, 10, 11) twice
                // fails.
                table.PrimaryKey("session_chain_pkey", x => new { x.id_host, x.id_partition, x.id_session, x.id_next });
            });

        // All twelve columns are NOT NULL, so an insert must give every name and address string
        // some non-null value, such as an empty string when nothing is known.
        migrationBuilder.CreateTable(
            name: "session_info",
            columns: table => new
            {
                id_session = table.Column<long>(type: "bigint", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_partition = table.Column<int>(type: "integer", nullable: false),
                id_user = table.Column<int>(type: "integer", nullable: false),
                user_ip = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                user_cn = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                user_fqdn = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                hologram_node_name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                node_safe_name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                related_end_point_node_safe_name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                node_aggregate_name = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                related_endpoint_node_aggregate_name = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false)
            },
            constraints: table =>
            {
                // One row per session within a host and partition, using the same host, partition
                // and session columns that session_chain starts with.
                table.PrimaryKey("session_info_pkey", x => new { x.id_host, x.id_partition, x.id_session });
            });

        // Only executed, result_id_task, completed and duration accept NULL; everything else,
        // including the 262144-character fields extra, extra_result and log, must be supplied.
        // result and result_message allow just 32 characters, so writing a 40-character message
        // raises an error.
        migrationBuilder.CreateTable(
            name: "tasks",
            columns: table => new
            {
                reference = table.Column<Guid>(type: "uuid", nullable: false),
                id_host = table.Column<int>(type: "integer", nullable: false),
                id_session = table.Column<long>(type: "bigint", nullable: false),
                id_task = table.Column<int>(type: "integer", nullable: false),
                task_type = table.Column<int>(type: "integer", nullable: false),
                id_node = table.Column<int>(type: "integer", nullable: false),
                device_reference = table.Column<Guid>(type: "uuid", nullable: false),
                replicated = table.Column<bool>(type: "boolean", nullable: false),
                retains = table.Column<bool>(type: "boolean", nullable: false),
                id_agent_from = table.Column<int>(type: "integer", nullable: false),
                id_agent_to = table.Column<int>(type: "integer", nullable: false),
                id_user_from = table.Column<int>(type: "integer", nullable: false),
                id_user_to = table.Column<int>(type: "integer", nullable: false),
                created = table.Column<long>(type: "bigint", nullable: false),
                executed = table.Column<long>(type: "bigint", nullable: true),
                expected = table.Column<long>(type: "bigint", nullable: false),
                status = table.Column<int>(type: "integer", nullable: false),
                failed_retries = table.Column<int>(type: "integer", nullable: false),
                extra = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                extra_result = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                result_id_task = table.Column<int>(type: "integer", nullable: true),
                result_id_agent_from = table.Column<int>(type: "integer", nullable: false),
                result_id_agent_to = table.Column<int>(type: "integer", nullable: false),
                result = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                result_message = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                result_extra = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                result_extra_result = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                log = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: false),
                completed = table.Column<long>(type: "bigint", nullable: true),
                duration = table.Column<long>(type: "bigint", nullable: true)
            },
            constraints: table =>
            {
                // reference is the last key column, so the same id_task can appear many times
                // within one host and session as long as each row has a different uuid.
                table.PrimaryKey("tasks_pkey", x => new { x.id_host, x.id_session, x.id_task, x.reference });
            });

        // Unique index on (id_host, reference), distinct from the primary key. Since reference
        // alone is already unique, this cannot reject a row the primary key would accept; it
        // orders entries by id_host first, so a lookup filtered on both columns can use it.
        migrationBuilder.CreateIndex(
            name: "device_pkey",
            table: "agent",
            columns: new[] { "id_host", "reference" },
            unique: true);

        // Non-unique, so many rows may share one host and partition; its columns match the first
        // two primary key columns.
        migrationBuilder.CreateIndex(
            name: "IX_conflict_mitigation_id_host_id_partition",
            table: "conflict_mitigation",
            columns: new[] { "id_host", "id_partition" },
            unique: false);

        // Lets a query selecting every control link of one host and partition use a two-column
        // index.
        migrationBuilder.CreateIndex(
            name: "IX_control_link_id_host_id_partition",
            table: "control_link",
            columns: new[] { "id_host", "id_partition" },
            unique: false);

        // As for agent, uniqueness here already follows from reference being the primary key; the
        // index adds host-first ordering.
        migrationBuilder.CreateIndex(
            name: "IX_endpoint_id_host_reference",
            table: "endpoint",
            columns: new[] { "id_host", "reference" },
            unique: true);

        // Covers the first three primary key columns, that is, all binds of one endpoint within a
        // host and partition.
        migrationBuilder.CreateIndex(
            name: "IX_endpoint_bind_id_host_id_partition_id_endpoint",
            table: "endpoint_bind",
            columns: new[] { "id_host", "id_partition", "id_endpoint" },
            unique: false);

        // Indexes the parent bind columns, so fetching all peers of host 1, partition 1, endpoint
        // 7, bind 1 can read one contiguous range of this index.
        migrationBuilder.CreateIndex(
            name: "IX_endpoint_bind_peer_id_host_id_partition_id_endpoint_id_bind",
            table: "endpoint_bind_peer",
            columns: new[] { "id_host", "id_partition", "id_endpoint", "id_bind" },
            unique: false);

        // Same pattern as the endpoint index: uuid uniqueness already comes from the primary key.
        migrationBuilder.CreateIndex(
            name: "IX_hologram_id_host_reference",
            table: "hologram",
            columns: new[] { "id_host", "reference" },
            unique: true);

        // Non-unique, since every event of a partition shares these two values.
        migrationBuilder.CreateIndex(
            name: "IX_raw_events_id_host_id_partition",
            table: "raw_events",
            columns: new[] { "id_host", "id_partition" },
            unique: false);

        // Many links share a host and partition, so this index cannot be unique.
        migrationBuilder.CreateIndex(
            name: "IX_session_chain_id_host_id_partition",
            table: "session_chain",
            columns: new[] { "id_host", "id_partition" },
            unique: false);

        // Non-unique; each session of a partition adds an entry with the same host and partition.
        migrationBuilder.CreateIndex(
            name: "IX_session_info_id_host_id_partition",
            table: "session_info",
            columns: new[] { "id_host", "id_partition" },
            unique: false);

        // Covers host and session, the first two primary key columns of tasks, without id_task or
        // reference.
        migrationBuilder.CreateIndex(
            name: "IX_tasks_id_host_id_session",
            table: "tasks",
            columns: new[] { "id_host", "id_session" },
            unique: false);

        // No unique argument is passed, so duplicates are allowed. A B-tree index serves best when
        // a query fixes its leading columns, so this one suits searches that start from
        // device_reference; the trailing ~ is part of the stored identifier, so any later drop or
        // rename must match it exactly.
        migrationBuilder.CreateIndex(
            name: "IX_tasks_device_reference_id_agent_to_replicated_retains_id_a~",
            table: "tasks",
            columns: new[] { "device_reference", "id_agent_to", "replicated", "retains", "id_agent_from", "status", "id_task", "id_node", "id_user_to" });

        // Holds the same nine columns as the previous index in a different order, leading with
        // id_agent_to, so a query with id_agent_to = 5, replicated = false and retains = false
        // walks a prefix of this index, whereas the previous one needs device_reference fixed
        // first.
        migrationBuilder.CreateIndex(
            name: "IX_tasks_id_agent_to_replicated_retains_id_agent_from_device_re~",
            table: "tasks",
            columns: new[] { "id_agent_to", "replicated", "retains", "id_agent_from", "device_reference", "status", "id_task", "id_node", "id_user_to" });
    }

    /// <inheritdoc />
    private void Down_59(MigrationBuilder migrationBuilder)
    {
        // Drops tables only; PostgreSQL removes each table's primary key and indexes together with
        // it, so no DropIndex calls are needed. All rows in these tables are lost.
        migrationBuilder.DropTable(
            name: "agent");

        // conflict_mitigation is dropped by name alone; its eight-column key goes with it.
        migrationBuilder.DropTable(
            name: "conflict_mitigation");

        migrationBuilder.DropTable(
            name: "control_link");

        // endpoint can go before endpoint_bind and endpoint_bind_peer because no foreign key ties
        // the bind tables to it.
        migrationBuilder.DropTable(
            name: "endpoint");

        migrationBuilder.DropTable(
            name: "endpoint_bind");

        migrationBuilder.DropTable(
            name: "endpoint_bind_peer");

        migrationBuilder.DropTable(
            name: "hologram");

        // Dropping raw_events also discards every stored event payload, with no copy kept by this
        // method.
        migrationBuilder.DropTable(
            name: "raw_events");

        migrationBuilder.DropTable(
            name: "session_chain");

        migrationBuilder.DropTable(
            name: "session_info");

        // tasks is dropped last, matching creation order rather than reversing it, which works
        // only because no table here references another.
        migrationBuilder.DropTable(
            name: "tasks");
    }
}
#pragma warning restore CA1505
