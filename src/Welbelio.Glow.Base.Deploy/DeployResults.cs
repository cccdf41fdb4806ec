using System.ComponentModel;

namespace Welbelio.Glow.Base.Deploy
{
    /// <summary>
    /// Defines the class for Deploy Results.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DeployResults
    {
        /// <summary>
        /// Gets or sets a value indicating whether the operation was successful.
        /// </summary>
        public bool IsSuccess;

        /// <summary>
        /// Gets or sets the result message.
        /// </summary>
        public string Message;

        /// <summary>
        /// Gets or sets the deployment id.
        /// </summary>
        public long DeploymentId;
    }
}
