using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MySql
{
    public partial class DropLoggingTables : Migration
    {
    }
}
