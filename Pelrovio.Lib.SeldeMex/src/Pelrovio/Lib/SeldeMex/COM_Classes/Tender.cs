using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Tender data
    /// </summary>
    [Guid("8CA07813-C72B-45BA-AC97-5CE1D11D15C9"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Tender : COM_Interfaces.ITender
    {
        /// <summary>
        ///     RestrictionCodes Lines for use by application class
        /// </summary>
        [JsonIgnore]
        public string[] RestrictionCodes { get { return RestrictionCodesLines.ToArray(); } }

        /// <summary>
        ///     RestrictionCodes Lines for internal use
        /// </summary>
        [ComVisible(false), JsonProperty(Order = 1, PropertyName = "RestrictionCodes", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RestrictionCodesLines { get; set; }

        /// <summary>
        ///     Authorization
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "Authorization", NullValueHandling = NullValueHandling.Ignore)]
        public Authorization Authorization { get; set; }

        /// <summary>
        ///     Total amount taken from Balance
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "TotalAmount", NullValueHandling = NullValueHandling.Ignore)]
        public float TotalAmount { get; set; }

        /// <summary>
        ///     Add lines to session
        /// </summary>
        /// <param name="item">Line to be added</param>
        public void AddRestrictionCodes(string item)
        {
            // Lines are stored as given, with no encoding, unlike PrintData.
            RestrictionCodesLines.Add(item);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public Tender()
        {
            // The list must exist because RestrictionCodes and AddRestrictionCodes dereference it.
            // TotalAmount is a float and is always serialised, even when it is 0.
            RestrictionCodesLines = new List<string>();
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON String</returns>
        public override string ToString()
        {
            return Json.Json.ToJsonPretty<Tender>(this);
        }
    }
}
