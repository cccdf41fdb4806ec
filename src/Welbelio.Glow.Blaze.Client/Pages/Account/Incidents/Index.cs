namespace Welbelio.Glow.Blaze.Pages.Account.Incidents;

/// <summary>
/// Address of the account's incident list ("/Account/Incidents"), as IncidentViewer navigates to it.
/// The page itself is not in this tree; only its address builder is.
/// </summary>
public static class Index {
    public static string BuildURI() => Base.GUI.BlazorHelpers.BuildUri("Account", "Incidents");
}
