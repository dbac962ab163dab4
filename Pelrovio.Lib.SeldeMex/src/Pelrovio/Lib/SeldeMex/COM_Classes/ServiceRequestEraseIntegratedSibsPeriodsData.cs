/*
 * Collects the file ids for an erase-integrated-Sibs-periods request. Callers append ids one at a
 * time through AddFileId, COM clients read them back as a string array through FileIds, and the
 * JSON carries the list under FileIdsCollection.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("B4A0F22E-DCA9-4F06-AB5F-5FDA93937040")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceRequestEraseIntegratedSibsPeriodsData : IServiceRequestEraseIntegratedSibsPeriodsData
    {
        /// <summary>
        /// ToArray copies the list on every read, so changing the returned array does not change
        /// the stored ids.
        /// </summary>
        [JsonIgnore]
        public string[] FileIds
        {
            get
            {
                return this.FileIdsCollection.ToArray();
            }
        }

        /// <summary>
        /// Hidden from COM because a generic List cannot be exposed there; JsonIgnore on FileIds
        /// keeps the ids from being written twice.
        /// </summary>
        [ComVisible(false)]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public List<string> FileIdsCollection { get; set; }

        public ServiceRequestEraseIntegratedSibsPeriodsData()
        {
            this.FileIdsCollection = new List<string>();
        }

        /// <summary>
        /// Keeps order and duplicates: adding "a" twice yields ["a","a"].
        /// </summary>
        public void AddFileId(string fileId)
        {
            this.FileIdsCollection.Add(fileId);
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
