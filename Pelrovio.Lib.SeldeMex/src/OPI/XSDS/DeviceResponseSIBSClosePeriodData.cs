namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseSIBSClosePeriodData {
    
    private DeviceResponseSIBSClosePeriodDataResult resultField;
    
    private string tPAField;
    
    private string periodNumberField;
    
    private DeviceResponseSIBSClosePeriodDataPeriodState periodStateField;
    
    private bool periodStateFieldSpecified;
    
    private string transactionNumberField;
    
    private DeviceResponseSIBSClosePeriodDataSIBSClosePeriodBlock[] sIBSClosePeriodBlockField;
    
    private string sIBSErrorDescriptionField;
    
    /// <remarks/>
    public DeviceResponseSIBSClosePeriodDataResult Result {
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
    public DeviceResponseSIBSClosePeriodDataPeriodState PeriodState {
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
    public string TransactionNumber {
      get {
        return this.transactionNumberField;
      }
      set {
        this.transactionNumberField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SIBSClosePeriodBlock")]
    public DeviceResponseSIBSClosePeriodDataSIBSClosePeriodBlock[] SIBSClosePeriodBlock {
      get {
        return this.sIBSClosePeriodBlockField;
      }
      set {
        this.sIBSClosePeriodBlockField = value;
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
