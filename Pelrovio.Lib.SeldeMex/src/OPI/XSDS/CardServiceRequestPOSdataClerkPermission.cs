using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace OPI.XSDS
{
    /// <remarks/>
    [ComVisible(true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum CardServiceRequestPOSdataClerkPermission {
        /// <remarks/>
        Low,
        /// <remarks/>
        Medium,
        /// <remarks/>
        High,
    }
}
