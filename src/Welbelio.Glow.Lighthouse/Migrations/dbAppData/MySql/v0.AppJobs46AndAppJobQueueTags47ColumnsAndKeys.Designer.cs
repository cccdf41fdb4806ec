using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobsTable46(
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTuple4<
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >
                    >
                > table
            )
            {
                table.PrimaryKey("PK_AppJobs46", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobs46_AppJobQueues46_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade
                );
            }

            internal global::OperationBuilderQuad2<
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                    global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                >,
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                    global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                >,
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                    global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                >,
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                    global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                >
            > DefineAppJobColumns14(
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table
            )
            {
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder obj =
                    table;
                string type = "bigint";
                bool? unicode = new bool?();
                int? maxLength = new int?();
                bool nullable = false;
                bool rowVersion1 = false;
                bool? fixedLength = new bool?();
                int? precision = new int?();
                int? scale = new int?();
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> op1 = obj.Column<long>(type, unicode, maxLength, rowVersion1, name: null, nullable, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: fixedLength, comment: null, collation: null, precision: precision, scale: scale).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder obj1 =
                    table;
                string type1 = "bigint";
                unicode = new bool?();
                int? maxLength1 = new int?();
                bool nullable1 = false;
                bool rowVersion2 = false;
                bool? fixedLength1 = new bool?();
                int? precision1 = new int?();
                int? scale1 = new int?();
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> op2 = obj1.Column<long>(type1, unicode, maxLength1, rowVersion2, name: null, nullable1, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: fixedLength1, comment: null, collation: null, precision: precision1, scale: scale1);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder obj2 =
                    table;
                string type2 = "TEXT";
                bool? unicode2 = new bool?();
                int? maxLength2 = new int?(16384);
                bool rowVersion3 = false;
                bool nullable2 = true;
                bool? fixedLength2 = new bool?();
                int? precision2 = new int?();
                int? scale2 = new int?();
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> op3 = obj2.Column<string>(type2, unicode2, maxLength2, rowVersion3, name: null, nullable2, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: fixedLength2, comment: null, collation: null, precision: precision2, scale: scale2).Annotation("MySql:CharSet", "utf8mb4");
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder obj3 = table;
                string type3 = "TEXT";
                bool? unicode3 = new bool?();
                int? maxLength3 = new int?(16384);
                bool rowVersion4 = false;
                bool nullable3 = true;
                bool? fixedLength3 = new bool?();
                int? precision3 = new int?();
                int? scale3 = new int?();
                return new global::OperationBuilderQuad2<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(op1, op2, op3, obj3.Column<string>(type3, unicode3, maxLength3, rowVersion4, name: null, nullable3, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: fixedLength3, comment: null, collation: null, precision: precision3, scale: scale3).Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void BuildAppJobQueueTagsTable12(
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderQuad2<
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >,
                        global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<
                            global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation
                        >
                    >
                > table
            )
            {
                table.PrimaryKey("PK_AppJobQueueTags47", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags47_AppJobQueues47_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade
                );
            }
        }
    }
}
