using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Represents print data
    /// </summary>
    [Guid("94CB4ADE-B865-4859-99D9-25B99FB572FF"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PrintData : COM_Interfaces.IPrintData
    {
        /// <summary>
        ///     Whether to print on client terminal or POS
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "PrintLocally", NullValueHandling = NullValueHandling.Ignore)]
        public bool PrintLocally { get; set; }

        /// <summary>
        ///     0-1 9 Lines for Print Location / (L=Left|C=Center|R=Right)
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "PrintAlignment", NullValueHandling = NullValueHandling.Ignore)]
        public string PrintAlignment { get; set; }

        /// <summary>
        ///     Headers with print data not localy printed
        /// </summary>
        [JsonIgnore]
        public string[] Headers { get { return HeaderLines.ToArray(); } }

        /// <summary>
        /// This is the serialised backing list. Headers is a COM-facing snapshot copy, so adding to
        /// the array returned by Headers does not change the data.
        /// </summary>
        [ComVisible(false), JsonProperty(Order = 3, PropertyName = "Headers", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> HeaderLines { get; set; }

        public void AddHeaderLine(string line)
        {
            // Lines are stored as Base64 of their UTF-8 bytes. Example: "Ok" is stored as "T2s=".
            // Writing to HeaderLines directly bypasses this encoding.
            HeaderLines.Add(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(line)));
        }

        /// <summary>
        ///     Footers with print data not localy printed
        /// </summary>
        [JsonIgnore]
        public string[] Footers { get { return FooterLines.ToArray(); } }

        [ComVisible(false), JsonProperty(Order = 4, PropertyName = "Footers", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> FooterLines { get; set; }

        public void AddFooterLine(string line)
        {
            // Uses the same Base64 UTF-8 encoding as AddHeaderLine.
            FooterLines.Add(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(line)));
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public PrintData()
        {
            // Both lists start empty, so Headers and Footers never throw until a caller sets a
            // list to null.
            this.PrintLocally = false;
            this.HeaderLines = new List<string>();
            this.FooterLines = new List<string>();
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON String</returns>
        public override string ToString()
        {
            return Json.Json.ToJsonPretty<PrintData>(this);
        }
    }
}
