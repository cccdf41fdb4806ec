/*
 * Declares a POST action that takes a ReportRequest and answers with a bool, held in an abstract
 * class.
 */
namespace Welbelio.Services.Glow.Report.v1.API.Modules
{
    using DataModels;
    using Welbelio.Glow.SDK;

    public abstract class ErrorReport
    {
        [Action(Methods.POST)]
        public static bool Report(ReportRequest Report)
        {
            return false;
        }
    }
}
