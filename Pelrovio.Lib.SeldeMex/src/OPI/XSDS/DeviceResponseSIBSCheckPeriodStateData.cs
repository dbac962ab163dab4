namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseSIBSCheckPeriodStateData {
    
    private DeviceResponseSIBSCheckPeriodStateDataResult resultField;
    
    private string tPAField;
    
    private string periodNumberField;
    
    private DeviceResponseSIBSCheckPeriodStateDataPeriodState periodStateField;
    
    private bool periodStateFieldSpecified;
    
    private string sIBSErrorDescriptionField;
    
    /// <remarks/>
    public DeviceResponseSIBSCheckPeriodStateDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string TPA {
      get {
        return this.tPAField;
      }
      set {
        this.tPAField = value;
      }
    }
    
    /// <remarks/>
    public string PeriodNumber {
      get {
        return this.periodNumberField;
      }
      set {
        this.periodNumberField = value;
      }
    }
    
    /// <remarks/>
    public DeviceResponseSIBSCheckPeriodStateDataPeriodState PeriodState {
      get {
        return this.periodStateField;
      }
      set {
        this.periodStateField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PeriodStateSpecified {
      get {
        return this.periodStateFieldSpecified;
      }
      set {
        this.periodStateFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public string SIBSErrorDescription {
      get {
        return this.sIBSErrorDescriptionField;
      }
      set {
        this.sIBSErrorDescriptionField = value;
      }
    }
  }

}
