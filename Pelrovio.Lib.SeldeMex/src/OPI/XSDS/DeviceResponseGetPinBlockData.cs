namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseGetPinBlockData {
    
    private DeviceResponseGetPinBlockDataResult resultField;
    
    private string pinBlockField;
    
    private string kSNField;
    
    /// <remarks/>
    public DeviceResponseGetPinBlockDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string PinBlock {
      get {
        return this.pinBlockField;
      }
      set {
        this.pinBlockField = value;
      }
    }
    
    /// <remarks/>
    public string KSN {
      get {
        return this.kSNField;
      }
      set {
        this.kSNField = value;
      }
    }
  }

}
