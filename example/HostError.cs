using System;

/// <summary>
/// A command the host can't carry out: it prints the message and goes on.
/// </summary>
public class HostError : Exception
{
    public HostError(string message) : base(message)
    {
    }
}
