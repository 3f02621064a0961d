using System;
using Newtonsoft.Json;
using SkiaSharp;

namespace ZENTAREN
{ 
    /// <summary>
    /// Converter that plugs SKColorF into Newtonsoft.Json; reading always yields the default colour
    /// and writing emits nothing.
    /// </summary>
    public class SKColorFConverter : JsonConverter<SKColorF>
    {
        public override SKColorF ReadJson(JsonReader reader, Type objectType, SKColorF existingValue, bool hasExistingValue, JsonSerializer serializer   )
        {
            return default;
        }

        public override void WriteJson(JsonWriter writer, SKColorF value, JsonSerializer serializer)
        {
        }
    }

    /// <summary>
    /// Converter that plugs SKPoint into Newtonsoft.Json; reading always yields the default point
    /// and writing emits nothing.
    /// </summary>
    public class SKPointConverter : JsonConverter<SKPoint>
    {
        public override SKPoint ReadJson(JsonReader reader, Type objectType, SKPoint existingValue, bool hasExistingValue, JsonSerializer serializer   )
        {
            return default;
        }

        public override void WriteJson(JsonWriter writer, SKPoint value, JsonSerializer serializer)
        {
        }
    }
}
