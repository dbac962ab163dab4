using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    /// <summary>
    /// CurrencyCode is an enumeration denoting currencies which are supported by the system. It is based on ISO 4217.
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    [Guid("A393157B-E852-4BB4-96C2-B0D9FC2F2FBA")]
    [ComVisibleAttribute(true)]
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CurrencyCode
    {
/// <summary> Andorran Peseta </summary> 
		ADP, 
/// <summary> UAE Dirham </summary> 
		AED, 
/// <summary> Afghani </summary> 
		AFA, 
/// <summary> Lek </summary> 
		ALL, 
/// <summary> Armenian Dram </summary> 
		AMD, 
/// <summary> Netherlands Antillian Guilder </summary> 
		ANG, 
/// <summary> Kwanza </summary> 
		AOA, 
/// <summary> Argentine Peso </summary> 
		ARS, 
/// <summary> Schilling </summary> 
		ATS, 
/// <summary> Australian Dollar </summary> 
		AUD, 
/// <summary> Aruban Gulder </summary> 
		AWG, 
/// <summary> Azerbaijanian Manat </summary> 
		AZM, 
/// <summary> Convertible Marks </summary> 
		BAM, 
/// <summary> Barbados Dollar </summary> 
		BBD, 
/// <summary> Taka </summary> 
		BDT, 
/// <summary> Belgian Franc </summary> 
		BEF, 
/// <summary> Bulgarian Lev </summary> 
		BGL, 
/// <summary> Bulgarian Lev </summary> 
		BGN, 
/// <summary> Bahraini Dinar </summary> 
		BHD, 
/// <summary> Burundi Franc </summary> 
		BIF, 
/// <summary> Bermudian Dollar </summary> 
		BMD, 
/// <summary> Brunei Dollar </summary> 
		BND, 
/// <summary> Boliviano </summary> 
		BOB, 
/// <summary> Bolivian Mvdol (Fondos) </summary> 
		BOV, 
/// <summary> Brazilian Real </summary> 
		BRL, 
/// <summary> Bahamian Dollar </summary> 
		BSD, 
/// <summary> Ngultrum </summary> 
		BTN, 
/// <summary> Pula </summary> 
		BWP, 
/// <summary> Belarussian Ruble </summary> 
		BYR, 
/// <summary> Belize Dollar </summary> 
		BZD, 
/// <summary> Canadian Dollar </summary> 
		CAD, 
/// <summary> Congolese Franc </summary> 
		CDF, 
/// <summary> Swiss Franc </summary> 
		CHF, 
/// <summary> Chilean Unidades de formento </summary> 
		CLF, 
/// <summary> Chilean Peso </summary> 
		CLP, 
/// <summary> Yuan Renminbi </summary> 
		CNY, 
/// <summary> Colombian Peso </summary> 
		COP, 
/// <summary> Costa Rican Colon </summary> 
		CRC, 
/// <summary> Cuban Peso </summary> 
		CUP, 
/// <summary> Cape Verde Escudo </summary> 
		CVE, 
/// <summary> Cyprus Pound </summary> 
		CYP, 
/// <summary> Czech Koruna </summary> 
		CZK, 
/// <summary> German Mark </summary> 
		DEM, 
/// <summary> Djibouti Franc </summary> 
		DJF, 
/// <summary> Danish Krone </summary> 
		DKK, 
/// <summary> Dominican Peso </summary> 
		DOP, 
/// <summary> Algerian Dinar </summary> 
		DZD, 
/// <summary> Ecuador Sucre </summary> 
		ECS, 
/// <summary> Ecuador Unidad de Valor Constante (UVC) </summary> 
		ECV, 
/// <summary> Kroon </summary> 
		EEK, 
/// <summary> Egyptian Pound </summary> 
		EGP, 
/// <summary> Nakfa </summary> 
		ERN, 
/// <summary> Spanish Peseta </summary> 
		ESP, 
/// <summary> Ethiopian Birr </summary> 
		ETB, 
/// <summary> Euro </summary> 
		EUR, 
/// <summary> Markka </summary> 
		FIM, 
/// <summary> Fiji Dollar </summary> 
		FJD, 
/// <summary> Falkland Islands Pound </summary> 
		FKP, 
/// <summary> French Franc </summary> 
		FRF, 
/// <summary> Pound Sterling </summary> 
		GBP, 
/// <summary> Lari </summary> 
		GEL, 
/// <summary> Cedi </summary> 
		GHC, 
/// <summary> Gibraltar Pound </summary> 
		GIP, 
/// <summary> Dalasi </summary> 
		GMD, 
/// <summary> Guinea Franc </summary> 
		GNF, 
/// <summary> Drachma </summary> 
		GRD, 
/// <summary> Quetzal </summary> 
		GTQ, 
/// <summary> Guinea-Bissau Peso </summary> 
		GWP, 
/// <summary> Guyana Dollar </summary> 
		GYD, 
/// <summary> Hong Kong Dollar </summary> 
		HKD, 
/// <summary> Lempira </summary> 
		HNL, 
/// <summary> Croatian Kuna </summary> 
		HRK, 
/// <summary> Haitian Gourde </summary> 
		HTG, 
/// <summary> Forint </summary> 
		HUF, 
/// <summary> Rupiah </summary> 
		IDR, 
/// <summary> Irish Punt </summary> 
		IEP, 
/// <summary> New Israeli Sheqel </summary> 
		ILS, 
/// <summary> Indian Rupee </summary> 
		INR, 
/// <summary> Iraqi Dinar </summary> 
		IQD, 
/// <summary> Iranian Rial </summary> 
		IRR, 
/// <summary> Iceland Krona </summary> 
		ISK, 
/// <summary> Italian Lira </summary> 
		ITL, 
/// <summary> Jamaican Dollar </summary> 
		JMD, 
/// <summary> Jordanian Dinar </summary> 
		JOD, 
/// <summary> Japanese Yen </summary> 
		JPY, 
/// <summary> Kenyan Shilling </summary> 
		KES, 
/// <summary> Som </summary> 
		KGS, 
/// <summary> Riel </summary> 
		KHR, 
/// <summary> Comoro Franc </summary> 
		KMF, 
/// <summary> North Korean Won </summary> 
		KPW, 
/// <summary> Won </summary> 
		KRW, 
/// <summary> Kuwaiti Dinar </summary> 
		KWD, 
/// <summary> Cayman Islands Dollar </summary> 
		KYD, 
/// <summary> Tenge </summary> 
		KZT, 
/// <summary> Kip </summary> 
		LAK, 
/// <summary> Lebanese Pound </summary> 
		LBP, 
/// <summary> Sri Lanka Rupee </summary> 
		LKR, 
/// <summary> Liberian Dollar </summary> 
		LRD, 
/// <summary> Maloti </summary> 
		LSL, 
/// <summary> Lithuanian Litas </summary> 
		LTL, 
/// <summary> Luxembourg Franc </summary> 
		LUF, 
/// <summary> Latvian Lats </summary> 
		LVL, 
/// <summary> Libyan Dinar </summary> 
		LYD, 
/// <summary> Moroccan Dirham </summary> 
		MAD, 
/// <summary> Moldovan Leu </summary> 
		MDL, 
/// <summary> Malagasy Franc </summary> 
		MGF, 
/// <summary> The Former Yugoslav Republic of Macedonia Denar </summary> 
		MKD, 
/// <summary> Kyat </summary> 
		MMK, 
/// <summary> Tugrik </summary> 
		MNT, 
/// <summary> Pataca </summary> 
		MOP, 
/// <summary> Ouguiya </summary> 
		MRO, 
/// <summary> Maltese Lira </summary> 
		MT, 
/// <summary> Maltese Lira </summary> 
		MTL, 
/// <summary> Mauritius Rupee </summary> 
		MUR, 
/// <summary> Rufiyaa </summary> 
		MVR, 
/// <summary> Malawi Kwacha </summary> 
		MWK, 
/// <summary> Mexican Peso </summary> 
		MXN, 
/// <summary> Mexican Unidad de Inversion (UDI) </summary> 
		MXV, 
/// <summary> Malaysian Ringgit </summary> 
		MYR, 
/// <summary> Mozambique Metical </summary> 
		MZM, 
/// <summary> Namibian Dollar </summary> 
		NAD, 
/// <summary> Naira </summary> 
		NGN, 
/// <summary> Cordoba Oro </summary> 
		NIO, 
/// <summary> Netherlands Guilder </summary> 
		NLG, 
/// <summary> Norwegian Krone </summary> 
		NOK, 
/// <summary> Nepalese Rupee </summary> 
		NPR, 
/// <summary> New Zealand Dollar </summary> 
		NZD, 
/// <summary> Rial Omani </summary> 
		OMR, 
/// <summary> Balboa </summary> 
		PAB, 
/// <summary> Nuevo Sol </summary> 
		PEN, 
/// <summary> Kina </summary> 
		PGK, 
/// <summary> Philippine Peso </summary> 
		PHP, 
/// <summary> Pakistan Rupee </summary> 
		PKR, 
/// <summary> Zloty </summary> 
		PLN, 
/// <summary> Portuguese Escudo </summary> 
		PTE, 
/// <summary> Guarani </summary> 
		PYG, 
/// <summary> Qatari Rial </summary> 
		QAR, 
/// <summary> Old Leu </summary> 
		ROL, 
/// <summary> Russian Ruble </summary> 
		RUB, 
/// <summary> Russian Ruble </summary> 
		RUR, 
/// <summary> Rwanda Franc </summary> 
		RWF, 
/// <summary> Saudi Riyal </summary> 
		SAR, 
/// <summary> Solomon Islands Dollar </summary> 
		SBD, 
/// <summary> Seychelles Rupee </summary> 
		SCR, 
/// <summary> Sudanese Pound </summary> 
		SDD, 
/// <summary> Swedish Krona </summary> 
		SEK, 
/// <summary> Singapore Dollar </summary> 
		SGD, 
/// <summary> Saint Helena Pound </summary> 
		SHP, 
/// <summary> Slovenian Tolar </summary> 
		SIT, 
/// <summary> Slovak Koruna </summary> 
		SKK, 
/// <summary> Leone </summary> 
		SLL, 
/// <summary> Somali Shilling </summary> 
		SOS, 
/// <summary> Suriname Guilder </summary> 
		SRG, 
/// <summary> Dobra </summary> 
		STD, 
/// <summary> El Salvador Colon </summary> 
		SVC, 
/// <summary> Syrian Pound </summary> 
		SYP, 
/// <summary> Lilangeni </summary> 
		SZL, 
/// <summary> Baht </summary> 
		THB, 
/// <summary> Somoni </summary> 
		TJS, 
/// <summary> Manat </summary> 
		TMM, 
/// <summary> Tunisian Dinar </summary> 
		TND, 
/// <summary> Pa’anga </summary> 
		TOP, 
/// <summary> Timor Escudo </summary> 
		TPE, 
/// <summary> Turkish Lira </summary> 
		TRL, 
/// <summary> Trinidad and Tobago Dollar </summary> 
		TTD, 
/// <summary> New Taiwan Dollar </summary> 
		TWD, 
/// <summary> Tanzanian Shilling </summary> 
		TZS, 
/// <summary> Hryvnia </summary> 
		UAH, 
/// <summary> Uganda Shilling </summary> 
		UGX, 
/// <summary> US Dollar </summary> 
		USD, 
/// <summary> US Dollar (Next day) </summary> 
		USN, 
/// <summary> US Dollar (Same day) </summary> 
		USS, 
/// <summary> Peso Uruguayo </summary> 
		UYU, 
/// <summary> Uzbekistan Sum </summary> 
		UZS, 
/// <summary> Venezuelan bolivar </summary> 
		VEB, 
/// <summary> Dong </summary> 
		VND, 
/// <summary> Vatu </summary> 
		VUV, 
/// <summary> Tala </summary> 
		WST, 
/// <summary> CFA Franc BEAC </summary> 
		XAF, 
/// <summary> Silver </summary> 
		XAG, 
/// <summary> Gold </summary> 
		XAU, 
/// <summary> Bond Markets Units European Monetary Unit (E.M.U.-6) </summary> 
		XBA, 
/// <summary> European Unit of Account 9(E.U.A.-9) </summary> 
		XBB, 
/// <summary> European Unit of Account 17(E.U.A.-17) </summary> 
		XBC, 
/// <summary> East Caribbean Dollar </summary> 
		XCD, 
/// <summary> Special Drawing Rights </summary> 
		XDR, 
/// <summary> Gold-Franc </summary> 
		XFO, 
/// <summary> UIC-Franc </summary> 
		XFU, 
/// <summary> CFA Franc BCEAO </summary> 
		XOF, 
/// <summary> Palladium </summary> 
		XPD, 
/// <summary> CFP Franc </summary> 
		XPF, 
/// <summary> Platinum </summary> 
		XPT, 
/// <summary> Codes specifically reserved for testing purposes </summary> 
		XTS, 
/// <summary> Yemeni Rial </summary> 
		YER, 
/// <summary> Yugoslav Dinar </summary> 
		YUM, 
/// <summary> Rand </summary> 
		ZAR, 
/// <summary> Kwacha </summary> 
		ZMK, 
/// <summary> Zimbabwe Dollar </summary> 
		ZWD
    }
}
