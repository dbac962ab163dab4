namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseSIBSClosePeriodDataSIBSClosePeriodBlock {
    
    private string descriptionField;
    
    private string operationsNumberField;
    
    private decimal totalAmountField;
    
    /// <remarks/>
    public string Description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
      }
    }
    
    /// <remarks/>
    public string OperationsNumber {
      get {
        return this.operationsNumberField;
      }
      set {
        this.operationsNumberField = value;
      }
    }
    
    /// <remarks/>
    public decimal TotalAmount {
      get {
        return this.totalAmountField;
      }
      set {
        this.totalAmountField = value;
      }
    }
  }

}
