/*
 * Carries the code and text of an XML-RPC fault and keeps both across binary serialization. The
 * public constructor formats them into the exception message. GetObjectData stores them under
 * their property names, and the protected constructor reads them back by those same names.
 */
using System;
using System.Runtime.Serialization;

namespace Pelrovio.Lib.XmlRpc
{
    /// <summary>
    /// A fault response of the remote side.
    /// </summary>
    [Serializable]
    public class XmlRpcFaultException : Exception
    {
        public int FaultCode { get; }

        public string FaultString { get; }

        public XmlRpcFaultException(int faultCode, string faultString)
            : base(string.Format("XML-RPC fault {0}: {1}", faultCode, faultString))
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        protected XmlRpcFaultException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These names must match the ones GetObjectData writes, or deserialization cannot find
            // the values.
            FaultCode = info.GetInt32(nameof(FaultCode));
            FaultString = info.GetString(nameof(FaultString));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(FaultCode), FaultCode);
            info.AddValue(nameof(FaultString), FaultString);
        }
    }
}
