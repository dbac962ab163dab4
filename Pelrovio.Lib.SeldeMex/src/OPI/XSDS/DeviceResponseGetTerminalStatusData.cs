namespace OPI.XSDS
{

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.nrf-arts.org/IXRetail/namespace")]
  public partial class DeviceResponseGetTerminalStatusData {
    
    private DeviceResponseGetTerminalStatusDataResult resultField;
    
    private string softwareVersionField;
    
    private DeviceResponseGetTerminalStatusDataConfiguration configurationField;
    
    private bool configurationFieldSpecified;
    
    private DeviceResponseGetTerminalStatusDataLanguage languageField;
    
    private bool languageFieldSpecified;
    
    private string serialNumberField;
    
    private string parametersVersionField;
    
    private string keysVersionField;
    
    /// <remarks/>
    public DeviceResponseGetTerminalStatusDataResult Result {
      get {
        return this.resultField;
      }
      set {
        this.resultField = value;
      }
    }
    
    /// <remarks/>
    public string SoftwareVersion {
      get {
        return this.softwareVersionField;
      }
      set {
        this.softwareVersionField = value;
      }
    }
    
    /// <remarks/>
    public DeviceResponseGetTerminalStatusDataConfiguration Configuration {
      get {
        return this.configurationField;
      }
      set {
        this.configurationField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ConfigurationSpecified {
      get {
        return this.configurationFieldSpecified;
      }
      set {
        this.configurationFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public DeviceResponseGetTerminalStatusDataLanguage Language {
      get {
        return this.languageField;
      }
      set {
        this.languageField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LanguageSpecified {
      get {
        return this.languageFieldSpecified;
      }
      set {
        this.languageFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public string SerialNumber {
      get {
        return this.serialNumberField;
      }
      set {
        this.serialNumberField = value;
      }
    }
    
    /// <remarks/>
    public string ParametersVersion {
      get {
        return this.parametersVersionField;
      }
      set {
        this.parametersVersionField = value;
      }
    }
    
    /// <remarks/>
    public string KeysVersion {
      get {
        return this.keysVersionField;
      }
      set {
        this.keysVersionField = value;
      }
    }
  }

}
