using System;

/// <summary>
/// Event data carrying one text: a message, a status line or received data.
/// </summary>
internal sealed class TextEventArgs : EventArgs
{
    private readonly string text;

    public TextEventArgs(string text)
    {
        this.text = text;
    }

    public string GetText()
    {
        return text;
    }
}
