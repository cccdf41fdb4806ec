using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_122(MigrationBuilder migrationBuilder)
        {
            // Columns without their own collation inherit this case-insensitive ascii collation.
            // Keys such as state ids and TriggerEventState therefore treat "Idle" and "idle" as
            // the same value, and a second row differing only in case violates the key. Text meant
            // for people overrides the charset per column with utf8mb4.
            migrationBuilder.AlterDatabase()
                .Annotation("Relational:Collation", "ascii_general_ci");

            // The principal tables are created first. Every later foreign key must point to a
            // table that already exists when its CREATE TABLE runs.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags31",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    ChannelId = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The Id is an auto-increment identity, so inserts leave it out and read back
                    // the generated value.
                    table.PrimaryKey("PK_AppFSMBucketTags31", x => x.Id);
                    // Channels must already exist when Up runs, because this constraint is created
                    // together with the table. Deleting a channel deletes its bucket tags, and
                    // through AppFSMMachineTag31 that also removes their machine links.
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags31_Channels_ChannelId",
                        column: x => x.ChannelId,
                        principalTable: "Channels",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // If an insert leaves out Definition, the database fills in the default literal given
            // below. Name and Description use utf8mb4 while the table default stays ascii.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines31",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    ChannelId = table.Column<Guid>(type: "char(36)", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Visible = table.Column<bool>(type: "INTEGER", nullable: false),
                    Definition = table.Column<string>(type: "varchar(256)", nullable: false, defaultValue: "{\r\n  \"compress\": \"GZIP\",\r\n  \"data\": \"H4sIAAAAAAAAC+1Y23KjRhD9FVrP8mB2vUmWFz2sL6moLEsVWu3WlotqGFrSZCUa1XCxVqX+PT2AEYgL8u4mu6l684uZpk+frjmaZscIKQgIZ0QLjFEAdX256JdBHBHgaY+IAgnkQPuLXAi4IcBTElLBQ30sJoMAZblA0qFBEqirBbnLV+Qm+1Zgs+MIE6XfFexKsyzuWH6qS6Ivmf3xEsybXuRfzAYRcDoq+kGiDn9l2yOo9YC8SI+W6eHl8meIyE5IUJcghCME9Dj6jIiHEUSEMf6NpOYMIDvkyaORIORiCGFHEUGB0Ph0FgifRYOQHrh5iIUxKjn489bSgL/gmIB9igZjqW1uV/d35pZ0UIlK2eATplzQNIeEpyCp5Nb3R2s1p8cx39Bu0TUAEhZEQ2d0a5B6JaILQi/fAgL86d3hjWW9+2lJyZ4EVoTKFs6SzoKJ9FtL9HsR9m7S4VbIfRpyHmjjQYkdY93FSUT+UlRH/FzGSg0FP+TscblXnFBMUdht5KyrElegocZpEbPf9ir0bVxTJMxDMQDhZeWuxLuiPJ9DUrBTUfcNxQgMA2oJgfzdf3/01x5cESnyXFY9DHVgayKMEOOdjSBjsA95DBSBjETcBWbj1yIFt5R4T6M56C/dQ7Z8ra1Z6cvjKHlKj7qU+NyuwQ1DAWHeh38AfPMVJ59AP5SR87Utw8BEgrCys9IwooFWfOPSHQ9BEc6iZLf8DLEFOGYxJ2w3uoVs8VrbMzGURZptYd5kX+N4DVxzFAHjvegHwDYvkPEJjCOqiVBrDCxIMhlZiRnRQCO+kZlOsyCYBzAJkt3ym+EtUJPNKSHb0g2gxWtty0RflmnSwfV2hMsPYti/AnxwFQELN+gMwDYHgPYJzQhoPZYSIBGEjM0U6KAhz0jUx1mATAXYDIFu+l3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8H7JOaENu7LCRAvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaEN+7LCRAvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaEN+7LCRAvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu4LDREvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhv3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhv3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMsOPv4f4E/OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+7FsX4E+OAqAhZv0BmAbA8D7JOaENu0JDxIvQkZmgnRQEOeEWmOswCYC7AJAt3xu+GNcKPNKSHb0C2gxWtty1Rflmnywf12gMv3Yti/AnxwFQELN+gMwDYHgfZJzQhr3ZYSIF6MhM0E6KAhz0i0xVmATAXYBIFu+N3wxrhR5pSQ7egW0GK1tuWqL8s06WD6u0Bl+61ufR5aMMRAWc0zo1YNub+9r6/7NYcoKiApqJlEL09Eh8hPyeomGkUbkRwTjwGTmqOD5XtUt7t1BM1OIkiSe2ezHyWEiYON2wGtqClXg5UuBsOic+AQ7XfjejscngZZzjKjpLyrKf9azgIpKVF+QhAIGtCf6BBEYASE42GsIOlBwgYY9TikEFCBhgVOaQ0EIKGBQ4pDQQgoYFDikNBCChgUOKQ0EIKGBQ4pDQQgoYFDikNBCChgUOKQ0EIKGBQ4pDQQgoYFDikNBCChgUOKQ0EIKGBQ4pDQQgoYFDikNBCChgUOKQ0EIKGBQ4pDQQgoYFDikNBCChgUOKQ0EIKGBQ4pDQQgoYFDikP/Bwv4hnCkGgAA\"\r\n}"),
                    InitialStateId = table.Column<string>(type: "varchar(250)", nullable: false),
                    SchemaTitle = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SchemaDescription = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IsFinal = table.Column<bool>(type: "INTEGER", nullable: false),
                    MachineId = table.Column<Guid>(type: "char(36)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines31", x => x.Id);
                    // Deleting a channel deletes its machines. Each machine's Cascade rules then
                    // clear every child table below.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines31_Channels_ChannelId",
                        column: x => x.ChannelId,
                        principalTable: "Channels",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // There is one row per client and machine pair. The composite key rejects a second
            // record for the same pair.
            migrationBuilder.CreateTable(
                name: "AppClientFSMStateRecords31",
                columns: table => new
                {
                    AppClientFSMClientId = table.Column<long>(type: "bigint", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Because AppClientFSMClientId leads this key, it serves lookups by client.
                    // The unique index created further down, which leads with FSMId, serves
                    // lookups by machine.
                    table.PrimaryKey("PK_AppClientFSMStateRecords31", x => new { x.AppClientFSMClientId, x.FSMId });
                    // Deleting a machine row deletes all client records that point to it.
                    table.ForeignKey(
                        name: "FK_AppClientFSMStateRecords31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // The first three key parts match the key of AppFSMMachineStateOnEnterEvents31, and
            // ActionOrder orders the actions within one event. Only FSMId is backed by a foreign
            // key, so an action row can exist without a matching event row.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStateOnEnterEventActions31",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TriggerEventOrder = table.Column<int>(type: "int", nullable: false),
                    TriggerEventState = table.Column<string>(type: "varchar(250)", nullable: false),
                    ActionOrder = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Action = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Each key part is counted in bytes. The table's ascii charset stores one byte
                    // per character, so this key is 8 (bigint) + 4 (int) + 250 (varchar(250)) + 4
                    // (int) = 266 bytes. Under utf8mb4 the same varchar would take up to 1000
                    // bytes, so the charset must stay ascii or the key sizes must be rechecked.
                    table.PrimaryKey("PK_AppFSMMachineStateOnEnterEventActions31", x => new { x.FSMId, x.TriggerEventOrder, x.TriggerEventState, x.ActionOrder });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStateOnEnterEventActions31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // Event rows are keyed per machine by order and state. Two events in one state need
            // different TriggerEventOrder values. The key is 8 + 4 + 250 = 262 bytes.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStateOnEnterEvents31",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TriggerEventOrder = table.Column<int>(type: "int", nullable: false),
                    TriggerEventState = table.Column<string>(type: "varchar(250)", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Condition = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Event = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStateOnEnterEvents31", x => new { x.FSMId, x.TriggerEventOrder, x.TriggerEventState });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStateOnEnterEvents31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // Uses the same layout and key rules as the enter-event actions. The key comes to 266
            // bytes under the ascii charset.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStateOnExitEventActions31",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TriggerEventOrder = table.Column<int>(type: "int", nullable: false),
                    TriggerEventState = table.Column<string>(type: "varchar(250)", nullable: false),
                    ActionOrder = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Action = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStateOnExitEventActions31", x => new { x.FSMId, x.TriggerEventOrder, x.TriggerEventState, x.ActionOrder });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStateOnExitEventActions31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // Uses the same layout as the enter events. The key comes to 262 bytes under the ascii
            // charset.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStateOnExitEvents31",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TriggerEventOrder = table.Column<int>(type: "int", nullable: false),
                    TriggerEventState = table.Column<string>(type: "varchar(250)", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Condition = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Event = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStateOnExitEvents31", x => new { x.FSMId, x.TriggerEventOrder, x.TriggerEventState });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStateOnExitEvents31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // The primary key is the state Id alone, so a state id must be unique across all
            // machines, not just within one FSMId.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates31",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(250)", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    ParentState = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HistoryState = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BlockExecution = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates31", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // This is the join table between machines and bucket tags. Both foreign keys cascade,
            // so deleting either side removes the link row.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag31",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The composite key stops the same tag from being attached twice to one
                    // machine.
                    table.PrimaryKey("PK_AppFSMMachineTag31", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag31_AppFSMBucketTags31_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // Transitions are ordered per machine by Order. InitialState and TargetState are
            // required strings with no foreign key to AppFSMMachineStates31.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTransitions31",
                columns: table => new
                {
                    FSMID = table.Column<long>(type: "bigint", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    InitialState = table.Column<string>(type: "varchar(250)", nullable: false),
                    TargetState = table.Column<string>(type: "varchar(250)", nullable: false),
                    OnLastEvent = table.Column<string>(type: "TEXT", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Condition = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Order leads this key. The unique index on (FSMID, Order) further down holds
                    // the same pair with FSMID first, so per-machine reads can use it.
                    table.PrimaryKey("PK_AppFSMMachineTransitions31", x => new { x.Order, x.FSMID });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTransitions31_AppFSMMachines31_FSMID",
                        column: x => x.FSMID,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // ChunkCoords is stored as varchar(250), like StateId. Variables is a nullable json
            // column that sits alongside the separate variables table.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStateRecords31",
                columns: table => new
                {
                    ChunkCoords = table.Column<string>(type: "varchar(250)", nullable: false)
                        .Annotation("MySql:CharSet", "ascii"),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    StateId = table.Column<string>(type: "varchar(250)", nullable: false),
                    Variables = table.Column<ICollection<byte>>(type: "json", nullable: true, collation: "ascii_general_ci")
                        .Annotation("MySql:CharSet", "ascii")
                },
                constraints: table =>
                {
                    // With ascii storage, the FSMId and StateId parts of this key take 8 + 250 =
                    // 258 bytes before ChunkCoords.
                    table.PrimaryKey("PK_AppFSMMachineStateRecords31", x => new { x.FSMId, x.StateId, x.ChunkCoords });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStateRecords31_AppFSMMachines31_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // Rows reference AppFSMMachineStateRecords31 through FSMId alone. MySQL accepts this
            // because FSMId is the leading column of that table's primary key, so an index starts
            // with it. The key (AppFSMMachineStateRecordFSMId, Name) lets a variable name appear
            // only once per machine id.
            migrationBuilder.CreateTable(
                name: "AppFSMStateOnClientEnterEventActionVariables31",
                columns: table => new
                {
                    AppFSMMachineStateRecordFSMId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "varchar(250)", nullable: false),
                    ClientName = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(type: "TEXT", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Type = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "varchar(1024)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // A variable name is unique within one machine id, and names are compared
                    // case-insensitively under the database collation.
                    table.PrimaryKey("PK_AppFSMStateOnClientEnterEventActionVariables31", x => new { x.AppFSMMachineStateRecordFSMId, x.Name });
                    // MySQL limits identifiers to 64 characters, so this constraint name is cut
                    // short and ends in "~". Any later migration that drops or renames the
                    // constraint must use this exact shortened name.
                    table.ForeignKey(
                        name: "FK_AppFSMStateOnClientEnterEventActionVariables31_AppFSMMachine~",
                        column: x => x.AppFSMMachineStateRecordFSMId,
                        principalTable: "AppFSMMachineStateRecords31",
                        principalColumn: "FSMId",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "ascii");

            // The unique index repeats the primary-key columns with FSMId first, so queries for
            // all clients of a machine can use an index.
            migrationBuilder.CreateIndex(
                name: "IX_AppClientFSMStateRecords31_FSMId_AppClientFSMClientId",
                table: "AppClientFSMStateRecords31",
                columns: new[] { "FSMId", "AppClientFSMClientId" },
                unique: true);

            // A tag name may appear only once per channel. MySQL keys the TEXT name only by a prefix:
            // names are compared on their first 512 characters.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMBucketTags31_ChannelId_Name",
                table: "AppFSMBucketTags31",
                columns: new[] { "ChannelId", "Name" },
                unique: true)
                .Annotation("MySql:IndexPrefixLength", new[] { 0, 512 });

            // A machine name may appear only once per channel (on its first 512 characters, as
            // above). Inserting a second machine with the same channel and name fails.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines31_ChannelId_Name",
                table: "AppFSMMachines31",
                columns: new[] { "ChannelId", "Name" },
                unique: true)
                .Annotation("MySql:IndexPrefixLength", new[] { 0, 512 });

            // TagId is not the leading key column, so this index gives tag-side lookups and the
            // cascade from AppFSMBucketTags31 an index to use.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachineTag31_TagId",
                table: "AppFSMMachineTag31",
                column: "TagId");

            // This holds the same two columns as the primary key in reverse order. It adds no new
            // uniqueness rule, only a key that starts with FSMID.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachineTransitions31_FSMID_Order",
                table: "AppFSMMachineTransitions31",
                columns: new[] { "FSMID", "Order" },
                unique: true);

            // This unique index allows only one row per FSMId and StateId. That holds even though
            // ChunkCoords is also part of the primary key, so two rows that differ only in
            // ChunkCoords are rejected.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachineStateRecords31_FSMId_StateId",
                table: "AppFSMMachineStateRecords31",
                columns: new[] { "FSMId", "StateId" },
                unique: true);
        }

        /// <inheritdoc />
        private void Down_122(MigrationBuilder migrationBuilder)
        {
            // Tables holding foreign keys are dropped before the tables they reference. Dropping a
            // referenced table first would fail while the constraint still exists.
            migrationBuilder.DropTable(
                name: "AppClientFSMStateRecords31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStateOnEnterEventActions31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStateOnEnterEvents31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStateOnExitEventActions31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStateOnExitEvents31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates31");

            migrationBuilder.DropTable(
                name: "AppFSMStateOnClientEnterEventActionVariables31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStateRecords31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTransitions31");

            // The tag table goes near the end because AppFSMMachineTag31, which references it, has
            // already been dropped.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags31");

            // Machines are dropped last because every child table referenced them. Channels is
            // left in place since Up never created it.
            migrationBuilder.DropTable(
                name: "AppFSMMachines31");
        }
    }
}
