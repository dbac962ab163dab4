/*
 * Builds XML-RPC call, response and fault documents as UTF-8 bytes, and parses responses and
 * parameter lists back into CLR values. ToValue and ToTyped map a value to its typed element,
 * recursing through dictionaries and lists. FromValue does the reverse, so structs come back as
 * Hashtable and arrays as ArrayList. ReadResponse turns a fault element into a thrown
 * XmlRpcFaultException instead of returning it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Pelrovio.Lib.XmlRpc
{
    /// <summary>
    /// Writes and reads XML-RPC documents: int, bool, string, double, DateTime, byte[], Hashtable
    /// (struct) and lists (array).
    /// </summary>
    internal static class XmlRpcSerializer
    {
        /// <summary>
        /// The format has eight date digits, a literal T and HH:mm:ss, with no zone or fraction, so
        /// milliseconds and DateTime.Kind do not survive a round trip.
        /// </summary>
        private const string DateFormat = "yyyyMMdd'T'HH':'mm':'ss";

        public static byte[] MethodCall(string methodName, object[] args)
        {
            return Write(new XElement("methodCall", new XElement("methodName", methodName), Params(args)));
        }

        public static byte[] Response(object result)
        {
            return Write(new XElement("methodResponse", Params(new[] { result })));
        }

        public static byte[] Fault(int faultCode, string faultString)
        {
            var fault = new Hashtable { ["faultCode"] = faultCode, ["faultString"] = faultString };
            return Write(new XElement("methodResponse", new XElement("fault", ToValue(fault))));
        }

        /// <summary>
        /// Reads the value of a methodResponse; a fault is thrown as XmlRpcFaultException.
        /// </summary>
        public static object ReadResponse(Stream stream)
        {
            var root = XDocument.Load(stream, LoadOptions.PreserveWhitespace).Root;
            var fault = root.Element("fault");
            if (fault != null)
            {
                // A fault whose value is not a struct yields an empty table; Convert.ToInt32(null)
                // then gives code 0, and the fault string is null.
                var faultData = FromValue(fault.Element("value")) as Hashtable ?? new Hashtable();
                throw new XmlRpcFaultException(Convert.ToInt32(faultData["faultCode"]), faultData["faultString"] as string);
            }

            // Only the first param is the result; a response without params returns null.
            return ReadParams(root).FirstOrDefault();
        }

        public static object[] ReadParams(XElement root)
        {
            var parameters = root.Element("params");
            return parameters == null
                ? new object[0]
                : parameters.Elements("param").Select(p => FromValue(p.Element("value"))).ToArray();
        }

        public static object ConvertTo(object value, Type type)
        {
            // Null, void and values already of the target type pass through. Everything else goes
            // through Convert.ChangeType, so an int 5 requested as long becomes 5L, while a
            // Hashtable requested as string throws InvalidCastException.
            if (value == null || type == typeof(void) || type.IsInstanceOfType(value))
            {
                return value;
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static XElement Params(object[] args)
        {
            return new XElement("params", (args ?? new object[0]).Select(a => new XElement("param", ToValue(a))));
        }

        private static XElement ToValue(object value)
        {
            return new XElement("value", ToTyped(value));
        }

        private static XElement ToTyped(object value)
        {
            switch (value)
            {
                case null:
                    return new XElement("nil");
                // Only int maps to i4; long, decimal, float and other unlisted types reach the
                // default case and throw.
                case int i:
                    return new XElement("i4", i.ToString(CultureInfo.InvariantCulture));
                case bool b:
                    return new XElement("boolean", b ? "1" : "0");
                case string s:
                    return new XElement("string", s);
                case double d:
                    // The "R" format keeps enough digits for the double to parse back to the same
                    // value.
                    return new XElement("double", d.ToString("R", CultureInfo.InvariantCulture));
                case DateTime t:
                    return new XElement("dateTime.iso8601", t.ToString(DateFormat, CultureInfo.InvariantCulture));
                // This case must stay before IList, because a byte array also implements IList and
                // would otherwise be written as an array of values.
                case byte[] bytes:
                    return new XElement("base64", Convert.ToBase64String(bytes));
                // Keys are written through ToString, so a non-string key arrives at the other side
                // as a string name.
                case IDictionary dictionary:
                    // Null members are left out.
                    return new XElement("struct", dictionary.Keys.Cast<object>()
                        .Where(k => dictionary[k] != null)
                        .Select(k => new XElement("member", new XElement("name", k.ToString()), ToValue(dictionary[k]))));
                case IList list:
                    return new XElement("array", new XElement("data", list.Cast<object>().Select(ToValue)));
                default:
                    throw new ArgumentException("Type not supported by XML-RPC: " + value.GetType());
            }
        }

        private static object FromValue(XElement value)
        {
            // Only the first child element decides the type; whitespace text around it is not an
            // element and is skipped.
            var typed = value.Elements().FirstOrDefault();
            if (typed == null)
            {
                // An untyped value is a string.
                return value.Value;
            }

            switch (typed.Name.LocalName)
            {
                case "i4":
                case "int":
                    // Numeric and other scalar texts are trimmed because whitespace is preserved
                    // on load; string values are returned untrimmed.
                    return int.Parse(typed.Value.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    return typed.Value.Trim() == "1";
                case "string":
                    return typed.Value;
                case "double":
                    return double.Parse(typed.Value.Trim(), CultureInfo.InvariantCulture);
                case "dateTime.iso8601":
                    return DateTime.ParseExact(typed.Value.Trim(), DateFormat, CultureInfo.InvariantCulture);
                case "base64":
                    return Convert.FromBase64String(typed.Value.Trim());
                case "struct":
                    var table = new Hashtable();
                    foreach (var member in typed.Elements("member"))
                    {
                        // A repeated member name overwrites the earlier value.
                        table[member.Element("name").Value] = FromValue(member.Element("value"));
                    }
                    return table;
                case "array":
                    // Nested values go through FromValue again, so an array of structs becomes an
                    // ArrayList of Hashtables.
                    return new ArrayList(typed.Element("data").Elements("value").Select(FromValue).ToArray());
                case "nil":
                    return null;
                default:
                    throw new FormatException("Unknown XML-RPC type " + typed.Name.LocalName);
            }
        }

        private static byte[] Write(XElement root)
        {
            // Entitized new lines keep "\r\n" in strings as sent.
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), NewLineHandling = NewLineHandling.Entitize };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    new XDocument(root).Save(writer);
                }
                // The writer is disposed before ToArray, which flushes it so the bytes are
                // complete; UTF8Encoding(false) writes no byte-order mark.
                return stream.ToArray();
            }
        }
    }
}
