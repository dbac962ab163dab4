/*
 * Holds an integer result code and an untyped data object for a device function call. Four shared
 * preset instances stand for failure cases, each with its own negative code from -1000 to -1003.
 * Callers can return a preset or build a fresh instance.
 */
using System;

namespace Pelrovio.Lib.SeldeMex
{
    internal class DeviceFunctionResponse
    {
        #region Global Objects

        public static DeviceFunctionResponse OperationException
        {
            get;
            private set;
        }

        public static DeviceFunctionResponse NoResponse
        {
            get;
            private set;
        }

        public static DeviceFunctionResponse InvalidResponse
        {
            get;
            private set;
        }

        public static DeviceFunctionResponse CommsError
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs once, before the type is first used. Each preset is one shared instance with public
        /// setters, so changing Result or Data on a preset changes it for every holder.
        /// </summary>
        static DeviceFunctionResponse()
        {
            OperationException = new DeviceFunctionResponse() { Result = -1000 };
            NoResponse = new DeviceFunctionResponse() { Result = -1001 };
            InvalidResponse = new DeviceFunctionResponse() { Result = -1002 };
            CommsError = new DeviceFunctionResponse() { Result = -1003 };
        }
        #endregion

        #region Object Properties
        public Int32 Result
        {
            get;
            set;
        }

        public Object Data
        {
            get;
            set;
        }
        #endregion
    }
}
