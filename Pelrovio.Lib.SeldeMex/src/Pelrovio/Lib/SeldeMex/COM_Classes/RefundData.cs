using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Request data for the refund service
    /// </summary>
    [Guid("D91CAD87-14F4-48AA-BD93-4C882F5846E6"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class RefundData : COM_Interfaces.IRefundData
    {
        /// <summary>
        ///     0-7 REF - AMOUNT (TWO DECIMAL PLACES) Transaction value of operation to cancel
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "Amount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Amount { get; set; }

        /// <summary>
        ///     0-10 REF - TERMINAL NUMBER (POSTerminalNumber) Terminal Number of the operation to cancel
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "PosID", NullValueHandling = NullValueHandling.Ignore)]
        public string PosId { get; set; }

        /// <summary>
        ///     0-8 AA MM DD Date of the operation to cancel
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "OperationDate", NullValueHandling = NullValueHandling.Ignore)]
        public string OperationDate { get; set; }

        /// <summary>
        ///     0-6 hh mm ss Time of operation to cancel
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "OperationTime", NullValueHandling = NullValueHandling.Ignore)]
        public string OperationTime { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public RefundData()
        {
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON string</returns>
        public override string ToString()
        {
            // Identifies the original operation to cancel. Amount is always written. Null PosId,
            // date and time are omitted, so the caller must fill them in.
            return Json.Json.ToJsonPretty<RefundData>(this);
        }
    }
}
