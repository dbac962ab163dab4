/*
 * Builds the COM-facing ServiceResponse for a service request from the result objects of the
 * Payments libraries. Every overload starts from the request-only overload, which echoes the
 * request's identity fields, and then follows the same steps. A null result becomes the global
 * no-response error. A non-zero ErrorCode copies the trimmed message and returns without data.
 * Only a zero code fills the typed data block. The pending-periods overload reuses the open and
 * close overloads for each listed period and keeps only their data blocks.
 */
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.Payments.GalpFrota;
using Pelrovio.Lib.Payments.POS_SIBS;
using System;

namespace Pelrovio.Lib.SeldeMex.Utils
{
    internal static class ServiceUtils
    {
        /// <summary>
        /// Copies RequestType and turns null POPID, RequestID, ApplicationSender and WorkstationID
        /// into empty strings, so callers always get non-null identity strings. PrivateData is
        /// always set to empty, and the error fields are left for the specific overloads to set.
        /// </summary>
        public static ServiceResponse Build_ServiceResponse(ServiceRequest request)
        {
            return new ServiceResponse
            {
                RequestType = request.RequestType,
                POPID = request.POPID ?? string.Empty,
                RequestID = request.RequestID ?? string.Empty,
                ApplicationSender = request.ApplicationSender ?? string.Empty,
                WorkstationID = request.WorkstationID ?? string.Empty,
                PrivateData = string.Empty
            };
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, POSSIBS_AccountingPeriodOpenData o)
        {
            ServiceResponse r = Build_ServiceResponse(request);

            if (o == null)
            {
                // A null result is reported with the code and description of
                // SeldeMexGlobalError.ErrorNoResponse, and no data block is attached.
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            if (o.ErrorCode != 0)
            {
                // A null or empty message becomes "", and any other message has its surrounding
                // whitespace stripped. For example, "  timeout\r\n" becomes "timeout". On any
                // non-zero code the data block stays unset.
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            // PeriodState "1" maps to Opened and "0" maps to Closed. Any other value, including
            // null, " 1" or "01", maps to Unknown, because the comparison is exact.
            r.OpenAccountingPeriodData = new ServiceResponseOpenAccountingPeriodData
            {
                MessageNumber = o.MessageNumber,
                PeriodNumber = o.PeriodNumber,
                TransactionNumber = o.TransactionNumber,
                Receipt = o.Receipt,
                TpaNumber = o.TpaNumber,
                TransactionDate = o.TransactionDate,
                TransactionTime = o.TransactionTime,
                PeriodState = o.PeriodState == "1" ? ESibsPeriodState.Opened : (o.PeriodState == "0" ? ESibsPeriodState.Closed : ESibsPeriodState.Unknown),
                FileId = o.FileId
            };

            return r;
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, POSSIBS_AccountingPeriodCloseData o)
        {
            ServiceResponse r = Build_ServiceResponse(request);

            if (o == null)
            {
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            if (o.ErrorCode != 0)
            {
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            ServiceResponseCloseAccountingPeriodData periodData = new ServiceResponseCloseAccountingPeriodData
            {
                MessageNumber = o.MessageNumber,
                PeriodNumber = o.PeriodNumber,
                TransactionNumber = o.TransactionNumber,
                Receipt = o.Receipt,
                TotalMerchantAmount = o.TotalMerchantAmount,
                TpaNumber = o.TpaNumber,
                TransactionDate = o.TransactionDate,
                TransactionTime = o.TransactionTime,
                FileId = o.FileId
            };

            // Each statistics list is optional: when it is null, the matching array property is
            // not assigned. When it is present, the array gets exactly Count entries copied in
            // list order. Entries per acquirer include a commission total, while entries per type
            // do not.
            if (o.CommissionsStatistics != null)
            {
                periodData.TransactionTotalsByAcquirer =
                    new COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData[o.CommissionsStatistics.Count];
                for (int i = 0; i < o.CommissionsStatistics.Count; i++)
                {
                    periodData.TransactionTotalsByAcquirer[i] =
                        new ServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData
                        {
                            Description = o.CommissionsStatistics[i].Description,
                            TotalAmount = o.CommissionsStatistics[i].TotalAmount,
                            TotalCommissionAmount = o.CommissionsStatistics[i].TotalCommissionAmount,
                            TotalTransactions = o.CommissionsStatistics[i].TotalTransactions
                        };
                }

            }

            if (o.TransactionsStatistics != null)
            {
                periodData.TransactionTotalsByType =
                    new COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData[o.TransactionsStatistics.Count];

                for (int i = 0; i < o.TransactionsStatistics.Count; i++)
                {
                    periodData.TransactionTotalsByType[i] =
                        new ServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData
                        {
                            Description = o.TransactionsStatistics[i].Description,
                            TotalAmount = o.TransactionsStatistics[i].TotalAmount,
                            TotalTransactions = o.TransactionsStatistics[i].TotalTransactions
                        };
                }

            }

            // The data block is attached only after both optional arrays are handled, so a
            // response with code 0 always carries it.
            r.CloseAccountingPeriodData = periodData;

            return r;
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, POSSIBS_PendingAccountingPeriodsData o)
        {
            ServiceResponse r = Build_ServiceResponse(request);

            if (o == null)
            {
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            if (o.ErrorCode != 0)
            {
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            // Both arrays are sized from Count, so CloseAccountingPeriodsData and
            // OpenAccountingPeriodsData must both be non-null here. Empty lists give empty arrays.
            r.ResponseData_PendingAccountingPeriods = new ServiceResponsePendingAccountingPeriodsData
            {
                AccountingPeriodClosures = new COM_Interfaces.IServiceResponseCloseAccountingPeriodData[o.CloseAccountingPeriodsData.Count],
                AccountingPeriodOpens = new COM_Interfaces.IServiceResponseOpenAccountingPeriodData[o.OpenAccountingPeriodsData.Count],
            };

            for (int i = 0; i < o.CloseAccountingPeriodsData.Count; i++)
            {
                // Each entry runs through the close overload with the same request, and only its
                // data block is kept. An entry that is null or has a non-zero ErrorCode leaves a
                // null slot, and its code and message are dropped. Example: closures with codes 0,
                // 5, 0 give an array of three with the middle slot null, while this response keeps
                // code 0.
                r.ResponseData_PendingAccountingPeriods.AccountingPeriodClosures[i] =
                    Build_ServiceResponse(request, o.CloseAccountingPeriodsData[i]).CloseAccountingPeriodData;
            }

            for (int i = 0; i < o.OpenAccountingPeriodsData.Count; i++)
            {
                // Opens are mapped the same way through the open overload, keeping the order of
                // the source list.
                r.ResponseData_PendingAccountingPeriods.AccountingPeriodOpens[i] =
                    Build_ServiceResponse(request, o.OpenAccountingPeriodsData[i]).OpenAccountingPeriodData;
            }

            return r;
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, PossibsCheckPeriodStateData o)
        {
            ServiceResponse r = Build_ServiceResponse(request);

            if (o == null)
            {
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            if (o.ErrorCode != 0)
            {
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            // Uses the same exact-match state mapping as the open overload. This block carries
            // only TpaNumber, PeriodNumber, TransactionNumber, MessageNumber and the state.
            r.ResponseDataSibsCheckAccountingPeriodState = new ServiceResponseCheckPeriodStateData
            {
                TpaNumber = o.TpaNumber,
                PeriodNumber = o.PeriodNumber,
                TransactionNumber = o.TransactionNumber,
                MessageNumber = o.MessageNumber,
                PeriodState = o.PeriodState == "1" ?
                            ESibsPeriodState.Opened :
                            (o.PeriodState == "0" ? ESibsPeriodState.Closed : ESibsPeriodState.Unknown)
            };
            return r;
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, POSEMIS_AgileResponse o)
        {
            ServiceResponse r = Build_ServiceResponse(request);

            if (o == null)
            {
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            if (o.ErrorCode != 0)
            {
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            // Only the error fields are mapped for this result type. A zero code returns the bare
            // echoed response with no data block.
            return r;
        }

        public static ServiceResponse Build_ServiceResponse(ServiceRequest request, GalpFrota_PeriodOpenClose o)
        {
            ServiceResponse r = Build_ServiceResponse(request);
            if (o == null)
            {
                r.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                r.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                return r;
            }

            r.ErrorCode = o.ErrorCode;
            // r.ErrorCode was just copied from o, so this test matches testing o.ErrorCode. As
            // with the previous overload, only the error fields are mapped.
            if (r.ErrorCode != 0)
            {
                r.ErrorMessage = string.IsNullOrEmpty(o.ErrorMessage) ? string.Empty : o.ErrorMessage.Trim();
                return r;
            }

            return r;
        }
    }
}
