/*
 * Builds a purchase request for JSON: identifiers, POS data, the original transaction, a total
 * amount, a list of sale items, print data and private data. Items are added one at a time through
 * AddSaleItem into a list the constructor creates. The list is hidden from COM, so COM clients
 * read the items as an array copy through SaleItemsCollection. Strings and nested objects other
 * than the list start null, so they are left out of the JSON until set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("C352FA3A-7532-4C7B-A3C4-11DD6673DE57")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PurchaseData : IPurchaseData
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "PurchaseID")]
        public string PurchaseID { get; set; }
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "RequestType")]
        public string RequestType { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ApplicationSender")]
        public string ApplicationSender { get; set; }
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore, PropertyName = "WorkstationID")]
        public string WorkstationID { get; set; }
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore, PropertyName = "POPID")]
        public string POPID { get; set; }
        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore, PropertyName = "RequestID")]
        public string RequestID { get; set; }
        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ReferenceNumber")]
        public string ReferenceNumber { get; set; }
        [JsonProperty(Order = 7, NullValueHandling = NullValueHandling.Ignore, PropertyName = "POSdata")]
        public PosData PosData { get; set; }
        [JsonProperty(Order = 8, NullValueHandling = NullValueHandling.Ignore, PropertyName = "OriginalTransaction")]
        public OriginalTransaction OriginalTransaction { get; set; }
        [JsonProperty(Order = 9, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TotalAmount")]
        public TotalAmount TotalAmount { get; set; }
        /// <summary>
        /// A bool is never null, so PrintLocal is always written, with false included.
        /// </summary>
        [JsonProperty(Order = 10, NullValueHandling = NullValueHandling.Ignore, PropertyName = "PrintLocal")]
        public bool PrintLocal { get; set; }

        /// <summary>
        /// ToArray returns a new array on each call, so changes made by COM callers do not reach
        /// SaleItems. It fails if SaleItems has been set to null. JsonIgnore keeps the items from
        /// being written twice.
        /// </summary>
        [JsonIgnore]
        public SaleItem[] SaleItemsCollection { get { return SaleItems.ToArray(); } }
        /// <summary>
        /// Serialized as the JSON array named SaleItem. An empty list still writes an empty array
        /// because the list is not null.
        /// </summary>
        [JsonProperty(Order = 10, NullValueHandling = NullValueHandling.Ignore, PropertyName = "SaleItem")]
        [ComVisible(false)]
        public List<SaleItem> SaleItems { get; set; }

        [JsonProperty(Order = 11, NullValueHandling = NullValueHandling.Ignore, PropertyName = "PrivateData")]
        public string PrivateData { get; set; }
        [JsonProperty(Order = 13, NullValueHandling = NullValueHandling.Ignore, PropertyName = "PrintData")]
        public PrintData PrintData { get; set; }
        [JsonProperty(Order = 14, NullValueHandling = NullValueHandling.Ignore, PropertyName = "PrePaidUUID")]
        public string PrePaidUUID { get; set; }

        /// <summary>
        /// Appends without any checks, so null and duplicate items are kept. It depends on the
        /// constructor having created the list.
        /// </summary>
        public void AddSaleItem(SaleItem item)
        {
            SaleItems.Add(item);
        }


        public PurchaseData()
        {
            SaleItems = new List<SaleItem>();
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty<PurchaseData>(this);
        }

    }

}
