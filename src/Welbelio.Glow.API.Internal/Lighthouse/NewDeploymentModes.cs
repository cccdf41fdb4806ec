/*
 * Lists deployment modes. The implicit values run from FullDeploy (0) to PushHologramOnly (3).
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum NewDeploymentModes
	{
	FullDeploy = 0,
	FromArchive,
	DeployNewConfigs,
	PushHologramOnly,
	};
