/*
 * Builds part of a SQLite app-data schema for the DropAppDataSchema migration: Up_62 creates a set
 * of tables with their columns and primary keys, and Down_62 drops those same tables by name. Both
 * methods are private, so they run only when another member of this partial class calls them and
 * passes on its MigrationBuilder. Each call only queues an operation that EF Core later turns into
 * SQL. No foreign key or index is declared, so the order of the calls links no table to another.
 * Column types follow the SQLite provider's mapping: Guid, DateTime and decimal become TEXT, bool
 * and whole numbers become INTEGER, double becomes REAL, and byte[] becomes BLOB.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_62(MigrationBuilder migrationBuilder)
        {
            // AdminAccessCodes is one of the few tables here without the creationtimestamp,
            // modifytimestamp and IsDeleted columns. Its times (ExpiresOn, LastLoginTimestamp and
            // the ...Date columns) are long INTEGER values, not DateTime text. Only AdminCode,
            // Salt, DerivedKey, LinkedUser, Meta, Subscription, the four Linked string columns and
            // the two ...CreationDate columns accept NULL, so an insert must supply every other
            // column. Salt and DerivedKey are the only BLOB columns in Up_62; their maxLength of
            // 16777216 is 2^24 bytes, 16 MiB.
            migrationBuilder.CreateTable(
                name: "AdminAccessCodes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ExpiresOn = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedMachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedMachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedMachineClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedLHID = table.Column<int>(type: "INTEGER", nullable: false),
                    Mode = table.Column<long>(type: "INTEGER", nullable: false),
                    AdminCode = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Salt = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    LinkedClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    DerivedKey = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    LastLoginTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedUserID = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedObjectClass = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedObjectID = table.Column<int>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    LinkedUser = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    setting_attemptadduacltime = table.Column<int>(type: "INTEGER", nullable: false),
                    Meta = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    Subscription = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    LinkedHardwareID = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    LinkedLH = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    LinkedMachine = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    LinkedCluster = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    TotalCreations = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedUserCreationDate = table.Column<long>(type: "INTEGER", nullable: true),
                    TotalLogins = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedMachineRegistrationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedLHRegistrationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    LinkedClusterCreationDate = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the Guid id stored as TEXT. In SQLite only an INTEGER
                    // PRIMARY KEY becomes an alias for the hidden rowid, so this table keeps both
                    // the rowid and a separate unique index behind the key. A second row with an
                    // existing id fails the insert.
                    table.PrimaryKey("PK_AdminAccessCodes", x => x.id);
                });

            // Every AppInstances column is NOT NULL, so no field can be left out when a row is
            // written. SessionID is marked unicode: false with room for 3072 characters, but the
            // SQLite type stays plain TEXT either way. The declared type carries no length, so the
            // database itself stores longer strings and the limit exists only in the EF model.
            // LPID is a long, while the machine and cluster numbers are 32-bit ints.
            migrationBuilder.CreateTable(
                name: "AppInstances",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SessionID = table.Column<string>(type: "TEXT", unicode: false, maxLength: 3072, nullable: false),
                    ControllerVersion = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    MachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    LPID = table.Column<long>(type: "INTEGER", nullable: false),
                    Subscription = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    LighthouseLink = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    Namespace = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    MachineClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // id is declared nullable: false, which matters in SQLite. There a non-INTEGER
                    // PRIMARY KEY column without NOT NULL would accept NULL, and several rows
                    // could then share a NULL key.
                    table.PrimaryKey("PK_AppInstances", x => x.id);
                });

            // appKeys holds only the common columns plus a UID of up to 512 characters. UID gets
            // no unique constraint, so two rows may carry the same UID and only id tells them
            // apart.
            migrationBuilder.CreateTable(
                name: "appKeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UID = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_appKeys", x => x.id);
                });

            // ccCommands stores Status as a byte property mapped to INTEGER. SQLite accepts any
            // integer there, so the 0 to 255 range comes only from the CLR type. CorrelationID is
            // 64-bit while the target, machine and Options columns are 32-bit. sendtoserver and
            // returnmessage allow 1024 characters and JSONObj allows 4096, all NOT NULL.
            migrationBuilder.CreateTable(
                name: "ccCommands",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    FromTargetID = table.Column<int>(type: "INTEGER", nullable: false),
                    ToTargetID = table.Column<int>(type: "INTEGER", nullable: false),
                    CorrelationID = table.Column<long>(type: "INTEGER", nullable: false),
                    Command = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<byte>(type: "INTEGER", nullable: false),
                    Options1 = table.Column<int>(type: "INTEGER", nullable: false),
                    Options2 = table.Column<int>(type: "INTEGER", nullable: false),
                    Options3 = table.Column<int>(type: "INTEGER", nullable: false),
                    FromMachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    FromMachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    RetCode = table.Column<int>(type: "INTEGER", nullable: false),
                    sendtoserver = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    returnmessage = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    JSONObj = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed in ccCommands. CorrelationID, ClusterID and the target IDs
                    // carry no unique or index constraint, so lookups on them scan the table and
                    // duplicates are accepted.
                    table.PrimaryKey("PK_ccCommands", x => x.id);
                });

            migrationBuilder.CreateTable(
                name: "ccLists",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ListClass = table.Column<int>(type: "INTEGER", nullable: false),
                    listtype = table.Column<int>(type: "INTEGER", nullable: false),
                    ownertype = table.Column<int>(type: "INTEGER", nullable: false),
                    OwnerID = table.Column<int>(type: "INTEGER", nullable: false),
                    discovertype = table.Column<int>(type: "INTEGER", nullable: false),
                    algorithm = table.Column<int>(type: "INTEGER", nullable: false),
                    ipv4 = table.Column<string>(type: "TEXT", maxLength: 15, nullable: false),
                    ipv6 = table.Column<string>(type: "TEXT", maxLength: 39, nullable: false),
                    ports = table.Column<int>(type: "INTEGER", nullable: false),
                    common_udp = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    common_tcp = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    common_sctp = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers id only. Two ccLists rows with the same owner, list type and
                    // addresses are therefore both stored.
                    table.PrimaryKey("PK_ccLists", x => x.id);
                });

            // ccMachines uses lowercase column names, unlike most tables in this method.
            // realhardwareid and virtualhardwareid are both limited to 32 characters, and code and
            // name to 64. Neither registrationnumber nor clusterid is unique, so the same machine
            // number can appear in several rows.
            migrationBuilder.CreateTable(
                name: "ccMachines",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    clusterid = table.Column<int>(type: "INTEGER", nullable: false),
                    realhardwareid = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    registrationnumber = table.Column<int>(type: "INTEGER", nullable: false),
                    virtualhardwareid = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    code = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Removing or renaming this key would need a matching change in the EF model,
                    // because the model and the key name PK_ccMachines are kept in step by the
                    // migration snapshot.
                    table.PrimaryKey("PK_ccMachines", x => x.id);
                });

            // dbAppDataSchemaHistory repeats the common column set under an underscore prefix
            // (_id, _creationtimestamp, _modifytimestamp, _IsDeleted, _key), next to
            // _BaseAppDataSchemaID and the data and security change columns. _dataModified and
            // _securityModified accept NULL, but their ...By strings (512 characters, unicode:
            // false) do not. A row with no change time therefore still needs a non-null modifier
            // string.
            migrationBuilder.CreateTable(
                name: "dbAppDataSchemaHistory",
                columns: table => new
                {
                    History_ID = table.Column<Guid>(type: "TEXT", nullable: false),
                    _BaseAppDataSchemaID = table.Column<Guid>(type: "TEXT", nullable: false),
                    _id = table.Column<Guid>(type: "TEXT", nullable: false),
                    _creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    _modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    _IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    _key = table.Column<int>(type: "INTEGER", nullable: false),
                    _dataModified = table.Column<DateTime>(type: "TEXT", nullable: true),
                    _dataModifiedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    _securityModified = table.Column<DateTime>(type: "TEXT", nullable: true),
                    _securityModifiedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false)
                },
                constraints: table =>
                {
                    // This is the only table in Up_62 keyed on a column other than id. Its key is
                    // History_ID, and _id is not unique, so any number of history rows can carry
                    // the same _id.
                    table.PrimaryKey("PK_dbAppDataSchemaHistory", x => x.History_ID);
                });

            // diagOutput adds an iteration counter (AppInstanceIteration), a 64-bit rID and
            // instanceID, and three 128-character strings (iName, name, alg) to the common
            // columns. diagOutputITenML, diagOutputRAvg and diagOutputRHist repeat the iName,
            // instanceID, name and alg fields but have no rID.
            migrationBuilder.CreateTable(
                name: "diagOutput",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false),
                    rID = table.Column<long>(type: "INTEGER", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    alg = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false)
                },
                constraints: table =>
                {
                    // As in every keyed table here, the primary key name follows the PK_<table>
                    // pattern. A rename in the model would show up as a separate key change in a
                    // later migration, not here.
                    table.PrimaryKey("PK_diagOutput", x => x.id);
                });

            // diagOutputITenML keeps the same five prediction counters as reportITenOutputMetrics:
            // numaccuratepredictions, numinaccuratepredictions, the two ...indirection counts and
            // numbadpredictions, all 64-bit. OutputModelTrained and OutputModelPredictions are
            // 32-bit ints. All columns are NOT NULL, so a row needs every counter, even a zero
            // one.
            migrationBuilder.CreateTable(
                name: "diagOutputITenML",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    alg = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    OutputModelTrained = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputModelPredictions = table.Column<int>(type: "INTEGER", nullable: false),
                    numaccuratepredictions = table.Column<long>(type: "INTEGER", nullable: false),
                    numinaccuratepredictions = table.Column<long>(type: "INTEGER", nullable: false),
                    numaccuratepredictionsindirection = table.Column<long>(type: "INTEGER", nullable: false),
                    numinaccuratepredictionsindirection = table.Column<long>(type: "INTEGER", nullable: false),
                    numbadpredictions = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diagOutputITenML", x => x.id);
                });

            // diagOutputRAvg holds its averages, sums and reading counts as 64-bit INTEGER values,
            // not REAL. A fractional average has to be scaled or rounded before it is stored.
            // Debugging1 to Debugging3 are ordinary NOT NULL columns, and qual is a string of up
            // to 64 characters.
            migrationBuilder.CreateTable(
                name: "diagOutputRAvg",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    alg = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    OutputModelReadings = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputModelHistograms = table.Column<int>(type: "INTEGER", nullable: false),
                    LatestCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestCurrentInstanceWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestCurrentSuggestedValue = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorCurrentWeightedAverageCount = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    MaxRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorRelativeSumCount = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    EstimatedNumAccurateReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    EstimatedNumInaccurateReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging2 = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging3 = table.Column<long>(type: "INTEGER", nullable: false),
                    qual = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false)
                },
                constraints: table =>
                {
                    // Only id is unique here. Several rows for the same instanceID and
                    // AppInstanceIteration can exist side by side.
                    table.PrimaryKey("PK_diagOutputRAvg", x => x.id);
                });

            // diagOutputRAvgRollingAverage has no iName, instanceID, name or alg columns, unlike
            // diagOutputRAvg. A row is identified by id, AppInstanceIteration and the 32-bit
            // OutputModel only. Its four Average... and count values are 64-bit integers.
            migrationBuilder.CreateTable(
                name: "diagOutputRAvgRollingAverage",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputModel = table.Column<int>(type: "INTEGER", nullable: false),
                    AverageLatestCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestSuggestedValue = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageNumOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diagOutputRAvgRollingAverage", x => x.id);
                });

            // diagOutputRHist declares the same columns, types, lengths and nullability as
            // diagOutputRAvg, in the same order. A column change made to one of these two
            // CreateTable calls is not carried over to the other.
            migrationBuilder.CreateTable(
                name: "diagOutputRHist",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    alg = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    OutputModelReadings = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputModelHistograms = table.Column<int>(type: "INTEGER", nullable: false),
                    LatestCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestCurrentInstanceWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestCurrentSuggestedValue = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorCurrentWeightedAverageCount = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestCurrentWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    MaxRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorRelativeSumCount = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageLatestRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    EstimatedNumAccurateReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    EstimatedNumInaccurateReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging2 = table.Column<long>(type: "INTEGER", nullable: false),
                    Debugging3 = table.Column<long>(type: "INTEGER", nullable: false),
                    qual = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false)
                },
                constraints: table =>
                {
                    // The key covers id alone, so it does not stop a row in diagOutputRHist from
                    // repeating a row of diagOutputRAvg field for field.
                    table.PrimaryKey("PK_diagOutputRHist", x => x.id);
                });

            // diffRIBlueDiff is the widest of the four diffRIBlueDiff tables. Beyond the shared
            // Diff, DiffDirection and Result ints and the 64-bit numOutputs, it adds Purpose (64
            // characters) and p (1024 characters). Both are NOT NULL.
            migrationBuilder.CreateTable(
                name: "diffRIBlueDiff",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Diff = table.Column<int>(type: "INTEGER", nullable: false),
                    DiffDirection = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false),
                    Purpose = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    p = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diffRIBlueDiff", x => x.id);
                });

            // diffRIBlueDiffRollingAverage keeps only Diff, DiffDirection, Result and numOutputs,
            // without Purpose or p. Copying a row from diffRIBlueDiff into it drops those two
            // strings.
            migrationBuilder.CreateTable(
                name: "diffRIBlueDiffRollingAverage",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Diff = table.Column<int>(type: "INTEGER", nullable: false),
                    DiffDirection = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diffRIBlueDiffRollingAverage", x => x.id);
                });

            // diffRIBlueDiffSmall keeps Purpose but not p. Purpose comes before Diff in this
            // column list, while diffRIBlueDiff lists it after numOutputs. The CreateTable column
            // order sets the physical column order, so SELECT * returns the columns in a different
            // order in the two tables.
            migrationBuilder.CreateTable(
                name: "diffRIBlueDiffSmall",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Purpose = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    Diff = table.Column<int>(type: "INTEGER", nullable: false),
                    DiffDirection = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diffRIBlueDiffSmall", x => x.id);
                });

            // diffRIBlueDiffSmallInDirection has the same columns as diffRIBlueDiffRollingAverage.
            // Both leave out Purpose and p.
            migrationBuilder.CreateTable(
                name: "diffRIBlueDiffSmallInDirection",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Diff = table.Column<int>(type: "INTEGER", nullable: false),
                    DiffDirection = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diffRIBlueDiffSmallInDirection", x => x.id);
                });

            // In digPOut, IsPricingGreen is a bool stored as INTEGER 0 or 1. avg, TotalPows,
            // TotalPows80th and AverageNumPows are 64-bit, and the RAG... and qty fields are
            // 32-bit. Category is the only string column, with room for 512 characters and marked
            // unicode: false.
            migrationBuilder.CreateTable(
                name: "digPOut",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    RAGzero = table.Column<int>(type: "INTEGER", nullable: false),
                    RAGeighty = table.Column<int>(type: "INTEGER", nullable: false),
                    RAGhundred = table.Column<int>(type: "INTEGER", nullable: false),
                    avg = table.Column<long>(type: "INTEGER", nullable: false),
                    RAGavg = table.Column<int>(type: "INTEGER", nullable: false),
                    qty = table.Column<int>(type: "INTEGER", nullable: false),
                    TrueRAGavg = table.Column<int>(type: "INTEGER", nullable: false),
                    TrueRAGeighty = table.Column<int>(type: "INTEGER", nullable: false),
                    TrueRAGhundred = table.Column<int>(type: "INTEGER", nullable: false),
                    IsPricingGreen = table.Column<bool>(type: "INTEGER", nullable: false),
                    TotalPows = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalPows80th = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageNumPows = table.Column<long>(type: "INTEGER", nullable: false),
                    Category = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_digPOut", x => x.id);
                });

            // digPValidatorOut declares Analysis, Raw and Result with no maxLength at all, so the
            // EF model sets no size limit on them. They must still be non-null.
            // secondsUntilExpiration and secondsUntilRefresh are 64-bit second counts, and Model
            // is a 32-bit int.
            migrationBuilder.CreateTable(
                name: "digPValidatorOut",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Analysis = table.Column<string>(type: "TEXT", nullable: false),
                    Raw = table.Column<string>(type: "TEXT", nullable: false),
                    Result = table.Column<string>(type: "TEXT", nullable: false),
                    Model = table.Column<int>(type: "INTEGER", nullable: false),
                    secondsUntilExpiration = table.Column<long>(type: "INTEGER", nullable: false),
                    secondsUntilRefresh = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_digPValidatorOut", x => x.id);
                });

            // digPValidatorOutHealthcheck has no creation or modification DateTime columns. Its
            // only time value is HealthcheckUpdateDateTimestamp, a 64-bit INTEGER. The six flags
            // (HTTPResult, PingResult, TracerouteResult, Healthy, Pingable, Unresponsive) are
            // separate bool columns, so the schema does not stop contradictory combinations such
            // as Healthy and Unresponsive both being set.
            migrationBuilder.CreateTable(
                name: "digPValidatorOutHealthcheck",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    HealthcheckUpdateDateTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    HTTPResult = table.Column<bool>(type: "INTEGER", nullable: false),
                    PingResult = table.Column<bool>(type: "INTEGER", nullable: false),
                    TracerouteResult = table.Column<bool>(type: "INTEGER", nullable: false),
                    Healthy = table.Column<bool>(type: "INTEGER", nullable: false),
                    Pingable = table.Column<bool>(type: "INTEGER", nullable: false),
                    Unresponsive = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_digPValidatorOutHealthcheck", x => x.id);
                });

            // dnsRRecords has only the common column set: id, the two timestamps, IsDeleted and
            // key. mwMessages, reportDiagICustomJsonOutputMetrics, secureChannelState,
            // selfFirewallListServices, serviceProcessingConfig and trSASMessages are declared
            // with exactly the same five columns.
            migrationBuilder.CreateTable(
                name: "dnsRRecords",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dnsRRecords", x => x.id);
                });

            // fileProcessorOutput keeps FileOffset and Status as 64-bit values and DownloadID and
            // FromMachine as 32-bit ints. ClusterPath and MachinePath are limited to 512
            // characters each and marked unicode: false, which leaves the SQLite type as plain
            // TEXT.
            migrationBuilder.CreateTable(
                name: "fileProcessorOutput",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    FromMachine = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterPath = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    MachinePath = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    Status = table.Column<long>(type: "INTEGER", nullable: false),
                    DownloadID = table.Column<int>(type: "INTEGER", nullable: false),
                    FileOffset = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // No unique constraint spans DownloadID and FileOffset. The database accepts
                    // two rows for the same download at the same offset.
                    table.PrimaryKey("PK_fileProcessorOutput", x => x.id);
                });

            // itenRIBlueDiff stores dot, magnitude and hyp as REAL, which SQLite keeps as 8-byte
            // IEEE floating point, the same format as a .NET double, so the values round-trip
            // exactly. angle, by contrast, is a whole-number int. Purpose (64 characters) and p
            // (1024 characters) appear only in this table and itenRIBlueDiffSmall has only
            // Purpose, which matches how the diffRIBlueDiff tables are set up.
            migrationBuilder.CreateTable(
                name: "itenRIBlueDiff",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    dot = table.Column<double>(type: "REAL", nullable: false),
                    magnitude = table.Column<double>(type: "REAL", nullable: false),
                    hyp = table.Column<double>(type: "REAL", nullable: false),
                    angle = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false),
                    Purpose = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    p = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_itenRIBlueDiff", x => x.id);
                });

            // itenRIBlueDiffRollingAverage carries the same numeric columns as itenRIBlueDiff but
            // no Purpose or p text.
            migrationBuilder.CreateTable(
                name: "itenRIBlueDiffRollingAverage",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    dot = table.Column<double>(type: "REAL", nullable: false),
                    magnitude = table.Column<double>(type: "REAL", nullable: false),
                    hyp = table.Column<double>(type: "REAL", nullable: false),
                    angle = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_itenRIBlueDiffRollingAverage", x => x.id);
                });

            // itenRIBlueDiffSmall lists Purpose right after key, ahead of Cortex. It declares no p
            // column.
            migrationBuilder.CreateTable(
                name: "itenRIBlueDiffSmall",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Purpose = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    dot = table.Column<double>(type: "REAL", nullable: false),
                    magnitude = table.Column<double>(type: "REAL", nullable: false),
                    hyp = table.Column<double>(type: "REAL", nullable: false),
                    angle = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_itenRIBlueDiffSmall", x => x.id);
                });

            // itenRIBlueDiffSmallInDirection matches itenRIBlueDiffRollingAverage column for
            // column.
            migrationBuilder.CreateTable(
                name: "itenRIBlueDiffSmallInDirection",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    dot = table.Column<double>(type: "REAL", nullable: false),
                    magnitude = table.Column<double>(type: "REAL", nullable: false),
                    hyp = table.Column<double>(type: "REAL", nullable: false),
                    angle = table.Column<int>(type: "INTEGER", nullable: false),
                    numOutputs = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_itenRIBlueDiffSmallInDirection", x => x.id);
                });

            // In the Lighthouse table, the API prefix lists and the whitelisted IPv4 subnets, IPv6
            // subnets and hostname regex list are each a single string of up to 262144 characters
            // (2^18), not one row per entry. IsRunning and Accepting are bools stored as 0 or 1.
            // RunningInstanceGUID is a Guid in TEXT form. Every column is NOT NULL. HardwareID
            // here allows 32 characters, while machineRoutingMasks allows 64.
            migrationBuilder.CreateTable(
                name: "Lighthouse",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    WhitelistedAPIPrefixes = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    BlacklistedAPIPrefixes = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    HardwareID = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    IsRunning = table.Column<bool>(type: "INTEGER", nullable: false),
                    RunningCorrelationID = table.Column<int>(type: "INTEGER", nullable: false),
                    Accepting = table.Column<bool>(type: "INTEGER", nullable: false),
                    RunningInstanceGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    whitelisted_ip_subnets_v4 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    whitelisted_ip_subnets_v6 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    whitelisted_hostname_regex_list = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Nothing here limits the Lighthouse table to a single row. The id key allows
                    // any number of rows with distinct ids.
                    table.PrimaryKey("PK_Lighthouse", x => x.id);
                });

            // machineRoutingMasks keeps each mask as one JSON string of up to 262144 characters.
            // Precedence is a 64-bit integer and Regexable a 0/1 bool. HardwareID is not unique,
            // so one hardware ID can own several masks, told apart only by id and Precedence.
            migrationBuilder.CreateTable(
                name: "machineRoutingMasks",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    HardwareID = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    MaskAsJSON = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    Precedence = table.Column<long>(type: "INTEGER", nullable: false),
                    Regexable = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_machineRoutingMasks", x => x.id);
                });

            // mlickInputDataKeepMemory has its own createdAt DateTime next to the common
            // creationtimestamp. Its two checkTimeInMilliseconds values are decimals, which the
            // SQLite provider stores as TEXT, so the database holds them as strings, not numbers.
            // checkErrorMessage is the only column that accepts NULL. inputValue and checkData
            // have no declared maxLength.
            migrationBuilder.CreateTable(
                name: "mlickInputDataKeepMemory",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    createdAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    serverTypeName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 64, nullable: false),
                    inputType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 64, nullable: false),
                    healthcheckStatus = table.Column<long>(type: "INTEGER", nullable: false),
                    checkRequestReceivedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    checkResponseSentAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    checkTimeInMilliseconds = table.Column<decimal>(type: "TEXT", nullable: false),
                    checkTimeInMilliseconds2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    checkErrorMessage = table.Column<string>(type: "TEXT", unicode: false, maxLength: 65536, nullable: true),
                    validatorTypeName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    validatorConstructorTypeFqdn = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    validatorIsNullable = table.Column<bool>(type: "INTEGER", nullable: false),
                    validatorParameterName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    inputIsNullable = table.Column<bool>(type: "INTEGER", nullable: false),
                    invalidReason = table.Column<string>(type: "TEXT", unicode: false, maxLength: 65536, nullable: false),
                    inputValue = table.Column<string>(type: "TEXT", unicode: false, nullable: false),
                    checkData = table.Column<string>(type: "TEXT", unicode: false, nullable: false)
                },
                constraints: table =>
                {
                    // Only this table of the pair gets a primary key. The copy table declared next
                    // has neither id nor a key.
                    table.PrimaryKey("PK_mlickInputDataKeepMemory", x => x.id);
                });

            // mlickInputDataKeepMemory_PrimaryKeyLessCopy has the same columns as
            // mlickInputDataKeepMemory except id, creationtimestamp and modifytimestamp. Its
            // constraints lambda is empty, so no primary key is created, although SQLite still
            // gives each row a hidden rowid. Identical rows can be inserted repeatedly. Here
            // checkErrorMessage is NOT NULL, so a source row whose checkErrorMessage is null
            // cannot be copied in unchanged.
            migrationBuilder.CreateTable(
                name: "mlickInputDataKeepMemory_PrimaryKeyLessCopy",
                columns: table => new
                {
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    createdAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    serverTypeName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 64, nullable: false),
                    inputType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 64, nullable: false),
                    healthcheckStatus = table.Column<long>(type: "INTEGER", nullable: false),
                    checkRequestReceivedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    checkResponseSentAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    checkTimeInMilliseconds = table.Column<decimal>(type: "TEXT", nullable: false),
                    checkTimeInMilliseconds2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    checkErrorMessage = table.Column<string>(type: "TEXT", unicode: false, maxLength: 65536, nullable: false),
                    validatorTypeName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    validatorConstructorTypeFqdn = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    validatorIsNullable = table.Column<bool>(type: "INTEGER", nullable: false),
                    validatorParameterName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 512, nullable: false),
                    inputIsNullable = table.Column<bool>(type: "INTEGER", nullable: false),
                    invalidReason = table.Column<string>(type: "TEXT", unicode: false, maxLength: 65536, nullable: false),
                    inputValue = table.Column<string>(type: "TEXT", unicode: false, nullable: false),
                    checkData = table.Column<string>(type: "TEXT", unicode: false, nullable: false)
                },
                constraints: table =>
                {
                });

            // mlJobs stores lockeduntil and lastupdate as DateTime text, and LockedByAppInstance
            // as a Guid. The schema only holds these values; no constraint ties
            // LockedByAppInstance to an AppInstances row. The AwaitingResultFrom... Guid and the
            // machine, key and cluster numbers are all NOT NULL, so a job waiting on no one still
            // needs values there. JobData allows 65536 characters.
            migrationBuilder.CreateTable(
                name: "mlJobs",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    lockeduntil = table.Column<DateTime>(type: "TEXT", nullable: false),
                    lastupdate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LockedByAppInstance = table.Column<Guid>(type: "TEXT", nullable: false),
                    AwaitingResultFromTargetMachineGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    AwaitingResultFromMachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    AwaitingResultFromMachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    AwaitingResultFromClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    JobData = table.Column<string>(type: "TEXT", maxLength: 65536, nullable: false)
                },
                constraints: table =>
                {
                    // The key is id only. Two jobs can hold the same LockedByAppInstance and
                    // lockeduntil values without a constraint failure.
                    table.PrimaryKey("PK_mlJobs", x => x.id);
                });

            // mmIRoutingMask reuses the 15- and 39-character widths of ccLists for its IPv4Mask
            // and IPv6Mask strings. Port is a 32-bit int with no range check, so values outside 0
            // to 65535 are stored as given.
            migrationBuilder.CreateTable(
                name: "mmIRoutingMask",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IPv4Mask = table.Column<string>(type: "TEXT", maxLength: 15, nullable: false),
                    IPv6Mask = table.Column<string>(type: "TEXT", maxLength: 39, nullable: false),
                    Port = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_mmIRoutingMask", x => x.id);
                });

            // msgBrokerRequests declares sendtoserver with a maxLength of 2, far shorter than the
            // 1024 given to the same column name in ccCommands. Since the SQLite type is plain
            // TEXT, the database stores longer strings anyway.
            migrationBuilder.CreateTable(
                name: "msgBrokerRequests",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    sendtoserver = table.Column<string>(type: "TEXT", maxLength: 2, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_msgBrokerRequests", x => x.id);
                });

            // mvrJobs declares both Started and Completed as NOT NULL DateTime columns, so a job
            // row needs a Completed value even before the job has finished. The IAmOwnerShip...
            // Guid, ID and machine key hold the owner as three separate values, and nothing keeps
            // them consistent with one another.
            migrationBuilder.CreateTable(
                name: "mvrJobs",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    XDimension = table.Column<int>(type: "INTEGER", nullable: false),
                    YDimension = table.Column<int>(type: "INTEGER", nullable: false),
                    ZDimension = table.Column<int>(type: "INTEGER", nullable: false),
                    Alpha = table.Column<int>(type: "INTEGER", nullable: false),
                    Beta = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Started = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Completed = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IAmOwnerShipGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    IAmOwnerShipID = table.Column<int>(type: "INTEGER", nullable: false),
                    IAmOwnerShipMachineKey = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the job id. mvrNodes points back to jobs through its JobGUID
                    // column, but no foreign key enforces that link.
                    table.PrimaryKey("PK_mvrJobs", x => x.id);
                });

            // In mvrJobStats, OutputSum is a 64-bit total and OutputCountCheck a 32-bit count. The
            // average, standard deviation, variance and five smoothing values are REAL doubles.
            // RandomCoordinates allows 1048576 characters (1 MiB) and Stats allows 10485760 (10 ×
            // 1048576). Both are NOT NULL.
            migrationBuilder.CreateTable(
                name: "mvrJobStats",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputSum = table.Column<long>(type: "INTEGER", nullable: false),
                    OutputCountCheck = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputAverage = table.Column<double>(type: "REAL", nullable: false),
                    OutputStdDeviation = table.Column<double>(type: "REAL", nullable: false),
                    OutputVariance = table.Column<double>(type: "REAL", nullable: false),
                    OutputBellCurveSmoothing1 = table.Column<double>(type: "REAL", nullable: false),
                    OutputBellCurveSmoothing2 = table.Column<double>(type: "REAL", nullable: false),
                    OutputBellCurveSmoothing3 = table.Column<double>(type: "REAL", nullable: false),
                    OutputBellCurveSmoothing4 = table.Column<double>(type: "REAL", nullable: false),
                    OutputBellCurveSmoothing5 = table.Column<double>(type: "REAL", nullable: false),
                    RandomCoordinates = table.Column<string>(type: "TEXT", maxLength: 1048576, nullable: false),
                    Stats = table.Column<string>(type: "TEXT", maxLength: 10485760, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_mvrJobStats", x => x.id);
                });

            // mvrJobVectors keeps startVector and endVector as text of up to 1048576 characters
            // each, so each vector is serialised into one string, not split into rows.
            migrationBuilder.CreateTable(
                name: "mvrJobVectors",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    startVector = table.Column<string>(type: "TEXT", maxLength: 1048576, nullable: false),
                    endVector = table.Column<string>(type: "TEXT", maxLength: 1048576, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_mvrJobVectors", x => x.id);
                });

            // mvrNodes links to other records only through plain Guid columns: ParentNodeGUID,
            // BestFitNeuronID and JobGUID. There is no foreign key, so the database accepts Guids
            // that match no row. All three are NOT NULL, so a root node still needs some Guid in
            // ParentNodeGUID. X, Y and Z coordinates are REAL, while AlphaCoord, BetaCoord and
            // Depth are ints. PostionXYZBin allows 48 characters.
            migrationBuilder.CreateTable(
                name: "mvrNodes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentNodeGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    XCoord = table.Column<double>(type: "REAL", nullable: false),
                    YCoord = table.Column<double>(type: "REAL", nullable: false),
                    ZCoord = table.Column<double>(type: "REAL", nullable: false),
                    AlphaCoord = table.Column<int>(type: "INTEGER", nullable: false),
                    BetaCoord = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    BestFitNeuronID = table.Column<Guid>(type: "TEXT", nullable: false),
                    Depth = table.Column<int>(type: "INTEGER", nullable: false),
                    LocalSimilaritySum = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityNumCheck = table.Column<int>(type: "INTEGER", nullable: false),
                    LocalSimilarityAverage = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityStdDeviation = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityVariance = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityBellCurveSmoothing1 = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityBellCurveSmoothing2 = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityBellCurveSmoothing3 = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityBellCurveSmoothing4 = table.Column<double>(type: "REAL", nullable: false),
                    LocalSimilarityBellCurveSmoothing5 = table.Column<double>(type: "REAL", nullable: false),
                    InsideOutSimilarityAverage = table.Column<double>(type: "REAL", nullable: false),
                    OutsideInSimilarityAverage = table.Column<double>(type: "REAL", nullable: false),
                    JobGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    QuadrantPrefix = table.Column<int>(type: "INTEGER", nullable: false),
                    PostionXYZBin = table.Column<string>(type: "TEXT", maxLength: 48, nullable: false)
                },
                constraints: table =>
                {
                    // Only id is unique. No constraint stops two nodes sharing the same
                    // coordinates or the same PostionXYZBin within one JobGUID.
                    table.PrimaryKey("PK_mvrNodes", x => x.id);
                });

            // mwMessages holds the five common columns only, like dnsRRecords.
            migrationBuilder.CreateTable(
                name: "mwMessages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_mwMessages", x => x.id);
                });

            // PromotionKeys identifies its owner by the same ClusterID, MachineID and MachineKey
            // trio used in AppInstances and rSAndAESkeys. It adds a UID of up to 512 characters, a
            // unicode: false string of up to 4096 characters, and an AddedAt DateTime that is
            // separate from creationtimestamp.
            migrationBuilder.CreateTable(
                name: "PromotionKeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    UID = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    Key = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4096, nullable: false),
                    AddedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PromotionKeys", x => x.id);
                });

            // In rcOutput, incoming has no maxLength, while p is capped at 1024 characters like
            // the p columns of the diff and iten tables. DiffResult and RAGResult are 32-bit ints.
            // AppCode allows 256 characters.
            migrationBuilder.CreateTable(
                name: "rcOutput",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    AppCode = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    alg = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    Cortex = table.Column<int>(type: "INTEGER", nullable: false),
                    ModelType = table.Column<int>(type: "INTEGER", nullable: false),
                    DiffResult = table.Column<int>(type: "INTEGER", nullable: false),
                    RAGResult = table.Column<int>(type: "INTEGER", nullable: false),
                    incoming = table.Column<string>(type: "TEXT", nullable: false),
                    p = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_rcOutput", x => x.id);
                });

            // reportByMachineProgKeys adds a single ProgKey int to the common columns. ProgKey is
            // not unique, so the same value may appear in many rows.
            migrationBuilder.CreateTable(
                name: "reportByMachineProgKeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ProgKey = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportByMachineProgKeys", x => x.id);
                });

            // reportDiagICustomJsonOutputMetrics has only the common five columns. Despite the
            // name, it declares no JSON column of its own.
            migrationBuilder.CreateTable(
                name: "reportDiagICustomJsonOutputMetrics",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportDiagICustomJsonOutputMetrics", x => x.id);
                });

            // reportDiagIOutputMetrics carries four Guid references (ScratchPathGUID,
            // SevenStarCheckGUID, DoubleSevenStarCheckGUID, JSonMetricGUID).
            // reportDiagRAvgOutputMetrics and reportITenOutputMetrics repeat them. None is a
            // foreign key, so they may hold Guids that match no row.
            migrationBuilder.CreateTable(
                name: "reportDiagIOutputMetrics",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ScratchPathGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    SevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoubleSevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    JSonMetricGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportDiagIOutputMetrics", x => x.id);
                });

            // reportDiagOutputScratchPaths adds one DigPOutGUID column. It is a plain NOT NULL
            // Guid with no foreign key to digPOut, so deleting a digPOut row leaves this value in
            // place.
            migrationBuilder.CreateTable(
                name: "reportDiagOutputScratchPaths",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DigPOutGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportDiagOutputScratchPaths", x => x.id);
                });

            // reportDiagRAvgOutputMetrics mixes 64-bit integers for the weighted averages,
            // relative sums and reading counts with REAL doubles for the ...Percentage...value and
            // ...PovCP columns. The six History...Trunc columns are 32-bit ints. Every column is
            // NOT NULL.
            migrationBuilder.CreateTable(
                name: "reportDiagRAvgOutputMetrics",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ScratchPathGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    SevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoubleSevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    JSonMetricGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestWeightedAverage = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorAveragesWeightedAverageValue = table.Column<long>(type: "INTEGER", nullable: false),
                    PriorOverEqualsCurrentPriorPercentageWeightedAverageValue = table.Column<double>(type: "REAL", nullable: false),
                    PriorOverEqualsCurrentPriorPercentageWeightedAveragevalue2 = table.Column<double>(type: "REAL", nullable: false),
                    Snowball211WeightedAverageBackInTimeRaw = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211WeightedAverageBackInTimeRawWITCF = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211WeightedAveragePriorOverEqualsCurrentPriorPercentage = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211WeightedAveragePriorOverEqualsCurrentPriorPercentageWITCF = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211WeightedAverageBackInTimePovCP = table.Column<double>(type: "REAL", nullable: false),
                    Snowball211WeightedAverageBackInTimePovCPWITCF = table.Column<double>(type: "REAL", nullable: false),
                    AveragePriorRelativeSum = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211RelativeSumBackInTimeRaw = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211RelativeSumBackInTimeRawWITCF = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211RelativeSumBackInTimePovCP = table.Column<double>(type: "REAL", nullable: false),
                    Snowball211RelativeSumBackInTimePovCPWITCF = table.Column<double>(type: "REAL", nullable: false),
                    Snowball211RelativeSumPriorOverEqualsCurrentPriorPercentage = table.Column<long>(type: "INTEGER", nullable: false),
                    Snowball211RelativeSumPriorOverEqualsCurrentPriorPercentageWITCF = table.Column<long>(type: "INTEGER", nullable: false),
                    AveragePriorReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    AverageAccurateReadings = table.Column<long>(type: "INTEGER", nullable: false),
                    HistoryWeightedAverageNiceTrunc = table.Column<int>(type: "INTEGER", nullable: false),
                    HistoryWeightedAverageNice2Trunc = table.Column<int>(type: "INTEGER", nullable: false),
                    HistoryWeightedAverageNice3Trunc = table.Column<int>(type: "INTEGER", nullable: false),
                    HistoryStdDeviationNiceTrunc = table.Column<int>(type: "INTEGER", nullable: false),
                    HistoryStdDeviationNice2Trunc = table.Column<int>(type: "INTEGER", nullable: false),
                    HistoryStdDeviationNice3Trunc = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed, so several metric rows for the same iName and instanceID
                    // can coexist.
                    table.PrimaryKey("PK_reportDiagRAvgOutputMetrics", x => x.id);
                });

            // reportIBlueOutputMetrics records a run as RunName (128 characters) plus a 64-bit
            // RunID, and names Competition and Competitor at up to 512 characters each.
            // Competitorlvl and Type are short strings of up to 64 characters, not numbers.
            // QCheckGUID is a plain Guid with no foreign key.
            migrationBuilder.CreateTable(
                name: "reportIBlueOutputMetrics",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    QCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    MachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    RunName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    RunID = table.Column<long>(type: "INTEGER", nullable: false),
                    Competition = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    Competitor = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    Competitorlvl = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    Type = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportIBlueOutputMetrics", x => x.id);
                });

            // reportITenOutputMetrics combines the four reference Guids of
            // reportDiagIOutputMetrics with the prediction counters of diagOutputITenML, using the
            // same types for each. A type change in either of those tables has to be repeated here
            // to keep them matched.
            migrationBuilder.CreateTable(
                name: "reportITenOutputMetrics",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ScratchPathGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    SevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoubleSevenStarCheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    JSonMetricGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    iName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false),
                    instanceID = table.Column<long>(type: "INTEGER", nullable: false),
                    OutputModelTrained = table.Column<int>(type: "INTEGER", nullable: false),
                    OutputModelPredictions = table.Column<int>(type: "INTEGER", nullable: false),
                    numaccuratepredictions = table.Column<long>(type: "INTEGER", nullable: false),
                    numinaccuratepredictions = table.Column<long>(type: "INTEGER", nullable: false),
                    numaccuratepredictionsindirection = table.Column<long>(type: "INTEGER", nullable: false),
                    numinaccuratepredictionsindirection = table.Column<long>(type: "INTEGER", nullable: false),
                    numbadpredictions = table.Column<long>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportITenOutputMetrics", x => x.id);
                });

            // reportMachineApplications stores ApplicationName, ApplicationMinorVersion and
            // ApplicationBuildVersion as strings of up to 256 characters. Version parts are
            // compared as text, so "10" sorts before "9".
            migrationBuilder.CreateTable(
                name: "reportMachineApplications",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ApplicationName = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    ApplicationMinorVersion = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    ApplicationBuildVersion = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportMachineApplications", x => x.id);
                });

            // reportMachines stores both MachineClusterID and ClusterID, and nothing requires them
            // to agree. InstallSubnetInformation is declared as a Guid, not as text describing a
            // subnet. ClusterPath allows 512 characters, the same as the ClusterPath column of
            // fileProcessorOutput.
            migrationBuilder.CreateTable(
                name: "reportMachines",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MachineName = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    MachineCode = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    MachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterName = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    ClusterPath = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    InstallSubnetInformation = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_reportMachines", x => x.id);
                });

            // In reportPathDiscoveryResultsModel, IntroMessageID is a uint stored as INTEGER.
            // SQLite integers are 64-bit signed, so the largest uint, 4294967295, fits without
            // wrapping. Only the three Intro...Network and IntroSentFromBindAddress strings accept
            // NULL. The other strings are NOT NULL with no declared maxLength.
            migrationBuilder.CreateTable(
                name: "reportPathDiscoveryResultsModel",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    TemporalCheckValidatorOutput = table.Column<string>(type: "TEXT", nullable: false),
                    LighthouseIP = table.Column<string>(type: "TEXT", nullable: false),
                    LighthouseHostnameFromRouterIP = table.Column<string>(type: "TEXT", nullable: false),
                    OriginalHostname = table.Column<string>(type: "TEXT", nullable: false),
                    FlushMessage = table.Column<string>(type: "TEXT", nullable: false),
                    IntroMessageID = table.Column<uint>(type: "INTEGER", nullable: false),
                    IntroProtocol = table.Column<string>(type: "TEXT", nullable: false),
                    IntroMessageFromNetwork = table.Column<string>(type: "TEXT", nullable: true),
                    IntroMessageToNetwork = table.Column<string>(type: "TEXT", nullable: true),
                    IntroSentFromBindAddress = table.Column<string>(type: "TEXT", nullable: true),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterSize = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterSizePrivate = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterSizeRouter = table.Column<int>(type: "INTEGER", nullable: false),
                    AppInstanceIteration = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is id alone. Results for the same ClusterID and AppInstanceIteration
                    // are all kept as separate rows.
                    table.PrimaryKey("PK_reportPathDiscoveryResultsModel", x => x.id);
                });

            // requestKeysAndIVs stores IV as a string of up to 32 characters and ties each row to
            // a 64-bit CorrelationID and a 32-bit Operand. CorrelationID is not unique, so several
            // rows may share one.
            migrationBuilder.CreateTable(
                name: "requestKeysAndIVs",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Operand = table.Column<int>(type: "INTEGER", nullable: false),
                    Key = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    IV = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    CorrelationID = table.Column<long>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_requestKeysAndIVs", x => x.id);
                });

            // resultICheckSessions allows FullData up to 20971520 characters (20 × 1048576), while
            // Summary and metrics allow 65536 each. sessionStarted, sessionCompleted and
            // qcheckCreateAt are all NOT NULL DateTime values. fromMachineid,
            // clusterConfigurationID and qcheckGUID are Guids with no foreign key.
            migrationBuilder.CreateTable(
                name: "resultICheckSessions",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    fromMachineid = table.Column<Guid>(type: "TEXT", nullable: false),
                    clusterConfigurationID = table.Column<Guid>(type: "TEXT", nullable: false),
                    sessionStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    sessionStarted = table.Column<DateTime>(type: "TEXT", nullable: false),
                    sessionCompleted = table.Column<DateTime>(type: "TEXT", nullable: false),
                    qcheckCreateAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    clusterid = table.Column<int>(type: "INTEGER", nullable: false),
                    qcheckGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    Summary = table.Column<string>(type: "TEXT", maxLength: 65536, nullable: false),
                    FullData = table.Column<string>(type: "TEXT", maxLength: 20971520, nullable: false),
                    metrics = table.Column<string>(type: "TEXT", maxLength: 65536, nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // No constraint makes qcheckGUID unique, so one check can have several session
                    // rows.
                    table.PrimaryKey("PK_resultICheckSessions", x => x.id);
                });

            // routerClients gives SrcIP and DstIP 64 characters, more than the 39 used for IPv6
            // text elsewhere. Longer address forms therefore fit within the declared width.
            // LastKnownPort is an int with no range check, and ClientInformation allows 65536
            // characters.
            migrationBuilder.CreateTable(
                name: "routerClients",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    SrcIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    DstIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    LastKnownPort = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientInformation = table.Column<string>(type: "TEXT", maxLength: 65536, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_routerClients", x => x.id);
                });

            // rSAndAESkeys keeps all key material as text: PublicKey and PrivateKey up to 262144
            // characters, the signing pair up to 4096, and AES128Key and AES128IV up to 256 each.
            // Every column is NOT NULL. The ClusterID, MachineID and MachineKey trio is not
            // unique, so one machine can have several key rows.
            migrationBuilder.CreateTable(
                name: "rSAndAESkeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    ClusterID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineID = table.Column<int>(type: "INTEGER", nullable: false),
                    MachineKey = table.Column<int>(type: "INTEGER", nullable: false),
                    PublicKey = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    PrivateKey = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    SigningPrivateKey = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    SigningPublicKey = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false),
                    AES128Key = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false),
                    AES128IV = table.Column<string>(type: "TEXT", maxLength: 256, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_rSAndAESkeys", x => x.id);
                });

            // secureChannelState has only the five common columns, the same as dnsRRecords.
            migrationBuilder.CreateTable(
                name: "secureChannelState",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_secureChannelState", x => x.id);
                });

            // selfFirewallListServices likewise holds only the common columns.
            migrationBuilder.CreateTable(
                name: "selfFirewallListServices",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_selfFirewallListServices", x => x.id);
                });

            // serviceProcessingConfig holds only the common columns as well.
            migrationBuilder.CreateTable(
                name: "serviceProcessingConfig",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_serviceProcessingConfig", x => x.id);
                });

            // slyDiverRuntimeDependencies gives sha512ChecksumOfDependency 512 characters. A
            // SHA-512 digest is 64 bytes, which is 128 hex characters or 88 in Base64, so either
            // form fits. sizeInBytes and numberOfTimesDownloaded are 64-bit, and
            // secPerByteDownloaded is a REAL double. validationGUID is a plain NOT NULL Guid.
            migrationBuilder.CreateTable(
                name: "slyDiverRuntimeDependencies",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false),
                    nameOfSlyDiverMethod = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    descriptionOfSlyDiverMethod = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    pathToSignatureFile = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    sha512ChecksumOfDependency = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    validationGUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    sizeInBytes = table.Column<long>(type: "INTEGER", nullable: false),
                    numberOfTimesDownloaded = table.Column<long>(type: "INTEGER", nullable: false),
                    secPerByteDownloaded = table.Column<double>(type: "REAL", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_slyDiverRuntimeDependencies", x => x.id);
                });

            // spchannelConnection stores source and destination addresses as 64-character strings
            // and ports as 32-bit ints. protocol is an int, and snifference is a 64-bit value.
            // appOwner, connectionOwner and connectionID are Guids, and connectionID is not
            // unique.
            migrationBuilder.CreateTable(
                name: "spchannelConnection",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    appOwner = table.Column<Guid>(type: "TEXT", nullable: false),
                    protocol = table.Column<int>(type: "INTEGER", nullable: false),
                    srcAddr = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    srcPort = table.Column<int>(type: "INTEGER", nullable: false),
                    dstAddr = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    dstPort = table.Column<int>(type: "INTEGER", nullable: false),
                    snifference = table.Column<long>(type: "INTEGER", nullable: false),
                    connectionOwner = table.Column<Guid>(type: "TEXT", nullable: false),
                    connectionID = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed. Two rows may describe the same address and port tuple or
                    // the same connectionID.
                    table.PrimaryKey("PK_spchannelConnection", x => x.id);
                });

            // taggedObjects stores all tags for an owner as one string of up to 262144 characters,
            // keyed to ownersGuid. ownersGuid is not unique, so an owner can have several tag
            // rows.
            migrationBuilder.CreateTable(
                name: "taggedObjects",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    tags = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    ownersGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_taggedObjects", x => x.id);
                });

            // trSASMessages is the last table Up_62 creates and, like dnsRRecords, has only the
            // common columns.
            migrationBuilder.CreateTable(
                name: "trSASMessages",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    creationtimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    modifytimestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    key = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // This is the last operation in Up_62. Down_62 below drops the same tables in
                    // the same order.
                    table.PrimaryKey("PK_trSASMessages", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_62(MigrationBuilder migrationBuilder)
        {
            // Each DropTable removes the table together with all its rows, so running Down_62
            // after data has been written loses that data. The emitted DROP TABLE statement has no
            // IF EXISTS, so it fails if the table is already gone. Down_62 therefore expects the
            // state that Up_62 leaves behind. Because no foreign keys were declared, the drop
            // order matches the creation order without any constraint getting in the way.
            migrationBuilder.DropTable(
                name: "AdminAccessCodes");

            // Dropping AppInstances also removes the rows that mlJobs refers to through
            // LockedByAppInstance. No foreign key links them, so the mlJobs rows stay unchanged
            // until mlJobs itself is dropped.
            migrationBuilder.DropTable(
                name: "AppInstances");

            migrationBuilder.DropTable(
                name: "appKeys");

            migrationBuilder.DropTable(
                name: "ccCommands");

            migrationBuilder.DropTable(
                name: "ccLists");

            migrationBuilder.DropTable(
                name: "ccMachines");

            // Dropping dbAppDataSchemaHistory discards every history row, including the records of
            // the _id values they track.
            migrationBuilder.DropTable(
                name: "dbAppDataSchemaHistory");

            migrationBuilder.DropTable(
                name: "diagOutput");

            migrationBuilder.DropTable(
                name: "diagOutputITenML");

            // diagOutputRAvg and diagOutputRHist share one column set but are separate tables,
            // each dropped by its own call.
            migrationBuilder.DropTable(
                name: "diagOutputRAvg");

            migrationBuilder.DropTable(
                name: "diagOutputRAvgRollingAverage");

            migrationBuilder.DropTable(
                name: "diagOutputRHist");

            // The four diffRIBlueDiff tables are dropped one by one, and the table names must
            // match the names given to CreateTable exactly.
            migrationBuilder.DropTable(
                name: "diffRIBlueDiff");

            migrationBuilder.DropTable(
                name: "diffRIBlueDiffRollingAverage");

            migrationBuilder.DropTable(
                name: "diffRIBlueDiffSmall");

            migrationBuilder.DropTable(
                name: "diffRIBlueDiffSmallInDirection");

            // Dropping digPOut does not touch reportDiagOutputScratchPaths, whose DigPOutGUID
            // values have no foreign key to it. Those rows remain until that table's own drop
            // further down.
            migrationBuilder.DropTable(
                name: "digPOut");

            migrationBuilder.DropTable(
                name: "digPValidatorOut");

            // The healthcheck table is dropped separately from digPValidatorOut, since the two are
            // independent tables with no key between them.
            migrationBuilder.DropTable(
                name: "digPValidatorOutHealthcheck");

            migrationBuilder.DropTable(
                name: "dnsRRecords");

            migrationBuilder.DropTable(
                name: "fileProcessorOutput");

            // The four iten tables are dropped in the order they were created, as with the diff
            // tables above.
            migrationBuilder.DropTable(
                name: "itenRIBlueDiff");

            migrationBuilder.DropTable(
                name: "itenRIBlueDiffRollingAverage");

            migrationBuilder.DropTable(
                name: "itenRIBlueDiffSmall");

            migrationBuilder.DropTable(
                name: "itenRIBlueDiffSmallInDirection");

            // Dropping Lighthouse removes the stored whitelist and blacklist strings with the
            // table.
            migrationBuilder.DropTable(
                name: "Lighthouse");

            migrationBuilder.DropTable(
                name: "machineRoutingMasks");

            // The keyed mlickInputDataKeepMemory table and its key-less copy are dropped by two
            // separate calls. Neither depends on the other.
            migrationBuilder.DropTable(
                name: "mlickInputDataKeepMemory");

            // The copy table has no primary key, so its drop removes no PK_ constraint.
            migrationBuilder.DropTable(
                name: "mlickInputDataKeepMemory_PrimaryKeyLessCopy");

            migrationBuilder.DropTable(
                name: "mlJobs");

            migrationBuilder.DropTable(
                name: "mmIRoutingMask");

            migrationBuilder.DropTable(
                name: "msgBrokerRequests");

            // mvrJobs, mvrJobStats, mvrJobVectors and mvrNodes are dropped together here. Nothing
            // links them at the database level, so any one could be dropped alone.
            migrationBuilder.DropTable(
                name: "mvrJobs");

            migrationBuilder.DropTable(
                name: "mvrJobStats");

            migrationBuilder.DropTable(
                name: "mvrJobVectors");

            migrationBuilder.DropTable(
                name: "mvrNodes");

            migrationBuilder.DropTable(
                name: "mwMessages");

            // Dropping PromotionKeys removes every stored key string along with the rows.
            migrationBuilder.DropTable(
                name: "PromotionKeys");

            migrationBuilder.DropTable(
                name: "rcOutput");

            migrationBuilder.DropTable(
                name: "reportByMachineProgKeys");

            migrationBuilder.DropTable(
                name: "reportDiagICustomJsonOutputMetrics");

            migrationBuilder.DropTable(
                name: "reportDiagIOutputMetrics");

            migrationBuilder.DropTable(
                name: "reportDiagOutputScratchPaths");

            // The report metric tables that share the four reference Guids are each dropped by
            // their own call, with no cascade between them.
            migrationBuilder.DropTable(
                name: "reportDiagRAvgOutputMetrics");

            migrationBuilder.DropTable(
                name: "reportIBlueOutputMetrics");

            migrationBuilder.DropTable(
                name: "reportITenOutputMetrics");

            migrationBuilder.DropTable(
                name: "reportMachineApplications");

            migrationBuilder.DropTable(
                name: "reportMachines");

            // The reportPathDiscoveryResultsModel drop discards all stored discovery result rows.
            migrationBuilder.DropTable(
                name: "reportPathDiscoveryResultsModel");

            migrationBuilder.DropTable(
                name: "requestKeysAndIVs");

            migrationBuilder.DropTable(
                name: "resultICheckSessions");

            migrationBuilder.DropTable(
                name: "routerClients");

            // Dropping rSAndAESkeys removes the stored public, private, signing and AES values
            // together with the table.
            migrationBuilder.DropTable(
                name: "rSAndAESkeys");

            migrationBuilder.DropTable(
                name: "secureChannelState");

            migrationBuilder.DropTable(
                name: "selfFirewallListServices");

            migrationBuilder.DropTable(
                name: "serviceProcessingConfig");

            // The slyDiverRuntimeDependencies drop removes the checksum and download statistics
            // rows.
            migrationBuilder.DropTable(
                name: "slyDiverRuntimeDependencies");

            migrationBuilder.DropTable(
                name: "spchannelConnection");

            migrationBuilder.DropTable(
                name: "taggedObjects");

            // trSASMessages is the last table dropped, which mirrors its position as the last
            // table created in Up_62.
            migrationBuilder.DropTable(
                name: "trSASMessages");
        }
    }
}
