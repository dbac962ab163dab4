using System;
using System.Xml.Serialization;

namespace OPI.XSDS
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum DeviceRequestType {
        /// <remarks/>
        Input,
        /// <remarks/>
        Output,
        /// <remarks/>
        SecureInput,
        /// <remarks/>
        SecureOutput,
        /// <remarks/>
        AbortInput,
        /// <remarks/>
        AbortOutput,
        /// <remarks/>
        Event,
        /// <remarks/>
        RepeatLastMessage,
        /// <remarks/>
        GetTerminalStatus,
        /// <remarks/>
        GenerateMAC,
        /// <remarks/>
        ValidateMAC,
        /// <remarks/>
        CheckCardPresence,
        /// <remarks/>
        ICCCardCommand,
        /// <remarks/>
        ICCCardReset,
        /// <remarks/>
        GetMagneticCardData,
        /// <remarks/>
        GetPinBlock,
        /// <remarks/>
        GetKeyboardString,
        /// <remarks/>
        GetFastData,
        /// <remarks/>
        SaveFastData,
        /// <remarks/>
        SIBSPreAuthorization,
        /// <remarks/>
        SIBSPreAuthorizationPurchase,
        /// <remarks/>
        SIBSOpenPeriod,
        /// <remarks/>
        SIBSClosePeriod,
        /// <remarks/>
        SIBSCheckPeriodState,
        /// <remarks/>
        NewTransaction,
        /// <remarks/>
        GetSecurityInfo,
        /// <remarks/>
        CleanDisplay,
        /// <remarks/>
        GalpFrotaOpenShift,
    }
}
