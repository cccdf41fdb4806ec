/*
 * Progress reporting contract: the delegate and UpdateProgress share one signature of progress
 * byte, state byte and status text.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Client;
public delegate void OnProgressReportDelegate(byte progress, byte state, string status);



[EditorBrowsable(EditorBrowsableState.Never)]
public interface IHandlerContext
{
	void UpdateProgress(byte progress, byte state, string status);
}
