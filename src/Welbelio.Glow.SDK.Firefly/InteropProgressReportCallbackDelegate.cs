/*
 * Reports progress as a progress byte, a state byte and a status string.
 */
namespace Welbelio.Glow.SDK.Firefly;
public delegate void InteropProgressReportCallbackDelegate(byte progress, byte state, string status);
