namespace Welbelio.Glow.SDK.Firefly
{
    public static partial class FireflyAbstractionsExtensions
    {
        /// <summary>
        /// Service type under which AddAppJobWorker registers each worker's registration.
        /// </summary>
        internal interface IAppJobWorkerRegistration
        {
        }

        /// <summary>
        /// Service type under which AddAppStateMachineWorker registers each worker's registration.
        /// </summary>
        internal interface IAppStateMachineWorkerRegistration
        {
        }
    }
}
