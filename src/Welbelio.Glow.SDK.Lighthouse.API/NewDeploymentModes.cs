/*
 * Lists ways to start a new deployment; FullDeploy is 0, which an unset value holds.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public enum NewDeploymentModes
    {
        FullDeploy,
        FromArchive,
        DeployNewConfigs,
        PushHologramOnly,
    }
}
