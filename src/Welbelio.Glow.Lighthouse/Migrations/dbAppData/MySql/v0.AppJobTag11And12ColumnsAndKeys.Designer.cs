using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions {
            internal global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsFirst3( Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table
)
                {
    return new global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(
    type: "char(36)",
    nullable: false,
    collation: "ascii_general_ci"),
                        table.Column<long>(
    type: "bigint",
    nullable: false),
                        table.Column<string>(
    type: "TEXT",
    maxLength: 16384,
    nullable: true)
                            .Annotation("MySql:CharSet", "utf8mb4"));
}
                    
                internal void AddTagKeys11( Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table
)
                 {
    table.PrimaryKey("PK_AppJobTag11", x => new { x.JobId, x.TagId });
    table.ForeignKey(
    name: "FK_AppJobTag11_AppJobQueueTags11_TagId",
    column: x => x.TagId,
    principalTable: "AppJobQueueTags11",
    principalColumn: "Id",
    onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
    name: "FK_AppJobTag11_AppJobs11_JobId",
    column: x => x.JobId,
    principalTable: "AppJobs11",
    principalColumn: "Id",
    onDelete: ReferentialAction.Cascade);
}
                    
                internal global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsSecond3( Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table
)
                {
    return new global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(
    type: "char(36)",
    nullable: false,
    collation: "ascii_general_ci"),
                        table.Column<long>(
    type: "bigint",
    nullable: false),
                        table.Column<string>(
    type: "TEXT",
    maxLength: 16384,
    nullable: true)
                            .Annotation("MySql:CharSet", "utf8mb4"));
}
                    
                internal void AddTagKeys12( Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table
)
                 {
    table.PrimaryKey("PK_AppJobTag12", x => new { x.JobId, x.TagId });
    table.ForeignKey(
    name: "FK_AppJobTag12_AppJobQueueTags12_TagId",
    column: x => x.TagId,
    principalTable: "AppJobQueueTags12",
    principalColumn: "Id",
    onDelete: ReferentialAction.Cascade);
    table.ForeignKey(
    name: "FK_AppJobTag12_AppJobs12_JobId",
    column: x => x.JobId,
    principalTable: "AppJobs12",
    principalColumn: "Id",
    onDelete: ReferentialAction.Cascade);
}
                    
                internal global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsThird3( Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table
)
                {
    return new global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(
    type: "char(36)",
    nullable: false,
    collation: "ascii_general_ci"),
                        table.Column<long>(
    type: "bigint",
    nullable: false),
                        table.Column<string>(
    type: "TEXT",
    maxLength: 16384,
    nullable: true)
                            .Annotation("MySql:CharSet", "utf8mb4"));
}
                    
        }
    }
}
