/*
 * Gives this Entity Framework Core migration a public parameterless constructor that performs no
 * setup of its own.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <inheritdoc />
    public partial class CreateEntries : Migration
    {
        /// <summary>
        /// Empty body, so constructing the migration runs only the base Migration constructor.
        /// </summary>
        public CreateEntries()
        {
        }
    }
}
