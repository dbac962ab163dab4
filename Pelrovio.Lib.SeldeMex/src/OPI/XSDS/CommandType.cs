using System;
using System.Xml.Serialization;

namespace OPI.XSDS
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum CommandType {
        /// <remarks/>
        GetDecimals,
        /// <remarks/>
        GetChar,
        /// <remarks/>
        GetMenu,
        /// <remarks/>
        GetAmount,
        /// <remarks/>
        GetConfirmation,
        /// <remarks/>
        GetAnyKey,
        /// <remarks/>
        CheckPIN,
        /// <remarks/>
        ProcessPIN,
        /// <remarks/>
        RequestCard,
        /// <remarks/>
        RequestTypeCard,
        /// <remarks/>
        ReadCard,
        /// <remarks/>
        TransferData,
        /// <remarks/>
        ValidateMAC,
        /// <remarks/>
        CalculateMAC,
        /// <remarks/>
        UpdateKeys,
        /// <remarks/>
        Other,
    }
}
