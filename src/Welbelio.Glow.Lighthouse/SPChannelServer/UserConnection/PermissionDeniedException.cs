namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
    /// <summary>
    /// A <see cref="PermissionDeniedException"/> is thrown when a user requests an operation for which he does not have the required permission.
    /// </summary>
    public class PermissionDeniedException : System.Exception {
        /// <summary>
        /// Construct a new <see cref="PermissionDeniedException"/>
        /// </summary>
        /// <param name="type">The permission type that was denied.</param>
    public PermissionDeniedException (string type) : base("Permission Denied!  ( " + type + " )") {}
    }
}
