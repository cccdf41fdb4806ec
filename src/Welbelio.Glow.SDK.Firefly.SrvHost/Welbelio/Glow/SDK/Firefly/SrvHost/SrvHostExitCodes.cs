/*
 * Each member has an explicit value, so reordering or inserting members does not renumber the
 * others. None is 0, which is also the enum's default, and UnknownError is the only negative
 * value.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost;

public enum SrvHostExitCodes : int
{
	None                              = 0,
	Could_Not_Establish_IPC_Connection= 1,
	IPC_Server_Connection_Lost        = 2,
	Could_Not_Parse_Parent_PID        = 3,
	Could_Not_Find_Parent_PID         = 4,
	Parent_Exited                     = 5,
	Invalid_Hologram                  = 6,
	Invalid_ServiceDescriptor         = 7,
	Invalid_DEploymentId              = 8,
	Service_Load_Failed               = 9,
	Service_Load_Failed_WithException = 10,
	Parent_KeepAlive_Ping_TimedOut    = 11,
	Unhandled_Heartbeat_Exception     = 12,
	TooMuchMemory                     = 13,
	TooMuchCpu                        = 14,
	UnknownError                      = -1
}
