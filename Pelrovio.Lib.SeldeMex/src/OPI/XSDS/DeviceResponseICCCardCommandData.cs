namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseICCCardCommandData {
    
    private DeviceResponseICCCardCommandDataResult resultField;
    
    private string sW1Field;
    
    private string sW2Field;
    
    private string responseLengthField;
    
    private string responseField;
    
    /// <remarks/>
    public DeviceResponseICCCardCommandDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string SW1 {
      get {
        return this.sW1Field;
      }
      set {
        this.sW1Field = value;
      }
    }
    
    /// <remarks/>
    public string SW2 {
      get {
        return this.sW2Field;
      }
      set {
        this.sW2Field = value;
      }
    }
    
    /// <remarks/>
    public string ResponseLength {
      get {
        return this.responseLengthField;
      }
      set {
        this.responseLengthField = value;
      }
    }
    
    /// <remarks/>
    public string Response {
      get {
        return this.responseField;
      }
      set {
        this.responseField = value;
      }
    }
  }

}
