/*
 * Asks the user to confirm, then sends a request over the channel that switches one quantum space
 * into inspect mode with an optional URL filter. ApplyAsync wraps the work between StartOperation
 * and EndOperation from the base view model, and reports success, cancellation or failure through
 * its busy-page helpers. The cancellation token source is published through
 * BusyCancellationTokenSource for the whole call.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading; using System.Threading.Tasks; using System.Net; using System.ComponentModel; using Microsoft.Extensions.Logging; using Welbelio.SPChannel; using Welbelio; 
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces 
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class SetupInspectModeViewModel
		: ViewModelBase
	{
		/// <summary>
		/// Fixed at construction and sent as qSpaceId; the request always sets IsInInspect to true.
		/// </summary>
		public readonly long QuantumSpaceId ;
		/// <summary>
		/// Sent as-is, null included; no validation happens here.
		/// </summary>
		public string UrlFilter { get; set ; }

		public SetupInspectModeViewModel (IBusyPage BusyPage , IChannel Channel , long QuantumSpaceId) 
			: base (BusyPage , Channel) 
			{
			this.QuantumSpaceId = QuantumSpaceId ;
			}
		
		
		public async Task<bool> ApplyAsync ()
			{
			await StartOperation();

			// The finally block sits inside the using, so EndOperation runs before the token
			// source is disposed.
			using (var _cts = BusyCancellationTokenSource = new CancellationTokenSource ())
				{
				try
					{
					// OperationCanceledException is caught before the general handler, so a
					// cancelled token shows as cancelled rather than as an error; both paths
					// return false.
					try 
						{
						var _Conf = await ShowOperationOkCancel 		(@"Are you sure you want to Enable inspect mode for Quantum Space?",
																		OperationIcons.Information , "Cancel" , "OK") ;
																		
						// Declining returns false without sending anything; the outer finally
						// still calls EndOperation.
						if (!_Conf) return false ;
							
						BusyStatusMsg = "Sending request...";
						BusyOperationIcon = OperationIcons.Loading ;
						BusyCancellationTokenSource = _cts;
						
						var _Request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Request
													{
													qSpaceId = QuantumSpaceId,
													IsInInspect = true,
													UrlFilter = this.UrlFilter
													};

						// perform API request
						var _Response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetInspectMode.Response>(_Request , null , _cts.Token);

						// A null response is reported as the lighthouse being unreachable; the
						// thrown exception lands in the general catch and its message is shown via
						// ShowOperationError.
						if (_Response == null || !_Response.IsSuccess)
							throw new Exception("Request failed" + Environment.NewLine + "Message : " + (_Response?.Message ?? "Could not reach lighthouse") );

						await ShowOperationSuccess("Quantum Space changes has been applied successfully!");
						return true ;
						}
					catch (OperationCanceledException _ex)  { await ShowOperationCancelled (_ex.Message) ; return false ; }
					catch (Exception _ex) 					{ await ShowOperationError 		(_ex.Message) ; return false ; }
					}
				finally
					{
					await EndOperation();
					}
				}
			}
		}
	}
