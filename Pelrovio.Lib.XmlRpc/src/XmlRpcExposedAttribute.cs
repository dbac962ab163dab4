using System;

namespace Pelrovio.Lib.XmlRpc
{
    /// <summary>
    /// Marks the methods an XmlRpcServer makes callable as "objectName.Method".
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class XmlRpcExposedAttribute : Attribute
    {
    }
}
