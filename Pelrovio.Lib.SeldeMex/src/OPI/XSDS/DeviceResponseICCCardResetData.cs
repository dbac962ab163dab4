namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseICCCardResetData {
    
    private DeviceResponseICCCardResetDataResult resultField;
    
    private string aTRField;
    
    /// <remarks/>
    public DeviceResponseICCCardResetDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string ATR {
      get {
        return this.aTRField;
      }
      set {
        this.aTRField = value;
      }
    }
  }

}
