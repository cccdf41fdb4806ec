/*
 * Gives the DropAppDataTables Entity Framework Core migration an explicit public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// The empty body leaves construction to the implicitly called base Migration constructor.
        /// </summary>
        public DropAppDataTables()
        {
        }
    }
}
