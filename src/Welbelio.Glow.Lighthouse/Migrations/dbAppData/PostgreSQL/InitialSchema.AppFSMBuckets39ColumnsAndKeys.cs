/*
 * Builds the column and key definitions for a PostgreSQL table in an Entity Framework Core
 * migration. The two column methods each add eleven columns to the same ColumnsBuilder and return
 * their operation builders packed into an OperationBuilderTuple2. That tuple type is also the type
 * argument of the CreateTableBuilder that AddPrimaryKey5 accepts. So a column method's result goes
 * to CreateTable first, and AddPrimaryKey5 then runs on the builder CreateTable hands back. The
 * state shared between steps is the ColumnsBuilder passed in, which collects one
 * AddColumnOperation per Column call, and the tuple, through which the primary-key lambda reaches
 * a column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares eleven columns in a fixed order: an identity bigint, three varchar(1024),
            /// one varchar(4096), a nullable bigint, two text, an integer and two booleans. The
            /// name argument is null in every call, so no column name is set here. When CreateTable
            /// receives the returned object, EF Core takes the names from that object's members,
            /// which makes the tuple's member layout part of the schema.
            /// </summary>
            internal OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineColumns6(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Each block copies table into a fresh local, but every local is the same builder,
                // so all eleven operations accumulate on the one ColumnsBuilder that was passed
                // in.
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder e = table;
                // An explicit store type is emitted as written in the DDL. Column<long> only sets
                // the CLR type recorded on the operation.
                string f = "bigint";
                bool? g = default(bool?);
                int? i = default(int?);
                bool k = false;
                // l is the sixth positional argument, which is nullable. With false the column is
                // NOT NULL, as a primary-key column requires.
                bool l = false;
                bool? m = default(bool?);
                int? n = default(int?);
                int? p = default(int?);
                // IdentityByDefaultColumn makes PostgreSQL fill the value from an identity
                // sequence when an insert omits it, while still accepting an explicit value. That
                // is the difference from the IdentityAlways strategy.
                var pd = e.Column<long>(f, g, i, k, null, l, null, null, null, m, null, null, n, p, null).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder q = table;
                string r = "character varying(1024)";
                // The maxLength argument matches the length inside the store type string:
                // varchar(1024) pairs with 1024. If one is changed, the other should follow so the
                // operation metadata and the emitted DDL agree.
                int? br = new int?(1024);
                // Arguments by position: store type, unicode null, maxLength, rowVersion false,
                // name null, nullable true, and nulls for every remaining option. The result is a
                // nullable varchar(1024) with no default.
                var by = q.Column<string>(r, null, br, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder ch = table;
                string ct = "character varying(1024)";
                int? ck = new int?(1024);
                // This is the same shape as the column before it: a nullable varchar(1024).
                var kv = ch.Column<string>(ct, null, ck, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder on = table;
                string @or = "character varying(1024)";
                int? oq = new int?(1024);
                // The third column of this shape, again a nullable varchar(1024).
                var @and = on.Column<string>(@or, null, oq, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder api = table;
                string app = "character varying(4096)";
                int? apq = new int?(4096);
                // Four times the length of the three columns above, with the matching maxLength of
                // 4096. It is nullable like them.
                var @get = api.Column<string>(app, null, apq, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder ids = table;
                string @int = "bigint";
                bool? job = default(bool?);
                int? key = default(int?);
                bool let = false;
                // log is the nullable argument, so this bigint accepts NULL. Unlike the first
                // column, it carries no identity annotation, so the database generates no value
                // for it.
                bool log = true;
                bool? lst = default(bool?);
                int? msg = default(int?);
                int? msh = default(int?);
                var @not = ids.Column<long>(@int, job, key, let, null, log, null, null, null, lst, null, null, msg, msh, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder now = table;
                // text has no length limit in PostgreSQL, so maxLength stays null here.
                string obj = "text";
                bool? @out = default(bool?);
                int? pos = default(int?);
                bool @ref = false;
                // Despite its name, req is passed in the nullable position. True means this text
                // column accepts NULL.
                bool req = true;
                bool? rqc = default(bool?);
                int? rsp = default(int?);
                int? rss = default(int?);
                // The result is a nullable text column with every other option left unset.
                var srv = now.Column<string>(obj, @out, pos, @ref, null, req, null, null, null, rqc, null, null, rsp, rss, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder str = table;
                string tag = "text";
                bool? @try = default(bool?);
                int? uid = default(int?);
                bool @var = false;
                bool vtl = true;
                bool? args = default(bool?);
                int? @base = default(int?);
                int? bar = default(int?);
                // This is the second nullable text column, built with the same arguments as the
                // one above.
                var @byte = str.Column<string>(tag, @try, uid, @var, null, vtl, null, null, null, args, null, null, @base, bar, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder @case = table;
                // integer is PostgreSQL's four-byte type, which pairs with the CLR int given as
                // the type argument.
                string cert = "integer";
                bool? @char = default(bool?);
                int? dagt = default(int?);
                bool dagu = false;
                // dagv is the nullable argument. False with no default value or default SQL means
                // an insert that leaves this column out fails.
                bool dagv = false;
                bool? dagw = default(bool?);
                int? dagx = default(int?);
                int? dagy = default(int?);
                // The result is a NOT NULL integer column with no default.
                var dagz = @case.Column<int>(cert, @char, dagt, dagu, null, dagv, null, null, null, dagw, null, null, dagx, dagy, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder daha = table;
                string dahb = "boolean";
                bool? dahc = default(bool?);
                int? dahd = default(int?);
                bool dahe = false;
                bool dahf = false;
                bool? dahg = default(bool?);
                int? dahh = default(int?);
                int? dahi = default(int?);
                // A NOT NULL boolean with no default, so a value must be supplied on every insert.
                var dahj = daha.Column<bool>(dahb, dahc, dahd, dahe, null, dahf, null, null, null, dahg, null, null, dahh, dahi, null);
                // These are the same arguments as the previous block, written inline. The result
                // is a second NOT NULL boolean column.
                var dahk = table.Column<bool>("boolean", null, null, false, null, false, null, null, null, null, null, null, null, null, null);
                // The builders go in the order they were created. OperationBuilderTuple2's
                // constructor decides which member holds each one, and CreateTable takes the
                // column names from those members. Reordering the arguments can therefore rename
                // or retype columns.
                return new OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(pd, by, kv, @and, @get, @not, srv, @byte, dagz, dahj, dahk);
            }
            /// <summary>
            /// Declares the table's primary key on the builder CreateTable returned for this tuple
            /// type. It must run after the columns exist, because the key lambda selects a member
            /// of the column tuple.
            /// </summary>
            internal void AddPrimaryKey5(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // EF Core maps the member the lambda selects to the column built for it. The
                // constraint is created under the fixed name given here, so renaming it here
                // changes the name the database sees, and any later migration that drops or alters
                // the key by name must match.
                table.PrimaryKey("PK_AppFSMBuckets39", x => x.Id);
            }
            /// <summary>
            /// Builds the same eleven columns as DefineColumns6, with the same store types,
            /// lengths, nullability, identity annotation and argument order. Only some local names
            /// differ. A change to one method that is not made in the other gives the two tables
            /// different schemas.
            /// </summary>
            internal OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineColumnsCopy(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder e = table;
                string f = "bigint";
                bool? g = default(bool?);
                int? i = default(int?);
                bool k = false;
                bool l = false;
                bool? m = default(bool?);
                int? n = default(int?);
                int? p = default(int?);
                // This is the same identity column as in DefineColumns6: a NOT NULL bigint
                // generated by default.
                var pd = e.Column<long>(f, g, i, k, null, l, null, null, null, m, null, null, n, p, null).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder q = table;
                string r = "character varying(1024)";
                int? v = new int?(1024);
                // The positional arguments match the first varchar(1024) column of DefineColumns6,
                // giving a nullable column with maxLength 1024.
                var by = q.Column<string>(r, null, v, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder ch = table;
                string ct = "character varying(1024)";
                int? w = new int?(1024);
                var kv = ch.Column<string>(ct, null, w, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder on = table;
                string @or = "character varying(1024)";
                int? x = new int?(1024);
                var @and = on.Column<string>(@or, null, x, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder api = table;
                string app = "character varying(4096)";
                int? apq = new int?(4096);
                // This is a nullable varchar(4096) whose maxLength of 4096 matches the length
                // inside the store type string.
                var @get = api.Column<string>(app, null, apq, false, null, true, null, null, null, null, null, null, null, null, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder ids = table;
                string @int = "bigint";
                bool? job = default(bool?);
                int? key = default(int?);
                bool let = false;
                // True in the nullable position, so this bigint accepts NULL and has no value
                // generation.
                bool log = true;
                bool? lst = default(bool?);
                int? msg = default(int?);
                int? msh = default(int?);
                var @not = ids.Column<long>(@int, job, key, let, null, log, null, null, null, lst, null, null, msg, msh, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder now = table;
                string obj = "text";
                bool? @out = default(bool?);
                int? pos = default(int?);
                bool @ref = false;
                // Again the nullable argument despite the name, so this text column accepts NULL.
                bool req = true;
                bool? rqc = default(bool?);
                int? rsp = default(int?);
                int? rss = default(int?);
                var srv = now.Column<string>(obj, @out, pos, @ref, null, req, null, null, null, rqc, null, null, rsp, rss, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder str = table;
                string tag = "text";
                bool? @try = default(bool?);
                int? uid = default(int?);
                bool @var = false;
                bool vtl = true;
                bool? args = default(bool?);
                int? @base = default(int?);
                int? bar = default(int?);
                var @byte = str.Column<string>(tag, @try, uid, @var, null, vtl, null, null, null, args, null, null, @base, bar, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder @case = table;
                string cert = "integer";
                bool? @char = default(bool?);
                int? dagt = default(int?);
                bool dagu = false;
                // False in the nullable position gives a NOT NULL integer, mirroring
                // DefineColumns6.
                bool dagv = false;
                bool? dagw = default(bool?);
                int? dagx = default(int?);
                int? dagy = default(int?);
                var dagz = @case.Column<int>(cert, @char, dagt, dagu, null, dagv, null, null, null, dagw, null, null, dagx, dagy, null);
                Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder daha = table;
                string dahb = "boolean";
                bool? dahc = default(bool?);
                int? dahd = default(int?);
                bool dahe = false;
                bool dahf = false;
                bool? dahg = default(bool?);
                int? dahh = default(int?);
                int? dahi = default(int?);
                // This is the first of two NOT NULL boolean columns with no default value.
                var dahj = daha.Column<bool>(dahb, dahc, dahd, dahe, null, dahf, null, null, null, dahg, null, null, dahh, dahi, null);
                // The inline call repeats the block above and yields the second NOT NULL boolean.
                var dahk = table.Column<bool>("boolean", null, null, false, null, false, null, null, null, null, null, null, null, null, null);
                // The same order as in DefineColumns6 yields the same member layout, and so the
                // same column names once CreateTable reads the returned tuple.
                return new OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(pd, by, kv, @and, @get, @not, srv, @byte, dagz, dahj, dahk);
            }
        }
    }
}
