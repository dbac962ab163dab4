namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseOutput {
    
    private DeviceType outDeviceTargetField;
    
    private RequestResultType outResultField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public DeviceType OutDeviceTarget {
      get {
        return this.outDeviceTargetField;
      }
      set {
        this.outDeviceTargetField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public RequestResultType OutResult {
      get {
        return this.outResultField;
      }
      set {
        this.outResultField = value;
      }
    }
  }

}
