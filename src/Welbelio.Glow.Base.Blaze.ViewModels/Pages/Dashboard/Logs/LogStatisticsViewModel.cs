/*
 * Fetches per-level log counts from the server over the channel and exposes them, with their
 * total, as properties for a dashboard page. LoadStatistics sends one GetStatistics request,
 * copies the six level counts from the response, then recomputes the total; on a null response it
 * shows an error and returns, leaving earlier values unchanged.
 */
using System.ComponentModel;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using GetStatistics = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LogStatisticsViewModel : ViewModelBase
    {
        /// <summary>
        /// Each level count stays 0 until a LoadStatistics call gets a response.
        /// </summary>
        public long Rays_LogLevel_Trace { get; set; }
        public long Rays_LogLevel_Debug { get; set; }
        public long Rays_LogLevel_Information { get; set; }
        public long Rays_LogLevel_Warning { get; set; }
        public long Rays_LogLevel_Error { get; set; }
        public long Rays_LogLevel_Critical { get; set; }

        /// <summary>
        /// Derived here rather than read from the response, so it matches the six level counts
        /// shown.
        /// </summary>
        public long Rays_ALL { get; set; }
        
        public LogStatisticsViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        { }

        public async Task LoadStatistics(CancellationToken cancellationToken)
        {
            GetStatistics.Response? response = await Channel.SendRequestAsync<GetStatistics.Response>(new GetStatistics.Request(), cancellationToken: cancellationToken);
            if (response is null)
            {
                // Returning here skips every assignment below, so the previous counts stay
                // displayed.
                await ShowOperationError("No response from server." + Environment.NewLine + response?.Message);
                return;
            }

            Rays_LogLevel_Trace = response.Rays_LogLevel_Trace;
            Rays_LogLevel_Debug = response.Rays_LogLevel_Debug;
            Rays_LogLevel_Information = response.Rays_LogLevel_Information;
            Rays_LogLevel_Warning = response.Rays_LogLevel_Warning;
            Rays_LogLevel_Error = response.Rays_LogLevel_Error;
            Rays_LogLevel_Critical = response.Rays_LogLevel_Critical;

            // Summed only after all six assignments so it uses the new values, e.g. 5 + 0 + 10 + 2
            // + 1 + 0 gives 18.
            Rays_ALL
                = Rays_LogLevel_Trace
                + Rays_LogLevel_Debug
                + Rays_LogLevel_Information
                + Rays_LogLevel_Warning
                + Rays_LogLevel_Error
                + Rays_LogLevel_Critical;
        }
    }
}
