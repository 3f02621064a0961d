using System.Text.Json;
using System.Text.Json.Serialization;
using GalleVan.Data.Slab;

namespace GalleVan.Api.Infrastructure;

/// <summary>
/// Reads every untyped value of a JSON body (slab properties, filter values) as the CLR type the
/// SQL builder tests for: Guid, number, string, bool or a list of them, by the builder's own rule.
/// Writes values as their runtime type.
/// </summary>
public class JsonBodyValueConverter : JsonConverter<object>
{
    public override object? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => SlabSqlBuilder.UnwrapJsonElement(JsonElement.ParseValue(ref reader));

    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
    {
        if (value.GetType() == typeof(object))
        {
            writer.WriteStartObject();
            writer.WriteEndObject();
            return;
        }

        JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }
}
