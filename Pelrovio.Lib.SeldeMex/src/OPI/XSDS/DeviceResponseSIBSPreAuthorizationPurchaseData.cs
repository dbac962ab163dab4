namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseSIBSPreAuthorizationPurchaseData {
    
    private DeviceResponseSIBSPreAuthorizationPurchaseDataResult resultField;
    
    private string tPAField;
    
    private string periodNumberField;
    
    private string transactionNumberField;
    
    private string transactionDateField;
    
    private string transactionTimeField;
    
    private decimal amountAuthorizedField;
    
    private bool amountAuthorizedFieldSpecified;
    
    private string[] sIBSTicketLinesCollectionField;
    
    /// <remarks/>
    public DeviceResponseSIBSPreAuthorizationPurchaseDataResult Result {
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
    public string TransactionNumber {
      get {
        return this.transactionNumberField;
      }
      set {
        this.transactionNumberField = value;
      }
    }
    
    /// <remarks/>
    public string TransactionDate {
      get {
        return this.transactionDateField;
      }
      set {
        this.transactionDateField = value;
      }
    }
    
    /// <remarks/>
    public string TransactionTime {
      get {
        return this.transactionTimeField;
      }
      set {
        this.transactionTimeField = value;
      }
    }
    
    /// <remarks/>
    public decimal AmountAuthorized {
      get {
        return this.amountAuthorizedField;
      }
      set {
        this.amountAuthorizedField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AmountAuthorizedSpecified {
      get {
        return this.amountAuthorizedFieldSpecified;
      }
      set {
        this.amountAuthorizedFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("SIBSTicketLine", IsNullable=false)]
    public string[] SIBSTicketLinesCollection {
      get {
        return this.sIBSTicketLinesCollectionField;
      }
      set {
        this.sIBSTicketLinesCollectionField = value;
      }
    }
  }

}
