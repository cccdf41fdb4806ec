/*
 * Creates six PostgreSQL tables and their indexes for the machines, states, transactions and tags
 * numbered 47, as one step of the InitialSchema migration. Machines are the root: states and
 * transactions point at a machine through FSMId, and each transaction also points at a from-state
 * and a to-state. Two join tables pair states with transactions and machines with bucket tags, and
 * bucket tags point at AppFSMBuckets47, which must already exist when this runs. Each table is
 * created after every table it references, so the foreign keys can resolve.
 */
#nullable disable
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration {
	/// <inheritdoc />
	private void Up_248(MigrationBuilder migrationBuilder) {
		// All text columns are nullable and capped at 16384 characters. Envelope is the only
		// required non-key column, and no default is declared for it.
		migrationBuilder.CreateTable(
				name: "AppFSMMachines47",
				columns: table => new {
					Id = table.Column<Guid>(type: "uuid", nullable: false),
					MachineGroup = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
					Namespace = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
					Class = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
					Version = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
					Current = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
					Envelope = table.Column<long>(type: "bigint", nullable: false),
				},
				constraints: table => {
					table.PrimaryKey("PK_AppFSMMachines47", x => x.Id);
				});

		migrationBuilder.CreateTable(
				name: "AppFSMBucketTags47",
				columns: table => new {
					Id = table.Column<long>(type: "bigint", nullable: false),
					BucketId = table.Column<long>(type: "bigint", nullable: false),
					Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
				},
				constraints: table => {
					table.PrimaryKey("PK_AppFSMBucketTags47", x => x.Id);
					// Restrict means a bucket cannot be deleted while any tag still references it.
					table.ForeignKey(
									name: "FK_AppFSMBucketTags47_AppFSMBuckets47_BucketId",
									column: x => x.BucketId,
									principalTable: "AppFSMBuckets47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
				});

		migrationBuilder.CreateTable(
				name: "AppFSMMachineStates47",
				columns: table => new {
					Id = table.Column<Guid>(type: "uuid", nullable: false),
					FSMId = table.Column<Guid>(type: "uuid", nullable: false),
					Name = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
				},
				constraints: table => {
					table.PrimaryKey("PK_AppFSMMachineStates47", x => x.Id);
					// Deleting a machine cascades to its states only if nothing blocks it. For
					// example, take a machine with two states and one transaction: the Restrict
					// key from transactions to machines rejects the delete until that transaction
					// is removed.
					table.ForeignKey(
									name: "FK_AppFSMMachineStates47_AppFSMMachines47_FSMId",
									column: x => x.FSMId,
									principalTable: "AppFSMMachines47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Cascade);
				});

		migrationBuilder.CreateTable(
				name: "AppFSMMachinesTags47",
				columns: table => new {
					FSMId = table.Column<Guid>(type: "uuid", nullable: false),
					TagId = table.Column<long>(type: "bigint", nullable: false),
					Id = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
				},
				constraints: table => {
					// The composite key lets a machine carry each tag only once, so inserting the
					// same FSMId and TagId pair again fails. The string Id column is not part of
					// the key and may be null.
					table.PrimaryKey("PK_AppFSMMachineTag47", x => new { x.FSMId, x.TagId });
					// Both keys cascade, so deleting either the tag or the machine removes the
					// link rows as well.
					table.ForeignKey(
									name: "FK_AppFSMMachineTag47_AppFSMBucketTags47_TagId",
									column: x => x.TagId,
									principalTable: "AppFSMBucketTags47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
									name: "FK_AppFSMMachineTag47_AppFSMMachines47_FSMId",
									column: x => x.FSMId,
									principalTable: "AppFSMMachines47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Cascade);
				});

		migrationBuilder.CreateTable(
				name: "AppFSMMachineTransactions47",
				columns: table => new {
					Id = table.Column<Guid>(type: "uuid", nullable: false),
					FSMId = table.Column<Guid>(type: "uuid", nullable: false),
					FromStateId = table.Column<Guid>(type: "uuid", nullable: false),
					ToStateId = table.Column<Guid>(type: "uuid", nullable: false),
					StimulusVar = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
				},
				constraints: table => {
					table.PrimaryKey("PK_AppFSMMachineTransactions47", x => x.Id);
					// A state cannot be deleted while any transaction starts or ends at it.
					// Transactions must therefore be removed before their states.
					table.ForeignKey(
									name: "FK_AppFSMMachineTransactions47_AppFSMMachineStates47_FromStateId",
									column: x => x.FromStateId,
									principalTable: "AppFSMMachineStates47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
					table.ForeignKey(
									name: "FK_AppFSMMachineTransactions47_AppFSMMachineStates47_ToStateId",
									column: x => x.ToStateId,
									principalTable: "AppFSMMachineStates47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
					table.ForeignKey(
									name: "FK_AppFSMMachineTransactions47_AppFSMMachines47_FSMId",
									column: x => x.FSMId,
									principalTable: "AppFSMMachines47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
				});

		// Both keys use Restrict, so rows here must be deleted before the state or the transaction
		// they name.
		migrationBuilder.CreateTable(
				name: "AppFSMMachineStateEnabledTransactions47",
				columns: table => new {
					FSMState = table.Column<Guid>(type: "uuid", nullable: false),
					Transaction = table.Column<Guid>(type: "uuid", nullable: false)
				},
				constraints: table => {
					table.PrimaryKey("PK_AppFSMMachineStateEnabledTransactions47", x => new { x.FSMState, x.Transaction });
					// PostgreSQL limits identifiers to 63 bytes, which is why these long
					// constraint names end truncated with a tilde.
					table.ForeignKey(
									name: "FK_AppFSMMachineStateEnabledTransactions47_AppFSMMachineStates47_F~",
									column: x => x.FSMState,
									principalTable: "AppFSMMachineStates47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
					table.ForeignKey(
									name: "FK_AppFSMMachineStateEnabledTransactions47_AppFSMMachineTransacti~",
									column: x => x.Transaction,
									principalTable: "AppFSMMachineTransactions47",
							principalColumn: "Id",
									onDelete: ReferentialAction.Restrict);
				});

		// PostgreSQL does not index referencing columns on its own. Without these indexes, joins
		// and the checks made when a principal row is deleted would scan the whole child table.
		migrationBuilder.CreateIndex(
				name: "IX_AppFSMBucketTags47_BucketId",
				table: "AppFSMBucketTags47",
				column: "BucketId");

		// The index is not unique, so two machines may share a Namespace, Class and Version. It
		// also serves lookups on Namespace alone or on Namespace with Class, since these are its
		// leading columns.
		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachines47_Namespace_Class_Version",
				table: "AppFSMMachines47",
				columns: new[] { "Namespace", "Class", "Version" });

		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineStates47_FSMId",
				table: "AppFSMMachineStates47",
				column: "FSMId");

		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineStateEnabledTransactions47_FSMState",
				table: "AppFSMMachineStateEnabledTransactions47",
				column: "FSMState");

		// Transaction is the second column of the composite key, so lookups by transaction alone
		// need this separate index.
		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineStateEnabledTransactions47_Transaction",
				table: "AppFSMMachineStateEnabledTransactions47",
				column: "Transaction");

		// FSMId already leads the composite primary key, so only TagId needs its own index here.
		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineTag47_TagId",
				table: "AppFSMMachinesTags47",
				column: "TagId");

		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineTransactions47_FromStateId",
				table: "AppFSMMachineTransactions47",
				column: "FromStateId");

		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineTransactions47_FSMId",
				table: "AppFSMMachineTransactions47",
				column: "FSMId");

		// Together with the two indexes above, this one covers each of the three foreign keys on
		// transactions.
		migrationBuilder.CreateIndex(
				name: "IX_AppFSMMachineTransactions47_ToStateId",
				table: "AppFSMMachineTransactions47",
				column: "ToStateId");
	}
}
