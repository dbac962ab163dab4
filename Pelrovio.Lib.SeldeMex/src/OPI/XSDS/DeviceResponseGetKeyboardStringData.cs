namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseGetKeyboardStringData {
    
    private DeviceResponseGetKeyboardStringDataResult resultField;
    
    private string numberOfKeysField;
    
    private string keysField;
    
    /// <remarks/>
    public DeviceResponseGetKeyboardStringDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string NumberOfKeys {
      get {
        return this.numberOfKeysField;
      }
      set {
        this.numberOfKeysField = value;
      }
    }
    
    /// <remarks/>
    public string Keys {
      get {
        return this.keysField;
      }
      set {
        this.keysField = value;
      }
    }
  }

}
