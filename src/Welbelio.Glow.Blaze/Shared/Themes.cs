namespace Welbelio.Glow.Blaze.Shared;

/// <summary>
/// The console's MudBlazor themes; MainLayout runs in dark mode with DarkTheme.
/// </summary>
public static class Themes
{
    public static readonly MudTheme DarkTheme = new()
    {
        PaletteDark = new PaletteDark()
        {
            Primary = "#7e6fff",
            Background = "#1a1a27",
            Surface = "#1e1e2d",
            AppbarBackground = "#1a1a27",
            DrawerBackground = "#1a1a27",
        },
    };
}
