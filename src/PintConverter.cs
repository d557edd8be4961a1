using System;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Writes a pint in saves as a plain number.
/// </summary>
public class PintConverter : JsonConverter<pint>
{
    public override pint Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
    {
        return reader.GetInt32();
    }

    public override void Write(Utf8JsonWriter writer, pint value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue((int)value);
    }
}
