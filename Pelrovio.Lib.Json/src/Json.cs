using Newtonsoft.Json;
using Pelrovio.Lib.Trace;
using System;

namespace Pelrovio.Lib.Json
{
    /// <summary>
    /// Every member catches all exceptions, so callers must check for null or default results.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Deserializes a json string to the provided type in a type safe way.
        /// </summary>
        /// <typeparam name="T">The type of the result object.</typeparam>
        /// <param name="objectData">The json to parse.</param>
        /// <returns>An instance of type T with values set according to the json content.</returns>
        public static T FromJson<T>(string objectData, out string exceptionMessage)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<T>(objectData, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
                // Cleared on success so callers can test the message for emptiness instead of
                // checking the result, which may itself be null.
                exceptionMessage = string.Empty;
                return result;
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
                // A null input is logged as the text "NULL"; the whole input string goes into the
                // trace, so large payloads make large log entries.
                Tracer.TraceError("Unable to deserialize [{0}] from [{1}]-->[{2}]", typeof(T), objectData ?? "NULL", ex.Message);
                // Callers get null for reference types and zero values for structs, so a failed
                // parse of a value type cannot be told apart from real zeros without the message.
                return default(T);
            }
        }


        public static T FromJson<T>(string objectData)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<T>(objectData, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });              
                return result;
            }
            catch (Exception ex)
            {                
                Tracer.TraceError("Unable to deserialize [{0}] from [{1}]-->[{2}]", typeof(T), objectData ?? "NULL", ex.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Serializes a given object to json.
        /// </summary>
        /// <typeparam name="T">The type of the object to serialize.</typeparam>
        /// <param name="objectToConvert">The object to convert to json.</param>
        /// <param name="converter">An optional json converter.</param>
        /// <returns>A json string representing the given object or null, when the object could not be serialized.</returns>
        public static string ToJson<T>(this T objectToConvert, JsonConverter converter=null)
        {
            try
            {
                // Only the default path ignores null members; when a converter is given it is the
                // sole setting, so null properties are written out as "null".
                return converter==null?JsonConvert.SerializeObject(objectToConvert, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore })
                    : JsonConvert.SerializeObject(objectToConvert, Formatting.None, converter);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "Error converting to json");
            }
            // Null signals failure; the exception is traced and never rethrown.
            return null;
        }

        public static string ToJsonPretty<T>(this T objectToConvert)
        {
            try
            {
                return JsonConvert.SerializeObject(objectToConvert, Formatting.Indented, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "Error converting to json");
            }
            return null;
        }
        public static string ToJsonPretty<T>(this T objectToConvert,JsonConverter converter)
        {
            try
            {
                // The converter replaces the settings object, so nulls are written here, unlike
                // the one-argument overload.
                return JsonConvert.SerializeObject(objectToConvert, Formatting.Indented, converter);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "Error converting to json");
            }
            return null;
        }
    }
}
