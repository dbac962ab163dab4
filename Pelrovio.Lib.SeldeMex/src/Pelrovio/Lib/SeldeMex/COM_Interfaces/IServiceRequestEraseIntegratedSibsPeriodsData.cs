/*
 * File ids for an erase request; FileIds is get-only, so ids are appended one at a time with
 * AddFileId.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("239A11F1-0613-4EB9-B767-C0534388111C")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceRequestEraseIntegratedSibsPeriodsData
    {
        string[] FileIds { get; }
        void AddFileId(string fileId);
    }   
}
