namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseGetFastData {
    
    private DeviceResponseGetFastDataResult resultField;
    
    private DeviceResponseGetFastDataReadingType readingTypeField;
    
    private bool readingTypeFieldSpecified;
    
    private string track2Field;
    
    private int pointsField;
    
    private bool pointsFieldSpecified;
    
    private int balanceVersionField;
    
    private bool balanceVersionFieldSpecified;
    
    private int dailyPointsField;
    
    private bool dailyPointsFieldSpecified;
    
    private int paymentCardTypeField;
    
    private bool paymentCardTypeFieldSpecified;
    
    private string paymentCardNoField;
    
    /// <remarks/>
    public DeviceResponseGetFastDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public DeviceResponseGetFastDataReadingType ReadingType {
      get {
        return this.readingTypeField;
      }
      set {
        this.readingTypeField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ReadingTypeSpecified {
      get {
        return this.readingTypeFieldSpecified;
      }
      set {
        this.readingTypeFieldSpecified = value;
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
    public int Points {
      get {
        return this.pointsField;
      }
      set {
        this.pointsField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PointsSpecified {
      get {
        return this.pointsFieldSpecified;
      }
      set {
        this.pointsFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int BalanceVersion {
      get {
        return this.balanceVersionField;
      }
      set {
        this.balanceVersionField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BalanceVersionSpecified {
      get {
        return this.balanceVersionFieldSpecified;
      }
      set {
        this.balanceVersionFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int DailyPoints {
      get {
        return this.dailyPointsField;
      }
      set {
        this.dailyPointsField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DailyPointsSpecified {
      get {
        return this.dailyPointsFieldSpecified;
      }
      set {
        this.dailyPointsFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int PaymentCardType {
      get {
        return this.paymentCardTypeField;
      }
      set {
        this.paymentCardTypeField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PaymentCardTypeSpecified {
      get {
        return this.paymentCardTypeFieldSpecified;
      }
      set {
        this.paymentCardTypeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public string PaymentCardNo {
      get {
        return this.paymentCardNoField;
      }
      set {
        this.paymentCardNoField = value;
      }
    }
  }

}
