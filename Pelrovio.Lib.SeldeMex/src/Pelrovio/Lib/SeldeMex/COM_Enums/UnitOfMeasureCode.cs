using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    /// <summary>
    /// UnitOfMeasureCode is an enumeration denoting unit of measure (UOM) codes which are supported by the system.
    /// </summary>
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    [Guid("F3DEAA9F-C638-40A1-A258-5D2285C608D5")]
    [ComVisibleAttribute(true)]
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum UnitOfMeasureCode
    {
///<summary> Each </summary>
		EA, ///<summary> first order of troy or apothecaries fluid ounce</summary>
		FOT, ///<summary> pint (0.4732 liter)</summary>
		GLI, ///<summary> gallon (UK) (4.5434 liters)</summary>
		GLL, ///<summary> gram </summary>
		GRM, ///<summary> inch (2,54 cm.)</summary>
		INH, ///<summary> kilogram </summary>
		KGM, ///<summary> pound (0.4536 kilogram)</summary>
		LBR, ///<summary> metre </summary>
		MTR, ///<summary> centimetre </summary>
		CM, ///<summary> litre </summary>
		LTR, ///<summary> centilitre </summary>
		CL, ///<summary> litre </summary>
		L, ///<summary>
		/// Unit - only used with normalized volume and mass
		/// OR any other Unit code that is not in list above.
		/// </summary>
		U
    }
}
