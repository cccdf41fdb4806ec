/*
 * Defines part of a PostgreSQL schema migration for Entity Framework Core. Up_253 creates the
 * gl_account_definition and gl_tasklog tables, and Down_253 drops them again. BuildTargetModel_253
 * describes the same two tables as entity types, which is the model state after this step runs.
 * The methods share no fields and only act on the builder passed to them. Each column in Up_253
 * has to keep the same type, length and nullability as its property in BuildTargetModel_253,
 * because EF Core compares that model with the code model to find pending changes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_253(MigrationBuilder migrationBuilder)
        {
            // Only the four username and password length columns and ip_bandwidth_limit are
            // nullable here, so every other column needs a value on each insert. The id column is
            // an identity ALWAYS column: PostgreSQL always generates it, and it rejects an
            // explicit id unless the insert uses OVERRIDING SYSTEM VALUE.
            migrationBuilder.CreateTable(
                name: "gl_account_definition",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityAlwaysColumn),
                    group_id = table.Column<Guid>(type: "uuid", nullable: false),
                    user_constructor_method = table.Column<int>(type: "integer", nullable: false),
                    user_editable_method = table.Column<int>(type: "integer", nullable: false),
                    key_unique = table.Column<bool>(type: "boolean", nullable: false),
                    username_min_length = table.Column<int>(type: "integer", nullable: true),
                    username_max_length = table.Column<int>(type: "integer", nullable: true),
                    password_min_length = table.Column<int>(type: "integer", nullable: true),
                    password_max_length = table.Column<int>(type: "integer", nullable: true),
                    api_token_mgmt = table.Column<bool>(type: "boolean", nullable: false),
                    session_token_req_approval = table.Column<bool>(type: "boolean", nullable: false),
                    session_token_expire = table.Column<int>(type: "integer", nullable: false),
                    mfa_required = table.Column<int>(type: "integer", nullable: false),
                    ip_call_limit = table.Column<int>(type: "integer", nullable: false),
                    ip_bandwidth_limit = table.Column<long>(type: "bigint", nullable: true),
                    ip_bandwidth_limit_time_frame = table.Column<long>(type: "bigint", nullable: false),
                    params_mgmt = table.Column<int>(type: "integer", nullable: false),
                    fn_opts = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on id is the only constraint on this table, so nothing in
                    // this step makes key_unique or group_id unique.
                    table.PrimaryKey("PK_gl_account_definition", x => x.id);
                });

            // Unlike gl_account_definition, this id column is identity BY DEFAULT, so an insert
            // may supply its own id. The sequence does not move forward for such rows, and later
            // generated ids can then collide with them. Column names such as taskKey and
            // UploadedData keep their mixed case, so raw SQL must quote them exactly.
            migrationBuilder.CreateTable(
                name: "gl_tasklog",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    uid = table.Column<Guid>(type: "uuid", nullable: false),
                    status = table.Column<int>(type: "integer", nullable: false),
                    retries = table.Column<int>(type: "integer", nullable: false),
                    cancelled = table.Column<bool>(type: "boolean", nullable: false),
                    module = table.Column<int>(type: "integer", nullable: false),
                    type = table.Column<int>(type: "integer", nullable: false),
                    taskKey = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    totalItems = table.Column<int>(type: "integer", nullable: false),
                    details = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    errorCode = table.Column<int>(type: "integer", nullable: false),
                    error = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    output = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    releaseFile = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    deploymentFile = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    processedItems = table.Column<int>(type: "integer", nullable: false),
                    UploadedData = table.Column<long>(type: "bigint", nullable: false),
                    DownloadedData = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on id is the only constraint on this table.
                    table.PrimaryKey("PK_gl_tasklog", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_253(MigrationBuilder migrationBuilder)
        {
            // Neither table refers to the other through a foreign key, so the two drops could run
            // in either order. Dropping a table also deletes every row stored in it.
            migrationBuilder.DropTable(
                name: "gl_account_definition");

            migrationBuilder.DropTable(
                name: "gl_tasklog");
        }

        /// <inheritdoc />
        private void BuildTargetModel_253(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The model-wide default is identity BY DEFAULT, and that is what TaskLog uses.
            // AccountDefinition overrides it for its own id further down.
            modelBuilder
                .HasDefaultSchema("public")
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
            // Records that the model requires the uuid-ossp extension, so the extension is part of
            // the state that model comparison expects.
            NpgsqlModelBuilderExtensions.HasPostgresExtension(modelBuilder, "uuid-ossp");

            // The entity is configured by its type name as a string, so this snapshot does not
            // depend on the class still compiling. Properties appear in alphabetical order, and
            // that order has no effect on the model.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Database.AccountDefinition", b =>
                {
                    b.Property<long>("id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    // This must stay identity ALWAYS to match Up_253. If it differs, the next
                    // model comparison will see a change and produce a new migration.
                    NpgsqlPropertyBuilderExtensions.UseIdentityAlwaysColumn(b.Property<long>("id"));

                    b.Property<bool>("api_token_mgmt")
                        .HasColumnType("boolean");

                    b.Property<int>("fn_opts")
                        .HasColumnType("integer");

                    b.Property<Guid>("group_id")
                        .HasColumnType("uuid");

                    // The nullable long? is what marks ip_bandwidth_limit as nullable, matching
                    // nullable: true in Up_253. The other value-type properties are non-nullable
                    // and so are required.
                    b.Property<long?>("ip_bandwidth_limit")
                        .HasColumnType("bigint");

                    b.Property<long>("ip_bandwidth_limit_time_frame")
                        .HasColumnType("bigint");

                    b.Property<int>("ip_call_limit")
                        .HasColumnType("integer");

                    b.Property<bool>("key_unique")
                        .HasColumnType("boolean");

                    b.Property<int>("mfa_required")
                        .HasColumnType("integer");

                    b.Property<int?>("password_max_length")
                        .HasColumnType("integer");

                    b.Property<int?>("password_min_length")
                        .HasColumnType("integer");

                    b.Property<int>("params_mgmt")
                        .HasColumnType("integer");

                    b.Property<bool>("session_token_req_approval")
                        .HasColumnType("boolean");

                    b.Property<int>("session_token_expire")
                        .HasColumnType("integer");

                    b.Property<int>("user_constructor_method")
                        .HasColumnType("integer");

                    b.Property<int>("user_editable_method")
                        .HasColumnType("integer");

                    b.Property<int?>("username_max_length")
                        .HasColumnType("integer");

                    b.Property<int?>("username_min_length")
                        .HasColumnType("integer");

                    // The key is set to id to match PK_gl_account_definition.
                    b.HasKey("id");

                    // A null schema means the table falls back to the default schema, which is
                    // public.
                    b.ToTable("gl_account_definition", (string)null);
                });

            // This maps to gl_tasklog, and each property here mirrors a column created in Up_253.
            modelBuilder.Entity("Welbelio.Glow.Lighthouse.Database.TaskLog", b =>
                {
                    b.Property<long>("id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    // This keeps identity BY DEFAULT for this id, unlike the ALWAYS setting used
                    // for AccountDefinition.
                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("id"));

                    b.Property<long>("DownloadedData")
                        .HasColumnType("bigint");

                    b.Property<bool>("cancelled")
                        .HasColumnType("boolean");

                    // With nullable reference types disabled and no IsRequired call, string
                    // properties are optional, matching nullable: true for details, error, output
                    // and taskKey.
                    b.Property<string>("details")
                        .HasMaxLength(1024)
                        .HasColumnType("character varying(1024)");

                    b.Property<string>("error")
                        .HasMaxLength(262144)
                        .HasColumnType("character varying(262144)");

                    b.Property<int>("errorCode")
                        .HasColumnType("integer");

                    // HasMaxLength on a bytea property only records the limit in the model. The
                    // column type carries no length, so the database does not enforce it.
                    b.Property<byte[]>("deploymentFile")
                        .HasMaxLength(16777216)
                        .HasColumnType("bytea");

                    b.Property<byte[]>("releaseFile")
                        .HasMaxLength(16777216)
                        .HasColumnType("bytea");

                    b.Property<int>("module")
                        .HasColumnType("integer");

                    b.Property<string>("output")
                        .HasMaxLength(262144)
                        .HasColumnType("character varying(262144)");

                    b.Property<int>("processedItems")
                        .HasColumnType("integer");

                    b.Property<int>("retries")
                        .HasColumnType("integer");

                    b.Property<int>("status")
                        .HasColumnType("integer");

                    b.Property<string>("taskKey")
                        .HasMaxLength(32)
                        .HasColumnType("character varying(32)");

                    b.Property<int>("totalItems")
                        .HasColumnType("integer");

                    b.Property<int>("type")
                        .HasColumnType("integer");

                    b.Property<Guid>("uid")
                        .HasColumnType("uuid");

                    b.Property<long>("UploadedData")
                        .HasColumnType("bigint");

                    // The key is id, matching PK_gl_tasklog in Up_253.
                    b.HasKey("id");

                    // The table name and default schema must match Up_253, or EF Core will treat
                    // this as a table rename in a later migration.
                    b.ToTable("gl_tasklog", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
