using System;

/// <summary>
/// Names an SSH message class and gives its message number.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class MessageTypeAttribute : Attribute
{
    private readonly string name;
    private readonly byte number;

    public MessageTypeAttribute(string name, byte number)
    {
        this.name = name;
        this.number = number;
    }

    public byte GetNumber()
    {
        return number;
    }
}
