using System;
using System.Xml.Serialization;

namespace OPI.XSDS
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum ColorType {
        /// <remarks/>
        White,
        /// <remarks/>
        Black,
        /// <remarks/>
        Red,
        /// <remarks/>
        Green,
        /// <remarks/>
        Yellow,
        /// <remarks/>
        Blue,
        /// <remarks/>
        Grey,
        /// <remarks/>
        Brown,
    }
}
