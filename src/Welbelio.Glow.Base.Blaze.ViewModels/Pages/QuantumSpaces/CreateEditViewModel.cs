/*
 * Backs a page that creates a new quantum space or edits an existing one. It holds every form
 * field as a bindable property and turns them into one Create or Edit request over the channel.
 * LoadAsync must run first: it fetches the space list, optionally picks a source space, and loads
 * certificates and users in parallel. It then fills the fields either with fixed defaults or from
 * the source space. The button handlers change the Domains, ExtraCORS and Children lists in place,
 * and btn_StepFinal_Click checks and normalizes them before sending, while changing QSpaceType or
 * a domain's certificate rewrites other fields as a side effect.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Edit;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.GUI;
using Welbelio.SPChannel;

using Prism = Welbelio.Glow.API.Internal.Prism;
using Kaleidoscope = Welbelio.Glow.API.Internal.Kaleidoscope;
using Firefly = Welbelio.Glow.API.Internal.Firefly;
using Lighthouse = Welbelio.Glow.API.Internal.Lighthouse;
using SendRequest_Lighthouse_qSpaces_List_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request;
using SendResult_Lighthouse_qSpaces_List_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response;
using Request_Lighthouse_qSpaces_Create_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create.Request;
using SendRequest_Lighthouse_qSpaces_Create_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create.Request;
using SendResult_Lighthouse_qSpaces_Create_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create.Response;
using SendRequest_Lighthouse_qSpaces_Edit_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Edit.Request;
using SendResult_Lighthouse_qSpaces_Edit_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Edit.Response;
using SendRequest_Lighthouse_UserManagement_Certificates_List_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Request;
using SendResult_Lighthouse_UserManagement_Certificates_List_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List.Response;
using SendRequest_Lighthouse_UserManagement_List_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Request;
using SendResult_Lighthouse_UserManagement_List_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces
{
		/// <summary>
		/// View model shared by both modes. IsNew decides whether the final step sends a Create or
		/// an Edit request. IsVirtual is fixed at construction and is forwarded only in the Create
		/// request.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class CreateEditViewModel : ViewModelBase
		{
			/// <summary>
			/// The enum array is built once per process and Cast is a deferred projection over it,
			/// so bindings can enumerate it repeatedly without calling GetValues again.
			/// </summary>
			private static readonly IEnumerable<QuantumSpaceTypes> cached_QSpaceTypeValues = Enum.GetValues(typeof(QuantumSpaceTypes)).Cast<QuantumSpaceTypes>();
			public IEnumerable<QuantumSpaceTypes> QSpaceTypeValues => cached_QSpaceTypeValues;
			private QuantumSpaceTypes _QSpaceType;
			public QuantumSpaceTypes QSpaceType
			{
				get => _QSpaceType;
				// Every assignment through this setter runs cmb_QSpaceType_Changed, even
				// re-selecting the same value, and can overwrite log levels, Prism flags and
				// server timings. LoadAsync writes the backing field directly to avoid that.
				set
				{
					_QSpaceType = value;
					cmb_QSpaceType_Changed(value);
				}
			}

			/// <summary>
			/// Source space picked in LoadAsync, left null when no id was given. Edit mode reads
			/// its Id, and Create reuses its compression MIME type lists, so creating from an
			/// existing space copies those lists.
			/// </summary>
			private QSpaceSelectorViewModel.qSpaceDescriptor fromQSpace;

			private static readonly IEnumerable<LogLevel> cached_LogLevelTypeValues = Enum.GetValues(typeof(LogLevel)).Cast<LogLevel>();
			public IEnumerable<LogLevel> LogLevelTypeValues => cached_LogLevelTypeValues;
			public LogLevel LogLevel_Prism { get; set; }
			public LogLevel LogLevel_Kaleidoscope { get; set; }
			public LogLevel LogLevel_Firefly { get; set; }
			public LogLevel LogLevel_Lighthouse { get; set; }

			public PIIHandlingModes LoggingHandlingMode_IP { get; set; }
			public PIIHandlingModes LoggingHandlingMode_Email { get; set; }
			public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
			public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }
			/// <summary>
			/// Returns flags with one bit set or cleared and every other bit untouched. For flags
			/// 0b0101, clearing flag 0b0100 gives 0b0001, and setting flag 0b0010 gives 0b0111.
			/// </summary>
			private static uint setOrclearFlag(uint flags, uint flag, bool set)
			{
				if (set == false) return flags & ~flag;
				else return flags | flag;
			}

			public Prism.LoggingFlags LoggingFlags_Prism { get; set; }
			public Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope { get; set; }
			public Firefly.LoggingFlags LoggingFlags_Firefly { get; set; }
			public Lighthouse.LoggingFlags LoggingFlags_Lighthouse { get; set; }
			/// <summary>
			/// These bool wrappers let a single checkbox toggle one bit of the Prism flag set. Each
			/// write rebuilds LoggingFlags_Prism through setOrclearFlag.
			/// </summary>
			public bool LoggingFlags_Prism_LogStaticContentRequests
			{
				get => LoggingFlags_Prism.HasFlag(Prism.LoggingFlags.LogStaticContentRequests);
				set => LoggingFlags_Prism = (Prism.LoggingFlags)setOrclearFlag((uint)LoggingFlags_Prism, (uint)Prism.LoggingFlags.LogStaticContentRequests, value);
			}
			public bool LoggingFlags_Prism_LogRequestBody
			{
				get => LoggingFlags_Prism.HasFlag(Prism.LoggingFlags.LogRequestBody);
				set => LoggingFlags_Prism = (Prism.LoggingFlags)setOrclearFlag((uint)LoggingFlags_Prism, (uint)Prism.LoggingFlags.LogRequestBody, value);
			}
			public bool LoggingFlags_Prism_LogResponseBody
			{
				get => LoggingFlags_Prism.HasFlag(Prism.LoggingFlags.LogResponseBody);
				set => LoggingFlags_Prism = (Prism.LoggingFlags)setOrclearFlag((uint)LoggingFlags_Prism, (uint)Prism.LoggingFlags.LogResponseBody, value);
			}

			/// <summary>
			/// True when the Domains list is empty. It is recomputed after loading and after each
			/// domain add or delete.
			/// </summary>
			public bool ShowWarning_NoDomain { get; set; }

			public bool IsNew { get; init; }
			public bool IsEditing => !IsNew;

			public string CreateEditString => IsNew ? "Create" : "Save Changes";

			public bool IsVirtual { get; init; }
			public string Owner { get; set; }


			public string txt_qSpaceName { get; set; }
			public string txt_qSpaceDescription { get; set; }
			public string txt_qSpaceEnvironmentName { get; set; }
			public string txt_XFrameOptions { get; set; }
			public int txt_GlobalRateLimit { get; set; }
			public bool chk_ServerTimings { get; set; }
			public bool chk_DisableDeployments { get; set; }
			/// <summary>
			/// These three start true, so a freshly constructed view model already has compression
			/// and caching on. LoadAsync assigns them again in both of its branches.
			/// </summary>
			public bool chk_ResponseCompression { get; set; } = true;
			public bool chk_ResponseCompressionForHttps { get; set; } = true;
			public bool chk_ResponseCaching { get; set; } = true;

			/// <summary>
			/// The button handlers change these lists in place, and LoadAsync clears them before
			/// refilling them from a source space.
			/// </summary>
			public List<ChildItem> Children { get; } = [];
			public List<AvailableQSpace> AvailableQSpacesForChildren { get; set; } = [];
			public List<DomainItem> Domains { get; } = [];
			public List<ExtraCORSItem> ExtraCORS { get; } = [];

			public List<CertificateMV> Certificates { get; } = [];
			/// <summary>
			/// Shared sentinel for "no certificate", with Id -1. It is compared by reference, so
			/// DomainItem, updateCertificates and LoadAsync must all use this one instance. After a
			/// successful load it is the first entry of Certificates.
			/// </summary>
			public static readonly CertificateMV NoneCertificate = new()
			{
				IsNone = true,
				Model = new SendResult_Lighthouse_UserManagement_Certificates_List_Response.CertificateInfo
				{
					Id = -1,
					Name = "None",
				}
			};
			public List<UserMV> AvailableUsers { get; } = [];
			/// <summary>
			/// Sentinel placed first in AvailableUsers, with Id -1 and an empty name.
			/// </summary>
			private static readonly UserMV NoneUser = new()
			{
				IsNone = true,
				Model = new SendResult_Lighthouse_UserManagement_List_Response.UserDescriptor
				{
					Id = -1,
					Name = "",
				}
			};


			/// <summary>
			/// One row of the child list. qSpace stays null until a space is picked, so Id and Name
			/// are null, and such rows are skipped when the request is built.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class ChildItem
			{
				public AvailableQSpace qSpace { get; set; }
				public long? Id => qSpace?.Id;
				public string Name => qSpace?.Name;

				public override string ToString() => Name;
			}
			/// <summary>
			/// Projection of a non-virtual space from the list response. It is used as a child
			/// candidate and for name matching while loading.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class AvailableQSpace
			{
				public long Id { get; set; }
				public string Name { get; set; }
				public bool IsVirtual { get; set; }

				public override string ToString() => Name;
			}
			/// <summary>
			/// One domain row. Value is the host name, and Certificate holds either a loaded
			/// CertificateMV, the NoneCertificate sentinel or null when a stored id was not found.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class DomainItem
			{
				public string Value { get; set; }
				public CertificateMV _Certificate;
				public CertificateMV Certificate
				{
					get => _Certificate;
					// Switching from no certificate to a real one turns StrictTransportSecurity
					// on, and switching to none turns it off; other changes leave it as it is. A
					// new item starts with a null certificate, so assigning a real one first
					// leaves the flag unchanged, while assigning NoneCertificate clears it. In the
					// object initializers here StrictTransportSecurity is set after Certificate,
					// so the explicit value wins.
					set
					{
						if (value == _Certificate) return;

						if (_Certificate == NoneCertificate)
						{
							StrictTransportSecurity = true;
						}
						else if (value == NoneCertificate)
						{
							StrictTransportSecurity = false;
						}

						_Certificate = value;
					}
				}
				public bool IsNoneCertificate => Certificate == NoneCertificate;
				public bool StrictTransportSecurity { get; set; }
				public string DefaultService { get; set; }
			}
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class ExtraCORSItem
			{
				public string Value { get; set; }
			}
			/// <summary>
			/// Wraps one certificate list entry. Id falls back to -1 when there is no model, the
			/// same value the sentinel carries and the one sent for domains without a certificate.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class CertificateMV
			{
				public bool IsNone { get; set; }
				public SendResult_Lighthouse_UserManagement_Certificates_List_Response.CertificateInfo Model { get; set; }

				public long Id => Model?.Id ?? -1;
				public string Name => Model?.Name;
				/// <summary>
				/// Null when there is no model; otherwise the certificate's domains passed through
				/// WrapWithParenthesis for display.
				/// </summary>
				public string Domains => Model?.Domains.WrapWithParenthesis();
			}
			/// <summary>
			/// Wraps one user entry. Id is -1 when there is no model, matching the NoneUser
			/// sentinel.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed class UserMV
			{
				public bool IsNone { get; set; }
				public SendResult_Lighthouse_UserManagement_List_Response.UserDescriptor Model { get; set; }

				public long Id => Model?.Id ?? -1;
				public string Username => Model?.Username;
				public string Name => Model?.Name;
			}

			/// <summary>
			/// Mode and virtual flag are fixed here. LoadAsync must run before the form is bound so
			/// the lists and defaults exist.
			/// </summary>
			public CreateEditViewModel(IBusyPage BusyPage, IChannel Channel, bool IsNew, bool IsVirtual) : base(BusyPage, Channel)
			{
				this.IsNew = IsNew;
				this.IsVirtual = IsVirtual;
			}

			/// <summary>
			/// Throws when the list response is null or when FromQuantumSpace names an id not in
			/// it. With a source id, that space's settings fill the form in both modes. In create
			/// mode this starts the new space as a copy of the source.
			/// </summary>
			public async Task LoadAsync(long? FromQuantumSpace)
			{
				BusyStatusMsg = "Loading spaces...";
				SendResult_Lighthouse_qSpaces_List_Response availableQSpaces = await Channel.SendSystemRequestAsync<SendResult_Lighthouse_qSpaces_List_Response>(new SendRequest_Lighthouse_qSpaces_List_Request()) ?? throw new Exception("Failed to load Quantum Spaces");

				// filter out virtual
				AvailableQSpacesForChildren = availableQSpaces.qSpaces?.Where(q => q.IsVirtual is false)?.Select(q => new AvailableQSpace
				{
					Id = q.Id,
					Name = q.Name,
					IsVirtual = q.IsVirtual
				}).ToList() ?? [];

				// This local shadows the field and is copied into the field only in the branch
				// that fills the form from it.
				QSpaceSelectorViewModel.qSpaceDescriptor fromQSpace = null;
				if (FromQuantumSpace != null)
				{
					qSpaceInfo qSpaceData = availableQSpaces.qSpaces?.FirstOrDefault(q => q.Id == FromQuantumSpace);
					if (qSpaceData == null) throw new Exception("Could not get information for Quantum Space");

					fromQSpace = QSpaceSelectorViewModel.CreateModel(availableQSpaces, qSpaceData);
				}

				BusyStatusMsg = "Fetching available certificates & user...";
				// Both lookups start before either is awaited, so they run at the same time.
				// WhenAll must finish before the domains are mapped below, because that mapping
				// looks up certificates by id in Certificates. A failure in either one throws out
				// of LoadAsync.
				Task certificatesTask = updateCertificates();
				Task usersTask = updateUsers();

				await Task.WhenAll([
					certificatesTask, usersTask
				]);

				// Without a source space the form gets fixed defaults: Debug logging, PII modes
				// Off, no logging flags, and the global rate limit from Lighthouse.Constants.
				if (fromQSpace is null)
				{
					// initial defaults
					txt_XFrameOptions = "SAMEORIGIN";
					txt_GlobalRateLimit = Lighthouse.Constants.QuantumSpaceDefaultGlobalRateLimit;
					chk_ServerTimings = true;
					chk_ResponseCompression = true;
					chk_ResponseCompressionForHttps = true;
					chk_ResponseCaching = true;
					LoggingHandlingMode_IP = PIIHandlingModes.Off;
					LoggingHandlingMode_Email = PIIHandlingModes.Off;
					LoggingHandlingMode_Telephone = PIIHandlingModes.Off;
					LoggingHandlingMode_CreditCard = PIIHandlingModes.Off;
					LogLevel_Prism = LogLevel.Debug;
					LogLevel_Kaleidoscope = LogLevel.Debug;
					LogLevel_Firefly = LogLevel.Debug;
					LogLevel_Lighthouse = LogLevel.Debug;
					LoggingFlags_Prism = Prism.LoggingFlags.None;
					LoggingFlags_Kaleidoscope = Kaleidoscope.LoggingFlags.None;
					LoggingFlags_Firefly = Firefly.LoggingFlags.None;
					LoggingFlags_Lighthouse = Lighthouse.LoggingFlags.None;
				}
				else
				{
					this.fromQSpace = fromQSpace;

					txt_qSpaceName = fromQSpace.Name;
					txt_qSpaceDescription = fromQSpace.Description;
					Owner = fromQSpace.OwnerUsername;

					// The backing field is written directly so loading does not run the
					// type-change defaults and overwrite the stored log levels assigned just
					// below.
					_QSpaceType = fromQSpace?.Type ?? QuantumSpaceTypes.Lively;
					LoggingHandlingMode_IP = fromQSpace?.LoggingHandlingMode_IP ?? PIIHandlingModes.Off;
					LoggingHandlingMode_Email = fromQSpace?.LoggingHandlingMode_Email ?? PIIHandlingModes.Off;
					LoggingHandlingMode_Telephone = fromQSpace?.LoggingHandlingMode_Telephone ?? PIIHandlingModes.Off;
					LoggingHandlingMode_CreditCard = fromQSpace?.LoggingHandlingMode_CreditCard ?? PIIHandlingModes.Off;
					LogLevel_Prism = fromQSpace?.LogLevel_Prism ?? LogLevel.Information;
					LogLevel_Kaleidoscope = fromQSpace?.LogLevel_Kaleidoscope ?? LogLevel.Information;
					LogLevel_Firefly = fromQSpace?.LogLevel_Firefly ?? LogLevel.Information;
					LogLevel_Lighthouse = fromQSpace?.LogLevel_Lighthouse ?? LogLevel.Information;
					LoggingFlags_Prism = fromQSpace?.LoggingFlags_Prism ?? Prism.LoggingFlags.None;
					LoggingFlags_Kaleidoscope = fromQSpace?.LoggingFlags_Kaleidoscope ?? Kaleidoscope.LoggingFlags.None;
					LoggingFlags_Firefly = fromQSpace?.LoggingFlags_Firefly ?? Firefly.LoggingFlags.None;
					LoggingFlags_Lighthouse = fromQSpace?.LoggingFlags_Lighthouse ?? Lighthouse.LoggingFlags.None;

					Domains.Clear();
					ExtraCORS.Clear();
					Children.Clear();

					// A certificate id of -1 maps to the sentinel. Any other id not found in
					// Certificates leaves a null certificate, which is sent back as -1 on save.
					// Certificate is assigned before StrictTransportSecurity, so the stored flag
					// overrides the setter's toggle.
					fromQSpace.Domains?.ForEach(d => Domains.Add(new DomainItem
					{
						Value = d.Key,
						Certificate = d.Value.CertificateId == -1 ? NoneCertificate : Certificates.FirstOrDefault(c => d.Value.CertificateId == c.Id),
						StrictTransportSecurity = d.Value.StrictTransportSecurity,
						DefaultService = d.Value.DefaultService,
					}));

					fromQSpace.ExtraCORS?.ForEach(d => ExtraCORS.Add(new ExtraCORSItem
					{
						Value = d
					}));

					txt_qSpaceEnvironmentName = fromQSpace.EnvironmentName;
					txt_XFrameOptions = fromQSpace.XFrameOptions;
					txt_GlobalRateLimit = fromQSpace.GlobalRateLimit;
					chk_ServerTimings = fromQSpace.ServerTimings;
					chk_DisableDeployments = fromQSpace.DisableDeployments;
					chk_ResponseCompression = fromQSpace.ResponseCompression?.Enabled ?? true;
					chk_ResponseCompressionForHttps = fromQSpace.ResponseCompression?.EnableForHttps ?? true;
					chk_ResponseCaching = fromQSpace.ResponseCaching?.Enabled ?? true;
					// Evaluated after the domains are filled, so the warning reflects the loaded
					// list.
					ShowWarning_NoDomain = Domains.Count == 0;

					if (fromQSpace.Children is not null)
					{
						// Children are stored by name and matched case-insensitively against the
						// non-virtual candidates. For example, a stored child "Api" matches
						// candidate "API". Names with no match, including virtual spaces, are
						// dropped without notice.
						foreach (string childName in fromQSpace.Children)
						{
							AvailableQSpace q = AvailableQSpacesForChildren.FirstOrDefault(q => string.Equals(q.Name, childName, StringComparison.OrdinalIgnoreCase));
							if (q is null) continue;
							Children.Add(new ChildItem { qSpace = q });
						}
					}
				}
			}
			/// <summary>
			/// Returns true when the server accepts the request. It returns false after any
			/// validation or server error, which is reported through ShowOperationError instead of
			/// being thrown. EndOperation runs in finally, so the busy state ends on every path.
			/// </summary>
			public async Task<bool> btn_StepFinal_Click()
			{
				try
				{
					await StartOperation(null, IsNew ? "Creating new qSpace..." : "Applying qSpace Changes...");

					string deploymentNeeded = null;

					// This local shadows the property, so the trimmed name is used in both the
					// request and the success message. A null, empty or whitespace-only name is
					// rejected.
					string txt_qSpaceName = this.txt_qSpaceName?.Trim();
					if (string.IsNullOrWhiteSpace(txt_qSpaceName?.ToLowerInvariant())) throw new Exception("Invalid qSpace Name");

					// When TrimOrNull yields null, the environment name is sent as null. Otherwise
					// it may contain only characters from Extensions.AlphaNumeric_WithUnderscore.
					string txt_qSpaceEnvironmentName = this.txt_qSpaceEnvironmentName?.TrimOrNull();
					if (txt_qSpaceEnvironmentName != null && !txt_qSpaceEnvironmentName.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore)) throw new Exception("Environment Name contains invalid characters");


					// Rows with blank values are skipped. Each remaining domain is keyed by its
					// lowercased, trimmed value, and a null certificate is sent as -1, like the
					// sentinel.
					Dictionary<string, Request_Lighthouse_qSpaces_Create_Request.DomainInfo> _Domains = Domains
						.Where(r => !string.IsNullOrWhiteSpace(r.Value))
						.ToDictionaryEx(r => r.Value.ToLowerInvariant().TrimOrNull(), r => new Request_Lighthouse_qSpaces_Create_Request.DomainInfo
						{
							CertificateId = r.Certificate?.Id ?? -1,
							StrictTransportSecurity = r.StrictTransportSecurity,
							DefaultService = r.DefaultService
						});
					// CORS entries are lowercased and trimmed, so " Example.COM " becomes
					// "example.com". Entries that end up null are dropped, and the rest pass
					// through GetUnique before listing.
					List<string> _ExtraCORS = ExtraCORS
						.Select(r => r.Value?.ToLowerInvariant()?.TrimOrNull())
						.WhereNotNull()
						.GetUnique()
						.ToList();

					// Create carries IsVirtual and the source space's MIME lists, while Edit
					// carries the source space's id. Both send the form fields and the ids of
					// child rows that have a selected space.
					if (IsNew)
					{
						SendRequest_Lighthouse_qSpaces_Create_Request request = new()
						{
							qSpaceName = txt_qSpaceName,
							Description = this.txt_qSpaceDescription?.TrimOrNull(),
							Domains = _Domains,
							ExtraCORS = _ExtraCORS,
							IsVirtual = IsVirtual,
							Type = QSpaceType,
							EnvironmentName = txt_qSpaceEnvironmentName,
							DisableDeployments = chk_DisableDeployments,
							LoggingHandlingMode_IP = LoggingHandlingMode_IP,
							LoggingHandlingMode_Email = LoggingHandlingMode_Email,
							LoggingHandlingMode_Telephone = LoggingHandlingMode_Telephone,
							LoggingHandlingMode_CreditCard = LoggingHandlingMode_CreditCard,
							LogLevel_Prism = LogLevel_Prism,
							LogLevel_Kaleidoscope = LogLevel_Kaleidoscope,
							LogLevel_Firefly = LogLevel_Firefly,
							LogLevel_Lighthouse = LogLevel_Lighthouse,
							LoggingFlags_Prism = LoggingFlags_Prism,
							LoggingFlags_Kaleidoscope = LoggingFlags_Kaleidoscope,
							LoggingFlags_Firefly = LoggingFlags_Firefly,
							LoggingFlags_Lighthouse = LoggingFlags_Lighthouse,
							XFrameOptions = txt_XFrameOptions,
							GlobalRateLimit = txt_GlobalRateLimit,
							ServerTimings = chk_ServerTimings,
							ResponseCompression = new ResponseCompressionPolicy
							{
								Enabled = chk_ResponseCompression,
								EnableForHttps = chk_ResponseCompressionForHttps,
								MimeTypes = fromQSpace?.ResponseCompression?.MimeTypes,
								ExcludedMimeTypes = fromQSpace?.ResponseCompression?.ExcludedMimeTypes,
							},
							ResponseCaching = new ResponseCachingPolicy
							{
								Enabled = chk_ResponseCaching
							},
							Children = Children
							.Where(c => c.Id.HasValue)
							.Select(c => c.Id!.Value)
							.GetUnique()
							.ToList()
						};
						SendResult_Lighthouse_qSpaces_Create_Response response = await Channel.SendSystemRequestAsync<SendResult_Lighthouse_qSpaces_Create_Response>(request);
						// A null response and an explicit failure both become an exception, which
						// the catch below reports. The server message is appended when present.
						if (response is null || response.IsSuccess is false) throw new Exception("Could not create qSpace" + Environment.NewLine + response?.Message);
					}
					else
					{
						SendRequest_Lighthouse_qSpaces_Edit_Request request = new()
						{
							qSpaceId = fromQSpace.Id,
							qSpaceName = txt_qSpaceName,
							Description = this.txt_qSpaceDescription?.TrimOrNull(),
							Domains = _Domains,
							ExtraCORS = _ExtraCORS,
							Type = QSpaceType,
							EnvironmentName = txt_qSpaceEnvironmentName,
							DisableDeployments = chk_DisableDeployments,
							LoggingHandlingMode_IP = LoggingHandlingMode_IP,
							LoggingHandlingMode_Email = LoggingHandlingMode_Email,
							LoggingHandlingMode_Telephone = LoggingHandlingMode_Telephone,
							LoggingHandlingMode_CreditCard = LoggingHandlingMode_CreditCard,
							LogLevel_Prism = LogLevel_Prism,
							LogLevel_Kaleidoscope = LogLevel_Kaleidoscope,
							LogLevel_Firefly = LogLevel_Firefly,
							LogLevel_Lighthouse = LogLevel_Lighthouse,
							LoggingFlags_Prism = LoggingFlags_Prism,
							LoggingFlags_Kaleidoscope = LoggingFlags_Kaleidoscope,
							LoggingFlags_Firefly = LoggingFlags_Firefly,
							LoggingFlags_Lighthouse = LoggingFlags_Lighthouse,
							XFrameOptions = txt_XFrameOptions,
							GlobalRateLimit = txt_GlobalRateLimit,
							ServerTimings = chk_ServerTimings,
							ResponseCompression = new ResponseCompressionPolicy
							{
								Enabled = chk_ResponseCompression,
								EnableForHttps = chk_ResponseCompressionForHttps
							},
							ResponseCaching = new ResponseCachingPolicy
							{
								Enabled = chk_ResponseCaching
							},
							Children = Children
							.Where(c => c.Id.HasValue)
							.Select(c => c.Id!.Value)
							.GetUnique()
							.ToList()
						};
						SendResult_Lighthouse_qSpaces_Edit_Response response = await Channel.SendSystemRequestAsync<SendResult_Lighthouse_qSpaces_Edit_Response>(request);
						if (response is null || response.IsSuccess is false) throw new Exception("Could not edit qSpace" + Environment.NewLine + response?.Message);

						// Edit responses may list properties that only apply on the next
						// deployment, and the join gives each its own bullet line. For ["A","B"]
						// the join yields "A", a newline and "  - B", and the success message adds
						// the first "  - " prefix.
						if (response.NeedsDeployment is not null && response.NeedsDeployment.Count > 0)
						{
							deploymentNeeded = string.Join(Environment.NewLine + "  - ", response.NeedsDeployment);
						}
					}

					if (IsNew) await ShowOperationSuccess($"New qSpace '{txt_qSpaceName}' created successfully!");
					else await ShowOperationSuccess(deploymentNeeded is null
						? $"qSpace '{txt_qSpaceName}' edited successfully!"
						: $"qSpace '{txt_qSpaceName}' edited successfully!"
						+ Environment.NewLine
						+ Environment.NewLine
						+ "The following propertied will be applied on the next deployment :"
						+ Environment.NewLine
						+ "  - "
						+ deploymentNeeded);
					return true;
				}
				catch (Exception exc)
				{
					await ShowOperationError(exc);
					return false;
				}
				finally
				{
					await EndOperation();
				}
			}

			/// <summary>
			/// A null context is ignored, and removing an item that is not in the list changes
			/// nothing.
			/// </summary>
			public void btn_ExtraCORS_Delete_Click(ExtraCORSItem ctx)
			{
				if (ctx != null) ExtraCORS?.Remove(ctx);
			}
			public void btn_ExtraCORS_Add_Click() => ExtraCORS?.Add(new());

			/// <summary>
			/// New rows start with the none certificate and StrictTransportSecurity off.
			/// Recomputing the warning after an add always clears it, since the list is no longer
			/// empty.
			/// </summary>
			public void btn_Domains_Add_Click()
			{
				Domains.Add(new DomainItem
				{
					Certificate = NoneCertificate,
					StrictTransportSecurity = false
				});
				ShowWarning_NoDomain = Domains.Count == 0;
			}
			public void btn_Domains_Delete_Click(DomainItem ctx)
			{
				if (ctx != null) Domains.Remove(ctx);
				ShowWarning_NoDomain = Domains.Count == 0;
			}

			/// <summary>
			/// Adds an empty row whose space is picked later. Until then the row is skipped on
			/// save.
			/// </summary>
			public void btn_Children_Add_Click() => Children.Add(new());
			public void btn_Children_Delete_Click(ChildItem ctx)
			{
				if (ctx != null) Children.Remove(ctx);
			}


			/// <summary>
			/// Live lowers any Debug level to Warning, or to Information for Firefly, and turns off
			/// the three Prism flags and server timings. Lively reverses exactly those
			/// substitutions, so a level set to something else, such as Error, is kept, and Debug
			/// goes to Live then Lively and ends at Debug again. Lively also clears the three flags
			/// and turns server timings on. Any other type changes nothing, and exceptions are
			/// discarded.
			/// </summary>
			public void cmb_QSpaceType_Changed(QuantumSpaceTypes newValue)
			{
				try
				{
					if (newValue == QuantumSpaceTypes.Live)
					{
						// default for live
						if (LogLevel_Prism == LogLevel.Debug) LogLevel_Prism = LogLevel.Warning;
						if (LogLevel_Kaleidoscope == LogLevel.Debug) LogLevel_Kaleidoscope = LogLevel.Warning;
						if (LogLevel_Firefly == LogLevel.Debug) LogLevel_Firefly = LogLevel.Information;
						if (LogLevel_Lighthouse == LogLevel.Debug) LogLevel_Lighthouse = LogLevel.Warning;
						LoggingFlags_Prism_LogRequestBody = false;
						LoggingFlags_Prism_LogResponseBody = false;
						LoggingFlags_Prism_LogStaticContentRequests = false;

						chk_ServerTimings = false;
					}
					else if (newValue == QuantumSpaceTypes.Lively)
					{
						// default for lively
						if (LogLevel_Prism == LogLevel.Warning) LogLevel_Prism = LogLevel.Debug;
						if (LogLevel_Kaleidoscope == LogLevel.Warning) LogLevel_Kaleidoscope = LogLevel.Debug;
						if (LogLevel_Firefly == LogLevel.Information) LogLevel_Firefly = LogLevel.Debug;
						if (LogLevel_Lighthouse == LogLevel.Warning) LogLevel_Lighthouse = LogLevel.Debug;
						LoggingFlags_Prism_LogRequestBody = false;
						LoggingFlags_Prism_LogResponseBody = false;
						LoggingFlags_Prism_LogStaticContentRequests = false;

						chk_ServerTimings = true;
					}
				}
				catch { }
			}


			/// <summary>
			/// Rebuilds Certificates from the server with NoneCertificate first, so a domain row
			/// can always select no certificate. A null or failed response throws, and a null
			/// certificate list leaves only the sentinel.
			/// </summary>
			private async Task updateCertificates()
			{
				SendRequest_Lighthouse_UserManagement_Certificates_List_Request request = new();
				SendResult_Lighthouse_UserManagement_Certificates_List_Response response = await Channel.SendSystemRequestAsync<SendResult_Lighthouse_UserManagement_Certificates_List_Response>(request);
				if (response is null || response.IsSuccess is false) throw new Exception("Could not get certificates" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

				Certificates.Clear();

				// add "none"
				Certificates.Add(NoneCertificate);

				if (response.Certificates is not null)
				{
					foreach (SendResult_Lighthouse_UserManagement_Certificates_List_Response.CertificateInfo cert in response.Certificates)
					{
						Certificates.Add(new CertificateMV
						{
							Model = cert
						});
					}
				}
			}

			/// <summary>
			/// Rebuilds AvailableUsers the same way: clear it, add NoneUser, then wrap each
			/// returned user. A failed response throws and fails LoadAsync through WhenAll.
			/// </summary>
			private async Task updateUsers()
			{
				SendRequest_Lighthouse_UserManagement_List_Request request = new();
				SendResult_Lighthouse_UserManagement_List_Response response = await Channel.SendSystemRequestAsync<SendResult_Lighthouse_UserManagement_List_Response>(request);
				if (response is null || response.IsSuccess is false) throw new Exception("Could not get users" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

				AvailableUsers.Clear();

				// add "none"
				AvailableUsers.Add(NoneUser);

				if (response.Users is not null)
				{
					foreach (SendResult_Lighthouse_UserManagement_List_Response.UserDescriptor user in response.Users)
					{
						AvailableUsers.Add(new UserMV
						{
							Model = user
						});
					}
				}
			}
		}
}
