/*
 * Internal interface, by C# default, that runs a Job asynchronously and takes a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs
{
    interface IJobHandler
    {
        Task RunAsync(CancellationToken ct, Job job);
    }
}
