/*
 * Declares a GET action with no parameters that answers with a string.
 */
using System;

namespace Welbelio.Services.Glow.Report.v1.API.Modules
{
    using Welbelio.Glow.SDK;

    public abstract class ShowReports
    {
        [Action(Methods.GET)]
        public static string Default()
        {
            return null;
        }
    }
}
