/*
 * Lets the user move one domain binding from a source quantum space to another.
 * UpdateQuantumSpaces loads all spaces from the server into a filterable list and preselects the
 * source space whose id was given to the constructor. The predicate installed in the constructor
 * matches SearchFilter against space names and domain names, and is rerun through ReApplyFilter.
 * TransfertAsync checks the selection, asks for confirmation, sends a TransferBindings request for
 * the selected domain and reports the outcome.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading; using System.Threading.Tasks; using System.Net; using System.ComponentModel; using Microsoft.Extensions.Logging; using Welbelio.SPChannel; using Welbelio; 

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class TransferDomainBindingViewModel : ViewModelBase
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class DomainDescriptor
		{
			public string Domain { get; set ; }
			public long CertificateId { get; set ; }
			/// <summary>
			/// -1 marks "no certificate"; any other value, 0 included, counts as having one.
			/// </summary>
			public bool HasCertificate => this.CertificateId != -1 ;
			public override string ToString() => this.Domain ;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class qSpaceDescriptor
		{
			public long Id { get; set ; }
			public string Name { get; set ; }
			public bool IsOwner { get; set ; }
			public bool HasAccess { get; set ; }
			public List<DomainDescriptor> Domains { get; set ; }
			public override string ToString() => this.Name ;
		}

		public List<qSpaceDescriptor> qSpaceList_Filtered => this.qSpaceList.GetFiltered() ;
		public VFFilteredList<qSpaceDescriptor> qSpaceList { get; } = new () ;
		
        public qSpaceDescriptor FromQuantumSpace { get; set ; }
		/// <summary>
		/// Used only to find the source space while UpdateQuantumSpaces fills the list.
		/// </summary>
		private long fromQSpaceId = 0 ;
		/// <summary>
		/// Falls back to a new empty list when no source is selected or it has no domains, so
		/// callers never get null.
		/// </summary>
		public List<DomainDescriptor> FromQuantumSpaceDomains => this.FromQuantumSpace?.Domains ?? new List<DomainDescriptor>() ;
		public DomainDescriptor SelectedDomainBinding { get; set ; }
        public qSpaceDescriptor ToQuantumSpace { get; set ; }
        /// <summary>
        /// Compares descriptor references, so both sides must come from the same loaded list to be
        /// seen as equal.
        /// </summary>
        public bool CanMigrate => this.FromQuantumSpace != null
							   && this.ToQuantumSpace != null
							   && this.SelectedDomainBinding != null
							   && this.FromQuantumSpace != this.ToQuantumSpace ;
		/// <summary>
		/// Null or whitespace disables filtering: every space passes.
		/// </summary>
		public string SearchFilter { get; set ; } = null;

		public TransferDomainBindingViewModel (IBusyPage BusyPage , IChannel Channel , long fromQSpaceId) 
			: base (BusyPage , Channel) 
			{
			this.fromQSpaceId = fromQSpaceId ;
									
			// Matching is case-sensitive: filter "Shop" rejects a space named "shop" unless one of
			// its domains contains "Shop". A name match wins before domains are looked at.
			this.qSpaceList.Filter = _space =>
							{
							var _filter = this.SearchFilter ;
							if (string.IsNullOrWhiteSpace(_filter)) return true ;

							if (_space.Name?.ContainsInvariant(_filter, ignoreCase: false) == true) return true ;
							
							var _domainsBinds = _space.Domains ;
							// Spaces whose domain list is null can only pass through their name.
							if (_domainsBinds == null) return false ;

							return _domainsBinds.Any (d => d.Domain?.ContainsInvariant(_filter, ignoreCase: false) == true) ;
							} ;

			}


		public async Task UpdateQuantumSpaces ()
			{
			// Sent with no cancellation token, so this load cannot be cancelled.
			var _response1 = await this.Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response>	(new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request(),  
																		cancellationToken: default) ;
			if (_response1 == null)
				{
				await ShowOperationError ("Could not get qSpaces" + Environment.NewLine + "(No response from server)") ;
				return ;
				}
			else if (!_response1.IsSuccess)
				{
				await ShowOperationError ("Could not get qSpaces" + Environment.NewLine + "(Request failed)") ;
				return ;
				}
				
			// Cleared only after a successful response, so a failed refresh keeps the previous
			// list.
			this.qSpaceList.Clear () ;


			
			foreach (var _qspace in _response1.qSpaces)
				{
				// Spaces with a blank name are skipped entirely and so can never become the
				// source.
				if (string.IsNullOrWhiteSpace(_qspace.Name))  continue ;
				
				// Domains stays null when the server sent none for this space.
				var _qspace_entry = new qSpaceDescriptor()
									{
									Id = _qspace.Id,
									Name = _qspace.Name,
									IsOwner = _qspace.IsOwner,
									HasAccess =	_qspace.HasAccess,
									Domains = _qspace.Domains?.Select(d => new DomainDescriptor() { Domain = d.Domain, CertificateId = d.CertificateId})?.ToList()
									} ;
				
				this.qSpaceList.Add (_qspace_entry) ;
				// Set only on an id match; if none matches, FromQuantumSpace keeps its earlier
				// value.
				if (this.fromQSpaceId == _qspace.Id)
					this.FromQuantumSpace = _qspace_entry ;
				}
			}
			
		/// <summary>
		/// Changing SearchFilter alone does not refilter; one of these overloads must be called.
		/// </summary>
		public void ReApplyFilter ()
			{
			this.qSpaceList.ReApplyFilter () ;
			}
			
		public void ReApplyFilter (string filter)
			{
			this.SearchFilter = filter ;
			this.qSpaceList.ReApplyFilter () ;
			}

		public async Task<bool> TransfertAsync ()
			{
			// The string argument is the title shown on the busy page.
			await StartOperation(null, "TRANSFER DOMAIN");

			using (var _cts = BusyCancellationTokenSource = new CancellationTokenSource ())
				{
				try
					{
					try 
						{
						// A missing selection throws, and the catch below turns it into an error
						// message and a false result.
						if (this.FromQuantumSpace == null || this.ToQuantumSpace == null ||
							this.SelectedDomainBinding?.Domain == null )
							throw new Exception ("Null object detected");
							
							
						var _message = @$"Are you sure you want to transfer domain '{this.FromQuantumSpace.Name}:{this.SelectedDomainBinding.Domain}' to '{this.ToQuantumSpace.Name}'?";
						var _result = await ShowOperationOkCancel 		(_message,
																		OperationIcons.Information , "Cancel" , "Yes") ;
																		
						if (!_result) return false ;
							
						BusyStatusMsg = "Transferring...";
						BusyOperationIcon = OperationIcons.Loading ;
						BusyCancellationTokenSource = _cts;
						
						// Only the domain name is sent; its certificate id is not part of the
						// request.
						var _request = new API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Request() 
											{
											FromQuantumSpaceId = this.FromQuantumSpace.Id,
											ToQuantumSpaceId = this.ToQuantumSpace.Id,
											DomainBindings = new(){ this.SelectedDomainBinding.Domain }
											} ;

						var _response1 = await this.Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.TransferBindings.Response>	(_request, cancellationToken: _cts.Token) ;
						
						// Failure returns directly instead of throwing, so Assert is not hit for a
						// server-side failure.
						if (_response1 == null  || !_response1.IsSuccess) 
							{
							await ShowOperationError ("Could not apply changes" + Environment.NewLine + "Message : " + (_response1?.Message ?? "Could not reach lighthouse")) ;
							return false ;
							}

						await ShowOperationSuccess ($"Transferred '{this.FromQuantumSpace.Name}:{this.SelectedDomainBinding.Domain}' to '{this.ToQuantumSpace.Name}' successfully!") ;
						return true ;
						}
					catch (Exception _ex) 						
						{ 
						// This catch also receives OperationCanceledException, so a cancelled
						// transfer is shown as an error.
						Welbelio.DebugEx.Assert (_ex) ;
						await ShowOperationError (_ex.Message) ; 
						return false ; 
						}
					}
				finally
					{
					// Runs before the using disposes the token source, on every return path.
					await EndOperation();
					}
				}
			}
		}
	}
