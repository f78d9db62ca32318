// Stand-in for the members that the project's LitJson fork adds to JsonData (a node factory, the inner object and array, Contains, typed reads), as C# 14 extension members over the NuGet LitJson 0.19 package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using LitJson;

// In the global namespace, so that files naming LitJson.JsonData in full, without the using, reach these members too.
public static class JsonDataExtensions
{
    static Func<JsonData> factory;

    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "inst_object")]
    static extern ref IDictionary<string, JsonData> InstObject(JsonData data);

    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "inst_array")]
    static extern ref IList<JsonData> InstArray(JsonData data);

    // The node's value as a plain .NET value (null for an object, an array or no value).
    static object Value(JsonData data) => data.GetJsonType() switch
    {
        JsonType.Int => (int)data,
        JsonType.Long => (long)data,
        JsonType.Double => (double)data,
        JsonType.Boolean => (bool)data,
        JsonType.String => (string)data,
        _ => null,
    };

    extension(JsonData)
    {
        // New nodes come from this factory once set (MiniPool.JsonDataPool hands its Pop in).
        public static void SetFactoryCall(Func<JsonData> call) => factory = call;

        public static JsonData New() => factory != null ? factory() : new JsonData();
    }

    extension(JsonData data)
    {
        public IDictionary<string, JsonData> Inst_Object => InstObject(data);

        public IList<JsonData> Inst_Array => InstArray(data);

        public bool Contains(string key) => data.IsObject && data.ContainsKey(key);

        // Numbers convert, strings are parsed (a non-numeric string throws FormatException).
        public int ToInt32() => Convert.ToInt32(Value(data), CultureInfo.InvariantCulture);

        public long ToLong() => Convert.ToInt64(Value(data), CultureInfo.InvariantCulture);

        public float ToFloat() => Convert.ToSingle(Value(data), CultureInfo.InvariantCulture);

        public bool ToBool() => Convert.ToBoolean(Value(data), CultureInfo.InvariantCulture);
    }
}
