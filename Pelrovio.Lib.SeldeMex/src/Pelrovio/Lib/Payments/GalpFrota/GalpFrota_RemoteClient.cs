/*
 * Asks the terminal service over XML-RPC to open or close the GalpFrota period and turns its reply
 * table into a GalpFrota_PeriodOpenClose. Each call builds a new proxy. FromReply then reads
 * "result" as the error code and, only when that code is non-zero, the client message from the
 * "data" table.
 */
using System;
using System.Collections;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.XmlRpc;

namespace Pelrovio.Lib.Payments.GalpFrota
{
    internal interface IGalpFrotaServices
    {
        Hashtable GalpFrotaOpenPeriod();

        Hashtable GalpFrotaClosePeriod();
    }

    /// <summary>
    /// Opens and closes the GalpFrota period on the terminal service. Transport failures are
    /// thrown to the caller as WebException.
    /// </summary>
    public class GalpFrota_RemoteClient
    {
        private readonly string _serverUri;

        public GalpFrota_RemoteClient(string serverUri)
        {
            _serverUri = serverUri;
        }

        private IGalpFrotaServices GetClient(int timeoutSeconds)
        {
            return XmlRpcUtils.CreateClient<IGalpFrotaServices>("TerminalServices", _serverUri, timeoutSeconds * 1000);
        }

        public GalpFrota_PeriodOpenClose GalpFrota_OpenPeriod(int timeoutSeconds)
        {
            // Five seconds are added to the caller's timeout before GetClient converts it to
            // milliseconds, so 30 becomes a 35000 ms proxy timeout.
            return FromReply(GetClient(timeoutSeconds + 5).GalpFrotaOpenPeriod());
        }

        public GalpFrota_PeriodOpenClose GalpFrota_ClosePeriod(int timeoutSeconds)
        {
            return FromReply(GetClient(timeoutSeconds + 5).GalpFrotaClosePeriod());
        }

        private static GalpFrota_PeriodOpenClose FromReply(Hashtable reply)
        {
            if (reply == null || reply["result"] == null)
            {
                // A missing reply or result gives -2099, the same value
                // EMbWayError.InvalidResponse uses.
                return new GalpFrota_PeriodOpenClose { ErrorCode = -2099, ErrorMessage = "INVALID RESPONSE" };
            }

            var response = new GalpFrota_PeriodOpenClose { ErrorCode = Convert.ToInt32(reply["result"]), ErrorMessage = string.Empty };
            if (response.ErrorCode != 0)
            {
                var data = reply["data"] as Hashtable;
                // The message is read only on failure, so a success keeps an empty string.
                response.ErrorMessage = data != null ? Helpers.DecodeBinaryDataString(data, "client_message") : "ERRO DESCONHECIDO";
            }

            return response;
        }
    }
}
