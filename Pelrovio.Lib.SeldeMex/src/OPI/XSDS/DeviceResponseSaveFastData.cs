namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseSaveFastData {
    
    private DeviceResponseSaveFastDataResult resultField;
    
    /// <remarks/>
    public DeviceResponseSaveFastDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
  }

}
