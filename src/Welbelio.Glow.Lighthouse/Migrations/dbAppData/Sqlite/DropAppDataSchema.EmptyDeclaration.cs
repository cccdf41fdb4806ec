#region

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#endregion

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
}
