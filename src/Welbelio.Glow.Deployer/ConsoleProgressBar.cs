using System;
using System.Text;

namespace Welbelio.Glow.Deployer;

/// <summary>
/// A text progress bar drawn in place at the console's cursor ("[#####-----]  45%"): each Report
/// redraws it over the previous text with backspaces, Dispose erases it, so whatever the caller
/// writes next continues on the same line. Nothing is drawn when the output is redirected.
/// </summary>
internal sealed class ConsoleProgressBar : IDisposable, IProgress<double>
{
    private const int blockCount = 20;
    private readonly object sync = new();
    private readonly bool enabled = !Console.IsOutputRedirected;
    private string currentText = string.Empty;
    private bool disposed;

    /// <summary>
    /// Shows value as a fraction of the whole (0..1; values outside are clamped).
    /// </summary>
    public void Report(double value)
    {
        value = Math.Max(0, Math.Min(1, value));
        var filled = (int)(value * blockCount);
        var text = "[" + new string('#', filled) + new string('-', blockCount - filled) + "] " + ((int)(value * 100)).ToString().PadLeft(3) + "%";
        lock (sync)
        {
            if (!disposed)
                updateText(text);
        }
    }

    private void updateText(string text)
    {
        if (!enabled || text == currentText)
            return;

        // Back up over the part that differs, write the new text and blank what is left of the old.
        var common = 0;
        var commonLength = Math.Min(currentText.Length, text.Length);
        while (common < commonLength && text[common] == currentText[common])
            common++;

        var sb = new StringBuilder();
        sb.Append('\b', currentText.Length - common);
        sb.Append(text, common, text.Length - common);
        var overlap = currentText.Length - text.Length;
        if (overlap > 0)
        {
            sb.Append(' ', overlap);
            sb.Append('\b', overlap);
        }
        Console.Write(sb.ToString());
        currentText = text;
    }

    public void Dispose()
    {
        lock (sync)
        {
            if (disposed)
                return;
            updateText(string.Empty);
            disposed = true;
        }
    }
}
