using System;
using System.Xml.Serialization;

namespace OPI.XSDS
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum AgentOnlineType {

        /// <remarks/>
        MobilePhonePrepaid,
    }
}
