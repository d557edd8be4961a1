using System;

/// <summary>
/// An error the lobby answered (e.g. "ServerOverloaded") or a failed connection.
/// </summary>
public class ErrorException : Exception
{
    public string error;

    public ErrorException(string error) : base(error)
    {
        this.error = error;
    }
}
