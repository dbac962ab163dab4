namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseGetMagneticCardData {
    
    private DeviceResponseGetMagneticCardDataResult resultField;
    
    private string track1Field;
    
    private string track2Field;
    
    private string track3Field;
    
    /// <remarks/>
    public DeviceResponseGetMagneticCardDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string Track1 {
      get {
        return this.track1Field;
      }
      set {
        this.track1Field = value;
      }
    }
    
    /// <remarks/>
    public string Track2 {
      get {
        return this.track2Field;
      }
      set {
        this.track2Field = value;
      }
    }
    
    /// <remarks/>
    public string Track3 {
      get {
        return this.track3Field;
      }
      set {
        this.track3Field = value;
      }
    }
  }

}
