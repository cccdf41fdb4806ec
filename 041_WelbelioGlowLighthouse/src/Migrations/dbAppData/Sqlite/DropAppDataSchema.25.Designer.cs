using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    partial class DropAppDataSchema
    {
    }
}
