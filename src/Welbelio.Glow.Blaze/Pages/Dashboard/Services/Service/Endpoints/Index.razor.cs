/*
 * Authorized Blazor page for one service's endpoints inside a quantum space. It builds its view
 * model from the service name. During initialization it wraps setup in an operation, ensures the
 * space, pushes a breadcrumb and loads the view model; on any failure it shows the error and goes
 * back.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Endpoints;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service.Endpoints;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Service/{ServiceName}/Endpoints")]
public partial class Index : PageBase<MainViewModel>
{
	/// <summary>
	/// Builds the path the Route attribute matches, with no query parameters; for example, (5,
	/// "api") yields segments QuantumSpace, 5, Dashboard, Service, api, Endpoints.
	/// </summary>
	public static string BuildURI(long QuantumSpace, string ServiceName) => BlazorHelpers.BuildUri(new object[]
	{
		"QuantumSpace",
		QuantumSpace,
		"Dashboard",
		"Service",
		ServiceName,
		"Endpoints"
	}, Array.Empty<(string, object)>());

	[Inject] ILogger<Index> logger { get; set; }

	[Parameter] public long QuantumSpace { get; set; }
	[Parameter] public string ServiceName { get; set; }

	protected override MainViewModel ConstructViewModel() => new(this, ConnectionManager, ServiceName);

	protected override async Task OnInitializedAsync()
	{
		await StartOperation();

		try
		{
			BusyStatusMsg = $"Setting up Quantum Space...";
			await EnsureQuantumSpace(QuantumSpace);

			PushBreadcrumb($"Endpoints");

			// A null view model skips loading, and the page is still marked initialized.
			await (ViewModel?.Load() ?? Task.CompletedTask);

			MarkInitialized();
		}
		catch (Exception e)
		{
			await ShowOperationError(e);

			await GoBack();
		}
		finally
		{
			// Runs on both success and failure, so each StartOperation is paired with an
			// EndOperation.
			await EndOperation();
		}
	}
}
