using System.Collections.Generic;
using Welbelio.Glow.SDK;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Interface for managing sticky operations.
/// </summary>
public interface IStickyOperationService
{
	/// <summary>
	/// Starts a sticky operation of the specified type.
	/// </summary>
	/// <typeparam name="Top">The type of the sticky operation.</typeparam>
	/// <returns>A task representing the asynchronous operation. The task result contains the started sticky operation.</returns>
	Task<Top> StartOperation<Top>() where Top : StickyOperation;

	/// <summary>
	/// Starts a sticky operation of the specified type with the provided request.
	/// </summary>
	/// <typeparam name="Top">The type of the sticky operation.</typeparam>
	/// <param name="Request">The request object.</param>
	/// <returns>A task representing the asynchronous operation. The task result contains the started sticky operation.</returns>
	Task<Top> StartOperation<Top>(object Request) where Top : StickyOperation;

	/// <summary>
	/// Gets a sticky operation by its ID.
	/// </summary>
	/// <typeparam name="Top">The type of the sticky operation.</typeparam>
	/// <param name="operationId">The ID of the sticky operation.</param>
	/// <returns>The sticky operation with the specified ID, or null if not found.</returns>
	Top GetOperation<Top>(OperationId operationId) where Top : StickyOperation;

	/// <summary>
	/// Gets a list of sticky operations of the specified type.
	/// </summary>
	/// <typeparam name="Top">The type of the sticky operation.</typeparam>
	/// <returns>A list of sticky operations of the specified type.</returns>
	IList<Top> GetOperations<Top>() where Top : StickyOperation;

	/// <summary>
	/// Gets a list of sticky operations of the specified type.
	/// </summary>
	/// <param name="ofType">The type of the sticky operations.</param>
	/// <returns>A list of sticky operations of the specified type.</returns>
	IList<StickyOperation> GetOperations(System.Type ofType);
}
