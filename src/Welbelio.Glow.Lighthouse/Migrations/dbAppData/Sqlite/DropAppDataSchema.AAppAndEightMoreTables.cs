#pragma warning disable CS8981

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

using System;
using Microsoft.EntityFrameworkCore.Migrations;

/// <summary>
/// Initial AppData migration (SQLite)
/// </summary>
public partial class DropAppDataSchema : Migration
{
	/// <summary>
	/// Up
	/// </summary>
	/// <param name="migrationBuilder"></param>
	private void Up_149(MigrationBuilder migrationBuilder)
	{
		// The aApp key is a Guid stored as TEXT, with no Autoincrement annotation, so every insert
		// must supply its own aAppID. Bool columns map to INTEGER as 0 or 1, and the DateTime
		// LastUpdated maps to TEXT. aAppGroupID is a long, matching the type of the aAppGroup key
		// created further down. SQLite does not enforce declared TEXT lengths, so the maxLength
		// values here are not checked by the database.
		migrationBuilder.CreateTable(
			name: "aApp",
			columns: table => new
			{
				aAppID = table.Column<System.Guid>( type: "TEXT", nullable: false ),
				aAppGroupID = table.Column<long>(type: "INTEGER", nullable: false ),
				aAppGroupChildID = table.Column<int>(type: "INTEGER", nullable: false),
				OrderNumber = table.Column<int>(type: "INTEGER", nullable: false),
				OrderNumber2 = table.Column<int>(type: "INTEGER", nullable: false),
				Name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
				aFileSystemID = table.Column<long>(type: "INTEGER", nullable: false),
				ImageGroup = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
				ImageName = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
				LaunchURL = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
				aAppToolGroupID = table.Column<int>(type: "INTEGER", nullable: false),
				ElectronEnabled = table.Column<long>(type: "INTEGER", nullable: true),
				BrowserEnabled = table.Column<long>(type: "INTEGER", nullable: true),
				DevelopmentBaseURL = table.Column<string>(type: "TEXT", nullable: true),
				DetachedTracking = table.Column<bool>(type: "INTEGER", nullable: false),
				ReportUsageInfo = table.Column<bool>(type: "INTEGER", nullable: false),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				ENV = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
				UserLevelPermissions = table.Column<long>(type: "INTEGER", nullable: false),
				DeploymentUserLevel = table.Column<long>(type: "INTEGER", nullable: true),
				UserLevelAppPathsMugenPermission = table.Column<long>(type: "INTEGER", nullable: false),
				OptimizedSharedCache = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false),
				LastUpdated = table.Column<DateTime>(type: "TEXT", nullable: true)
			},
			constraints: table =>
			{
				// The primary key on the TEXT Guid compares stored strings, so the same Guid
				// written in two different text forms would count as two keys.
				table.PrimaryKey("PK_aApp", x => x.aAppID);
			});

		// The Sqlite:Autoincrement annotation makes the provider emit INTEGER PRIMARY KEY
		// AUTOINCREMENT, so SQLite assigns aAppBackgroundJobID and does not reuse the IDs of
		// deleted rows. aAppSchemaID is a long matching the aAppSchema key, and aAppID is a Guid
		// matching the aApp key.
		migrationBuilder.CreateTable(
			name: "aAppBackgroundJob",
			columns: table => new
			{
				aAppBackgroundJobID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aAppSchemaID = table.Column<long>( type: "INTEGER", nullable: false ),
				Name = table.Column<string>( type: "TEXT", nullable: false ),
				MaxDuration = table.Column<long>( type: "INTEGER", nullable: false )
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppBackgroundJob", x => x.aAppBackgroundJobID );
			} );

