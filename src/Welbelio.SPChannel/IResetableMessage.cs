/*
 * Interface with one parameterless Reset method; each implementing type decides what resetting
 * does.
 */
namespace Welbelio.SPChannel 
{
	public interface IResetableMessage
	{
		void Reset();
	}
}
