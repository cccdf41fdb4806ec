/*
 * Up_175 creates eleven SQLite tables and then twelve indexes; Down_175 drops the same eleven
 * tables. The tables hold cache files, host link pairs, a host request log and a set of minified
 * expression records. Every table is created before any index, because each CreateIndex call names
 * a table that must already exist. Nine of the eleven tables key on an autoincrementing long Id,
 * and the two host link tables key on a pair of ids. The expression tables reference one another
 * through foreign keys with different delete rules: some cascade, and the rest use the default of
 * no action.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_175(MigrationBuilder migrationBuilder)
        {
            // One row per cache file. The Guid maps to a TEXT column and the bools to INTEGER
            // columns, which is how EF Core stores these types in SQLite. The limits are 1024 for
            // statusMessage, 262144 (256 × 1024) for each trace text, and 16777216 (16 × 1024 ×
            // 1024) for each work-info blob. Those columns are nullable, while the numeric
            // counters and flags are required.
            migrationBuilder.CreateTable(
                name: "cacheFiles",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CacheFileGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    G3d1Size = table.Column<int>(type: "INTEGER", nullable: false),
                    G3d2Size = table.Column<int>(type: "INTEGER", nullable: false),
                    UseCompression = table.Column<bool>(type: "INTEGER", nullable: false),
                    CompressionLevelUser = table.Column<int>(type: "INTEGER", nullable: false),
                    Version = table.Column<int>(type: "INTEGER", nullable: false),
                    sha512hash = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    statusMessage = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    cudaVersionSupport = table.Column<int>(type: "INTEGER", nullable: false),
                    traceWorkerStdout = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    traceWorkerStderr = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    workinfo_spaceio_basin = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    workinfo_kaleidoscope_header = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    lostTimeMs = table.Column<int>(type: "INTEGER", nullable: false),
                    lostEntityNumber = table.Column<long>(type: "INTEGER", nullable: false),
                    littlehopEntityNumber = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation on Id makes it an INTEGER PRIMARY KEY
                    // AUTOINCREMENT column. SQLite therefore hands out ids in increasing order and
                    // does not reuse the id of a deleted row; the same holds for every table below
                    // that carries this annotation.
                    table.PrimaryKey("PK_cacheFiles", x => x.Id);
                });

            // Holds tokens identified by a required GuidString of at most 64 characters. The
            // unique index created further down keeps that string distinct across rows.
            migrationBuilder.CreateTable(
                name: "expression_token",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    GuidString = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_expression_token", x => x.Id);
                });

            // Pairs a host id with a cache file id. CacheFileId is long to match the type of
            // cacheFiles.Id, while HostId is an int.
            migrationBuilder.CreateTable(
                name: "hostsCacheFilesLinks",
                columns: table => new
                {
                    HostId = table.Column<int>(type: "INTEGER", nullable: false),
                    CacheFileId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each host and cache file pair appear once: inserting
                    // (1, 7) twice fails, while (1, 7) and (2, 7) can coexist. No foreign key is
                    // declared, so neither id is checked against another table by this schema.
                    table.PrimaryKey("PK_hostsCacheFilesLinks", x => new { x.HostId, x.CacheFileId });
                });

            // Same shape as hostsCacheFilesLinks, except that both ids are int, so CacheHologramId
            // only holds values in the int range.
            migrationBuilder.CreateTable(
                name: "hostsCacheHologramsLinks",
                columns: table => new
                {
                    HostId = table.Column<int>(type: "INTEGER", nullable: false),
                    CacheHologramId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_hostsCacheHologramsLinks", x => new { x.HostId, x.CacheHologramId });
                });

            // One row per logged request. Text-like fields are stored as byte arrays in BLOB
            // columns, all of them required. Each has a model limit of 256 bytes, except
            // OtherRequestHeaderFields at 262144. The column type stays plain BLOB, so SQLite
            // itself does not cap these sizes. The two timestamps are raw 64-bit integers, and the
            // response figures are 32-bit ints.
            migrationBuilder.CreateTable(
                name: "hostsRequestLog",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TimestampDateTime_ticks = table.Column<long>(type: "INTEGER", nullable: false),
                    TimestampStopwatch_ticks = table.Column<long>(type: "INTEGER", nullable: false),
                    ClientHost = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    ServerHost = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestMethod = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    HostName = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestProtocol = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestPath = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    ValidRequestFunctionName = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestFileLocalPathExists = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestFileLocalPath = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestFileLocalPathValidity = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RequestFileLocalPathValidityChanges = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    RefererRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    UserAgentRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    XRealIPRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    ContentTypeRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    AcceptCharsetRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    AcceptLanguageRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    LastModifiedRequestHeaderField = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    OtherRequestHeaderFields = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: false),
                    ResponseStatusCode = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseStatusCodeDescription = table.Column<byte[]>(type: "BLOB", maxLength: 256, nullable: false),
                    ResponseContentLength = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseContentRange_To = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseHeaders_count = table.Column<int>(type: "INTEGER", nullable: false),
                    ResponseCookies_count = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Every column other than Id is NOT NULL and has no default, so an insert must
                    // supply all of them.
                    table.PrimaryKey("PK_hostsRequestLog", x => x.Id);
                });

            // Each row belongs to exactly one expression_token through the required TokenId and
            // may point to one minified_hash through the nullable HashId. Expression is a required
            // blob of up to 262144 bytes.
            migrationBuilder.CreateTable(
                name: "minified_conditional_expression",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TokenId = table.Column<long>(type: "INTEGER", nullable: false),
                    Expression = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: false),
                    HashId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_conditional_expression", x => x.Id);
                    // Cascade: deleting an expression_token row also deletes every row here whose
                    // TokenId names it.
                    table.ForeignKey(
                        name: "FK_minified_conditional_expression_expression_token_TokenId",
                        column: x => x.TokenId,
                        principalTable: "expression_token",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the migration default of no action applies and
                    // deleting a minified_hash row is not cascaded to expressions that reference
                    // it. A row with a null HashId references no hash.
                    table.ForeignKey(
                        name: "FK_minified_conditional_expression_minified_hash_HashId",
                        column: x => x.HashId,
                        principalTable: "minified_hash",
                        principalColumn: "Id");
                });

            // Holds a required HashValue blob with no length limit set, under the autoincrement Id
            // that minified_conditional_expression.HashId refers to.
            migrationBuilder.CreateTable(
                name: "minified_hash",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    HashValue = table.Column<byte[]>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_hash", x => x.Id);
                });

            // Rows link to other rows of this same table. constant_next optionally names the next
            // row, and the required terminal_expression_id names another row. For example, row 3
            // with constant_next 4 leads on to row 4, and row 4 with a null constant_next ends
            // that chain. constant is an optional blob of up to 262144 bytes, and inverted is a
            // bool stored as 0 or 1.
            migrationBuilder.CreateTable(
                name: "minified_terminal_expression",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    constant = table.Column<byte[]>(type: "BLOB", maxLength: 262144, nullable: true),
                    constant_next = table.Column<long>(type: "INTEGER", nullable: true),
                    inverted = table.Column<bool>(type: "INTEGER", nullable: false),
                    terminal_expression_id = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_terminal_expression", x => x.Id);
                    // This self reference forms the chain. With no onDelete set, deleting a row is
                    // not cascaded to the rows whose constant_next points at it.
                    table.ForeignKey(
                        name: "FK_minified_terminal_expression_minified_terminal_expression_constant_next",
                        column: x => x.constant_next,
                        principalTable: "minified_terminal_expression",
                        principalColumn: "Id");
                    // Also a self reference, but on a non-null column, so every row must carry an
                    // Id that this key ties to a row of the same table.
                    table.ForeignKey(
                        name: "FK_minified_terminal_expression_minified_terminal_expression_terminal_expression_id",
                        column: x => x.terminal_expression_id,
                        principalTable: "minified_terminal_expression",
                        principalColumn: "Id");
                });

            // Ties a minified_conditional_expression to two rows of
            // minified_host_conditional_expression, one as source and one as destination. All
            // three ids are required.
            migrationBuilder.CreateTable(
                name: "minified_destination_conditional_expression",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MinifiedConditionalExpressionId = table.Column<long>(type: "INTEGER", nullable: false),
                    MinifiedSourceExpressionId = table.Column<long>(type: "INTEGER", nullable: false),
                    MinifiedDestinationExpressionId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_destination_conditional_expression", x => x.Id);
                    // Cascade: removing the parent conditional expression removes these rows too.
                    // The long key names are shortened with a tilde, and the ~1 and ~2 suffixes
                    // below keep apart the two names that share the same shortened prefix.
                    table.ForeignKey(
                        name: "FK_minified_destination_conditional_expression_minified_condit~",
                        column: x => x.MinifiedConditionalExpressionId,
                        principalTable: "minified_conditional_expression",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The destination link uses no action, so deleting the referenced host row is
                    // not cascaded through this column. The source link below behaves differently.
                    table.ForeignKey(
                        name: "FK_minified_destination_conditional_expression_minified_host_c~1",
                        column: x => x.MinifiedDestinationExpressionId,
                        principalTable: "minified_host_conditional_expression",
                        principalColumn: "Id");
                    // The source link cascades: deleting the referenced host row deletes this row,
                    // even though the destination link alone would not.
                    table.ForeignKey(
                        name: "FK_minified_destination_conditional_expression_minified_host_c~2",
                        column: x => x.MinifiedSourceExpressionId,
                        principalTable: "minified_host_conditional_expression",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as the destination table without its destination column. Each row pairs a
            // conditional expression with one source host expression.
            migrationBuilder.CreateTable(
                name: "minified_source_conditional_expression",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MinifiedConditionalExpressionId = table.Column<long>(type: "INTEGER", nullable: false),
                    MinifiedSourceExpressionId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_source_conditional_expression", x => x.Id);
                    // No onDelete is set here, unlike the matching key in the destination table,
                    // so deleting the conditional expression is not cascaded to these rows.
                    table.ForeignKey(
                        name: "FK_minified_source_conditional_expression_minified_conditional~",
                        column: x => x.MinifiedConditionalExpressionId,
                        principalTable: "minified_conditional_expression",
                        principalColumn: "Id");
                    // Cascade: deleting the source host expression removes the row.
                    table.ForeignKey(
                        name: "FK_minified_source_conditional_expression_minified_host_condit~",
                        column: x => x.MinifiedSourceExpressionId,
                        principalTable: "minified_host_conditional_expression",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both foreign keys point at minified_conditional_expression. One names the owning
            // expression and the other the token expression, so each row links two rows of that
            // same table.
            migrationBuilder.CreateTable(
                name: "minified_token_conditional_expression",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MinifiedConditionalExpressionId = table.Column<long>(type: "INTEGER", nullable: false),
                    MinifiedTokenExpressionId = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_minified_token_conditional_expression", x => x.Id);
                    // Neither key here sets onDelete, so deleting either referenced expression is
                    // not cascaded into this table.
                    table.ForeignKey(
                        name: "FK_minified_token_conditional_expression_minified_token_condit~",
                        column: x => x.MinifiedConditionalExpressionId,
                        principalTable: "minified_conditional_expression",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_minified_token_conditional_expression_minified_token_condit~1",
                        column: x => x.MinifiedTokenExpressionId,
                        principalTable: "minified_conditional_expression",
                        principalColumn: "Id");
                });

            // Unique index: inserting a second expression_token with an existing GuidString fails
            // with a constraint error rather than creating a duplicate.
            migrationBuilder.CreateIndex(
                name: "IX_expression_token_GuidString",
                table: "expression_token",
                column: "GuidString",
                unique: true);

            // The remaining indexes are non-unique, and each covers one foreign key column. SQLite
            // looks up child rows whenever a parent row is queried through the key, deleted or has
            // its key changed, and these indexes let it do so without scanning the whole child
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_minified_conditional_expression_HashId",
                table: "minified_conditional_expression",
                column: "HashId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_conditional_expression_TokenId",
                table: "minified_conditional_expression",
                column: "TokenId");

            // The destination table gets one index per foreign key column, three in all. Their
            // names are shortened with a tilde in the same way as the key names.
            migrationBuilder.CreateIndex(
                name: "IX_minified_destination_conditional_expression_MinifiedConditi~",
                table: "minified_destination_conditional_expression",
                column: "MinifiedConditionalExpressionId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_destination_conditional_expression_MinifiedDestina~",
                table: "minified_destination_conditional_expression",
                column: "MinifiedDestinationExpressionId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_destination_conditional_expression_MinifiedSourceE~",
                table: "minified_destination_conditional_expression",
                column: "MinifiedSourceExpressionId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_source_conditional_expression_MinifiedCondition~",
                table: "minified_source_conditional_expression",
                column: "MinifiedConditionalExpressionId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_source_conditional_expression_MinifiedSourceExp~",
                table: "minified_source_conditional_expression",
                column: "MinifiedSourceExpressionId");

            // Each of the two self-referencing columns gets its own index, so following a link or
            // checking one in either direction avoids a full scan.
            migrationBuilder.CreateIndex(
                name: "IX_minified_terminal_expression_constant_next",
                table: "minified_terminal_expression",
                column: "constant_next");

            migrationBuilder.CreateIndex(
                name: "IX_minified_terminal_expression_terminal_expression_id",
                table: "minified_terminal_expression",
                column: "terminal_expression_id");

            migrationBuilder.CreateIndex(
                name: "IX_minified_token_conditional_expression_MinifiedCondition~",
                table: "minified_token_conditional_expression",
                column: "MinifiedConditionalExpressionId");

            migrationBuilder.CreateIndex(
                name: "IX_minified_token_conditional_expression_MinifiedTokenExpr~",
                table: "minified_token_conditional_expression",
                column: "MinifiedTokenExpressionId");
        }

        /// <inheritdoc />
        private void Down_175(MigrationBuilder migrationBuilder)
        {
            // Drops the eleven tables that Up_175 creates. In SQLite, dropping a table also drops
            // its indexes, so no DropIndex calls are needed.
            migrationBuilder.DropTable(
                name: "cacheFiles");

            migrationBuilder.DropTable(
                name: "hostsCacheFilesLinks");

            migrationBuilder.DropTable(
                name: "hostsCacheHologramsLinks");

            migrationBuilder.DropTable(
                name: "hostsRequestLog");

            // The three tables that reference minified_conditional_expression are dropped before
            // it.
            migrationBuilder.DropTable(
                name: "minified_destination_conditional_expression");

            migrationBuilder.DropTable(
                name: "minified_source_conditional_expression");

            migrationBuilder.DropTable(
                name: "minified_terminal_expression");

            migrationBuilder.DropTable(
                name: "minified_token_conditional_expression");

            migrationBuilder.DropTable(
                name: "expression_token");

            // Dropped after the destination, source and token tables that refer to it.
            migrationBuilder.DropTable(
                name: "minified_conditional_expression");

            // Dropped last, after minified_conditional_expression, whose HashId refers to this
            // table.
            migrationBuilder.DropTable(
                name: "minified_hash");
        }
    }
}
