namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class InputValueType {
    
    private CardTrack track1Field;
    
    private CardTrack track2Field;
    
    private CardTrack track3Field;
    
    private byte[][] iCCField;
    
    private string barcodeField;
    
    private bool inBooleanField;
    
    private bool inBooleanFieldSpecified;
    
    private decimal inNumberField;
    
    private bool inNumberFieldSpecified;
    
    private string inStringField;
    
    private string cardPANField;
    
    private string startDateField;
    
    private string endDateField;
    
    /// <remarks/>
    public CardTrack Track1 {
      get {
        return this.track1Field;
      }
      set {
        this.track1Field = value;
      }
    }
    
    /// <remarks/>
    public CardTrack Track2 {
      get {
        return this.track2Field;
      }
      set {
        this.track2Field = value;
      }
    }
    
    /// <remarks/>
    public CardTrack Track3 {
      get {
        return this.track3Field;
      }
      set {
        this.track3Field = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Hex", DataType="hexBinary", IsNullable=false)]
    public byte[][] ICC {
      get {
        return this.iCCField;
      }
      set {
        this.iCCField = value;
      }
    }
    
    /// <remarks/>
    public string Barcode {
      get {
        return this.barcodeField;
      }
      set {
        this.barcodeField = value;
      }
    }
    
    /// <remarks/>
    public bool InBoolean {
      get {
        return this.inBooleanField;
      }
      set {
        this.inBooleanField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool InBooleanSpecified {
      get {
        return this.inBooleanFieldSpecified;
      }
      set {
        this.inBooleanFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public decimal InNumber {
      get {
        return this.inNumberField;
      }
      set {
        this.inNumberField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool InNumberSpecified {
      get {
        return this.inNumberFieldSpecified;
      }
      set {
        this.inNumberFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public string InString {
      get {
        return this.inStringField;
      }
      set {
        this.inStringField = value;
      }
    }
    
    /// <remarks/>
    public string CardPAN {
      get {
        return this.cardPANField;
      }
      set {
        this.cardPANField = value;
      }
    }
    
    /// <remarks/>
    public string StartDate {
      get {
        return this.startDateField;
      }
      set {
        this.startDateField = value;
      }
    }
    
    /// <remarks/>
    public string EndDate {
      get {
        return this.endDateField;
      }
      set {
        this.endDateField = value;
      }
    }
  }

}