		// Each instance row stores aAppBackgroundJobID as a long, matching the autoincrement key
		// of aAppBackgroundJob, and also carries aAppID directly. Started and LastSeenAlive are
		// plain INTEGER values. ManagedBackgroundWorkerID is the only nullable column, so an
		// instance row may exist without one.
		migrationBuilder.CreateTable(
			name: "aAppBackgroundJobInstance",
			columns: table => new
			{
				aAppBackgroundJobInstanceID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppBackgroundJobID = table.Column<long>(type: "INTEGER", nullable: false),
				aAppID = table.Column<Guid>(type: "TEXT", nullable: false),
				aAUserID = table.Column<Guid>(type: "TEXT", nullable: false),
				aURIManagerID = table.Column<long>(type: "INTEGER", nullable: false),
				Started = table.Column<long>(type: "INTEGER", nullable: false),
				LastSeenAlive = table.Column<long>(type: "INTEGER", nullable: false),
				LockID = table.Column<long>(type: "INTEGER", nullable: false),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false),
				NumberOfRetries = table.Column<long>(type: "INTEGER", nullable: false),
				ManagedBackgroundWorkerID = table.Column<long>(type: "INTEGER", nullable: true),
				State = table.Column<int>(type: "INTEGER", nullable: false),
				Disposed = table.Column<bool>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppBackgroundJobInstance", x => x.aAppBackgroundJobInstanceID );
			} );

		// Name and DescriptionTextMD use NOCASE collation, so SQLite compares them without regard
		// to ASCII letter case, for example "Tools" equals "tools". Both are non-null with a
		// default of "", so an insert that leaves them out stores an empty string instead of
		// failing.
		migrationBuilder.CreateTable(
			name: "aAppGroup",
			columns: table => new
			{
				aAppGroupID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				Name = table.Column<string>( type: "TEXT", maxLength: 256, nullable: false, defaultValue: "", collation: "NOCASE" ),
				DescriptionTextMD = table.Column<string>( type: "TEXT", maxLength: 32000, nullable: false, defaultValue: "", collation: "NOCASE" ),
				Hidden = table.Column<int>(type: "INTEGER", nullable: false),
				OrderNumber = table.Column<int>(type: "INTEGER", nullable: false),
				OrderNumber2 = table.Column<int>(type: "INTEGER", nullable: false),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppGroup", x => x.aAppGroupID );
			} );

		// aAppTunnelID here is nullable and points at aAppTunnel, while aAppTunnel has its own
		// nullable aAppLaunchID. Without foreign keys, either of the two rows can be written first
		// and the link filled in later. StateMessage is non-null with no default, so every insert
		// must provide it, even as an empty string.
		migrationBuilder.CreateTable(
			name: "aAppLaunch",
			columns: table => new
			{
				aAppLaunchID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				Expires = table.Column<long>( type: "INTEGER", nullable: false ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aAUserID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aAppTunnelID = table.Column<long>( type: "INTEGER", nullable: true ),
				aURIManagerID = table.Column<long>(type: "INTEGER", nullable: false),
				State = table.Column<int>(type: "INTEGER", nullable: false),
				StateMessage = table.Column<string>(type: "TEXT", nullable: false),
				aPID = table.Column<int>(type: "INTEGER", nullable: true),
				LockID = table.Column<long>(type: "INTEGER", nullable: false),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false),
				ManagedCoreAppID = table.Column<long>(type: "INTEGER", nullable: true),
				ManagedBackgroundWorkerID = table.Column<long>(type: "INTEGER", nullable: true),
				aRTCPeerID = table.Column<Guid>(type: "TEXT", nullable: true),
				Disposed = table.Column<bool>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppLaunch", x => x.aAppLaunchID );
			} );

		// Procedure and Seed are required on every row. StaticInstanceNumber is nullable, so a row
		// may leave it unset. aAppTunnel refers back to this table through a nullable
		// aAppLinkInstanceModifierID.
		migrationBuilder.CreateTable(
			name: "aAppLinkInstanceModifier",
			columns: table => new
			{
				aAppLinkInstanceModifierID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aAUserID = table.Column<Guid>( type: "TEXT", nullable: false ),
				Procedure = table.Column<string>(type: "TEXT", nullable: false),
				Seed = table.Column<long>(type: "INTEGER", nullable: false),
				StaticInstanceNumber = table.Column<long>(type: "INTEGER", nullable: true),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppLinkInstanceModifier", x => x.aAppLinkInstanceModifierID );
			} );

		// Defaults apply only when an INSERT leaves the column out. MimeType falls back to
		// application/octet-stream and ImageGroup to Default. ImageName is non-null with no
		// default, so it must always be supplied. FileExtension, Description and MimeType compare
		// case-insensitively through NOCASE.
		migrationBuilder.CreateTable(
			name: "aAppPublicizedFileExtension",
			columns: table => new
			{
				aAppPublicizedFileExtensionID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				FileExtension = table.Column<string>( type: "TEXT", maxLength: 256, nullable: false, defaultValue: "", collation: "NOCASE" ),
				Description = table.Column<string>( type: "TEXT", maxLength: 4096, nullable: false, defaultValue: "", collation: "NOCASE" ),
				MimeType = table.Column<string>( type: "TEXT", maxLength: 256, nullable: false, defaultValue: "application/octet-stream", collation: "NOCASE" ),
				ImageGroup = table.Column<string>( type: "TEXT", maxLength: 32, nullable: false, defaultValue: "Default" ),
				ImageName = table.Column<string>( type: "TEXT", maxLength: 32, nullable: false ),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppPublicizedFileExtension", x => x.aAppPublicizedFileExtensionID );
			} );

		// SchemaID and Hash are required TEXT values. No unique constraint exists on aAppID with
		// SchemaID, so the database itself allows several rows with the same pair.
		migrationBuilder.CreateTable(
			name: "aAppSchema",
			columns: table => new
			{
				aAppSchemaID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				SchemaID = table.Column<string>( type: "TEXT", nullable: false ),
				Hash = table.Column<string>( type: "TEXT", nullable: false ),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey( "PK_aAppSchema", x => x.aAppSchemaID );
			} );

		// A tunnel row must have its app, user, URI manager, PrivateTunnelURL, Expires, State and
		// Procedure. It may optionally point at a background job instance, a link instance
		// modifier or a launch through nullable long IDs matching those tables' autoincrement
		// keys. PersistedDataJson is unconstrained nullable TEXT, so SQLite does not check that it
		// holds valid JSON.
		migrationBuilder.CreateTable(
			name: "aAppTunnel",
			columns: table => new
			{
				aAppTunnelID = table.Column<long>( type: "INTEGER", nullable: false ).Annotation( "Sqlite:Autoincrement", true ),
				aAppID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aAUserID = table.Column<Guid>( type: "TEXT", nullable: false ),
				aURIManagerID = table.Column<long>( type: "INTEGER", nullable: false ),
				PrivateTunnelURL = table.Column<string>( type: "TEXT", nullable: false ),
				aAppBackgroundJobInstanceID = table.Column<long>( type: "INTEGER", nullable: true ),
				aAppLinkInstanceModifierID = table.Column<long>( type: "INTEGER", nullable: true ),
				Expires = table.Column<long>( type: "INTEGER", nullable: false ),
				State = table.Column<int>( type: "INTEGER", nullable: false ),
				Procedure = table.Column<string>( type: "TEXT", nullable: false ),
				aTS = table.Column<long>(type: "INTEGER", nullable: false),
				aTS_UpTime = table.Column<long>(type: "INTEGER", nullable: false),
				aAppLaunchID = table.Column<long>(type: "INTEGER", nullable: true),
				PersistedDataJson = table.Column<string>(type: "TEXT", nullable: true)
			},
			constraints: table =>
			{
				// The primary key is the only constraint on aAppTunnel, so its nullable links to
				// other tables can name IDs that do not exist.
				table.PrimaryKey( "PK_aAppTunnel", x => x.aAppTunnelID );
			} );
	}

	/// <summary>
	/// Down
	/// </summary>
	/// <param name="migrationBuilder"></param>
	private void Down_149(MigrationBuilder migrationBuilder)
	{
		// Down_149 drops the nine tables in the order Up_149 created them. Because none declares a
		// foreign key, no table blocks the drop of another, and each drop discards all rows in
		// that table.
		migrationBuilder.DropTable(
			name: "aApp");

		migrationBuilder.DropTable(
			name: "aAppBackgroundJob" );

		migrationBuilder.DropTable(
			name: "aAppBackgroundJobInstance" );

		migrationBuilder.DropTable(
			name: "aAppGroup" );

		migrationBuilder.DropTable(
			name: "aAppLaunch" );

		migrationBuilder.DropTable(
			name: "aAppLinkInstanceModifier");

		migrationBuilder.DropTable(
			name: "aAppPublicizedFileExtension" );

		migrationBuilder.DropTable(
			name: "aAppSchema" );

		// aAppTunnel is dropped last, but since it holds only unenforced ID references, moving it
		// earlier would not change the result.
		migrationBuilder.DropTable(
			name: "aAppTunnel" );
	}
}
