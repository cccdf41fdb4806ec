#pragma warning disable CS0105
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using EFCoreSecondLevelCacheInterceptor;
using Welbelio.ExpressionParser;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    [DbContext(typeof(dbAppDataSchemaContext_MySql))]
    [Migration("20250704054058_v1")]
    public partial class DropAppDataTables : Migration
    {
    }
}
