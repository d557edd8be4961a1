using System;

/// <summary>
/// Reads a lobby answer: a failed connection or an "error:NAME" answer throws ErrorException.
/// </summary>
public static class WWWRequestEncoder
{
    public static T DecodeResponse<T>(WWWRequest request, Func<string, T> deserialize)
    {
        if (!string.IsNullOrEmpty(request.www.error)) {
            throw new ErrorException(request.www.error);
        }
        var text = request.www.ResponseText();
        if (text.StartsWith("error:")) {
            throw new ErrorException(text.Substring(6));
        }
        return deserialize(text);
    }
}
