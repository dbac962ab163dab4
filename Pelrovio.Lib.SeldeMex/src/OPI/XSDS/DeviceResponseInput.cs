namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseInput {
    
    private byte[][] secureDataField;
    
    private InputValueType inputValueField;
    
    private DeviceType inDeviceTargetField;
    
    private RequestResultType inResultField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Hex", DataType="hexBinary", IsNullable=false)]
    public byte[][] SecureData {
      get {
        return this.secureDataField;
      }
      set {
        this.secureDataField = value;
      }
    }
    
    /// <remarks/>
    public InputValueType InputValue {
      get {
        return this.inputValueField;
      }
      set {
        this.inputValueField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public DeviceType InDeviceTarget {
      get {
        return this.inDeviceTargetField;
      }
      set {
        this.inDeviceTargetField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public RequestResultType InResult {
      get {
        return this.inResultField;
      }
      set {
        this.inResultField = value;
      }
    }
  }

}
