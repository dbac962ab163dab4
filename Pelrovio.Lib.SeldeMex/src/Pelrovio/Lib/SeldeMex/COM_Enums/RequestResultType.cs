using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    /// <summary>
    /// RequestResultType enumeration
    ///
    /// Defines the possible values for a service or device request result.
    /// </summary>
    [Guid("E1DF47F8-808B-47D2-8E8A-88933BFEB65F")]
    [ComVisibleAttribute(true)]
    public enum RequestResultType
    {
        /// <summary>
        /// The request ended successfully
        /// </summary>
        Success,

        /// <summary>
        /// Some, but not all of the responses failed. Used in multiple services. Not used in t-POS integration.
        /// </summary>
        PartialFailure,

        /// <summary>
        /// The request failed
        /// </summary>
        Failure,

        /// <summary>
        /// A required service is unavailable
        /// </summary>
        DeviceUnavailable,

        /// <summary>
        /// An operation was in progress, and the request could not be performed
        /// </summary>
        Busy,

        /// <summary>
        /// A service log-in session had not yet been started or had already ended
        /// </summary>
        LoggedOut,

        /// <summary>
        /// A session was aborted by the step sponsor
        /// </summary>
        Aborted,

        /// <summary>
        /// The request timed out while waiting for a response
        /// </summary>
        TimedOut,

        /// <summary>
        /// A network communication error occurred, and the attempted message exchange was not successful
        /// </summary>
        CommunicationError,

        /// <summary>
        /// A message was received that was not formatted as defined by the interface specification
        /// </summary>
        FormatError,

        /// <summary>
        /// A the receiver was not able to extract data in the expected format from the received message.
        /// </summary>
        ParsingError,

        /// <summary>
        /// The service or device detected a general validation error
        /// </summary>
        ValidationError,

        /// <summary>
        /// A required parameter for the service or device action was missing
        /// </summary>
        MissingMandatoryData,

        /// <summary>
        /// Card not recognized, unsupported or not valid in the fleet system
        /// </summary>
        UnknownCard
    }
}
