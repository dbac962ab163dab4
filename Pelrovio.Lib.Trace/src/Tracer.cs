/*
 * Wraps a single log4net logger behind static trace methods that prefix each message with the
 * calling method's name. The static constructor registers four custom levels and creates the
 * logger; one of the Initialize methods must then configure log4net before output appears. Each
 * trace method finds its caller's stack frame using an index shared across all of them, builds the
 * text through GetLogString, and passes it to the logger at a fixed level.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

using log4net;
using log4net.Core;

namespace Pelrovio.Lib.Trace
{
    public static class Tracer
    {
        /// <summary>
        /// Ready-made divider strings that callers can write to visually separate blocks of log
        /// output.
        /// </summary>
        public const string Separator = "------------------------------------------------------------------------";
        public const string SeparatorEqual = "========================================================================";
        public const string SeparatorAsterisk = "************************************************************************";
        public const string SeparatorOutgoing = ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>";
        public const string SeparatorIncoming = "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<";

        /// <summary>
        /// Custom levels created in the static constructor and used only by TraceOPI, TraceCfg,
        /// TraceFcc and TraceJrn.
        /// </summary>
        private static readonly Level OpiLevel;
        private static readonly Level CfgLevel;
        private static readonly Level FccLevel;
        private static readonly Level JrnLevel;

        private static readonly ILog Log;

        static Tracer()
        {
            // Their values of 2 to 5 sit far below log4net's standard levels (Debug is 30000). A
            // logger threshold must be set that low for these entries to pass.
            OpiLevel = new Level(2, "OPI");
            CfgLevel = new Level(3, "CFG");
            FccLevel = new Level(4, "FCC");
            JrnLevel = new Level(5, "JRN");

            // Registering in the level map lets configuration files refer to these levels by name.
            log4net.LogManager.GetRepository().LevelMap.Add(OpiLevel);
            log4net.LogManager.GetRepository().LevelMap.Add(CfgLevel);
            log4net.LogManager.GetRepository().LevelMap.Add(FccLevel);
            log4net.LogManager.GetRepository().LevelMap.Add(JrnLevel);

            // Every method logs through this one logger, named after Tracer itself rather than
            // after the calling class.
            Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static void Initialize(string outputDirectoryName)
        {
            // Set before Configure so that configuration patterns can read this global property. A
            // later call still overwrites the value, but it does not reconfigure.
            log4net.GlobalContext.Properties["outputdirname"] = outputDirectoryName;

            // Only the first configuration takes effect, so calls after the repository is
            // configured change nothing.
            if (!LogManager.GetRepository().Configured)
                log4net.Config.XmlConfigurator.Configure();
        }

        public static void Initialize()
        {
            if (!LogManager.GetRepository().Configured)
                log4net.Config.XmlConfigurator.Configure();
        }

        public static void InitializeFromExternalFile(string filePath)
        {
            if (!LogManager.GetRepository().Configured)
                log4net.Config.XmlConfigurator.Configure(new FileInfo(filePath));
        }

        public static void SetLogFileName(string fileName)
        {
        }

        /// <summary>
        /// Formats the message and wraps it with the caller's method name. For example, format
        /// "x={0}", args [5] and caller Run give "[Run][x=5]". A null caller gives "[x=5]".
        /// </summary>
        private static string GetLogString(string format, StackFrame caller, params object[] args)
        {
            try
            {
                // With no args the format is used verbatim, so braces are not parsed, and a null
                // format becomes empty.
                string strDetailLog = (null == args || 0 == args.Length) ? (null != format ? format : "") : string.Format(format, args);

                var frame = caller != null ? caller.GetMethod() : null;

                return string.Format(@"{0}[{1}]",
                        frame != null ? "[" + frame.Name + "]" : "",
                        strDetailLog);
            }
            catch (Exception ex)
            {
                // A bad format string, such as "{1}" with one arg, does not throw to the caller.
                // The raw format and the error message are logged instead.
                return string.Format(@"Exception Getting Log String [{0}]" + "\n" + "[{1}]", format, ex.Message);
            }
        }

        private const string TraceErrorFct = "TraceError";
        private const string TraceWarningFct = "TraceWarning";
        private const string TraceInfoFct = "TraceInfo";
        private const string TraceVerboseFct = "TraceVerbose";
        private const string TraceExceptionFct = "TraceException";
        private const string TraceOpiFct = "TraceOPI";
        private const string TraceCfgFct = "TraceCfg";
        private const string TraceFccFct = "TraceFcc";
        private const string TraceJrnFct = "TraceJrn";

        /// <summary>
        /// A value of -1 means the caller's frame offset is not yet known. The first trace call to
        /// run sets it once for every method.
        /// </summary>
        private static int _stackFrameIndex = -1;

        private static void CheckFunctionInlining(string methodBaseName, string methodName)
        {
            // If the current frame's name matches the expected method, that method was not
            // inlined, so frame 1 is its caller. Otherwise frame 0 already belongs to the caller.
            _stackFrameIndex = (methodBaseName == methodName) ? 1 : 0;
        }

        public static void TraceError(string format, params object[] args)
        {
            // Checking the level first means disabled messages cost no stack walk or formatting.
            if (Log.IsErrorEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceErrorFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                Log.Error(GetLogString(format, stackFrame, args));
            }
        }

        public static void TraceWarning(string format, params object[] args)
        {
            if (Log.IsWarnEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceWarningFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                Log.Warn(GetLogString(format, stackFrame, args));
            }
        }

        public static void TraceInfo(string format, params object[] args)
        {
            if (Log.IsInfoEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceInfoFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                Log.Info(GetLogString(format, stackFrame, args));
            }
        }

        public static void TraceVerbose(string format, params object[] args)
        {
            if (Log.IsDebugEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceVerboseFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                Log.Debug(GetLogString(format, stackFrame, args));
            }
        }

        public static void TraceException(Exception e)
        {
            if (Log.IsFatalEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceExceptionFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                // The placeholders are ordered so that the type comes first, giving text such as
                // "[MyApp.Worker.Run]".
                Log.Fatal(string.Format("[{1}.{0}]", stackFrame.GetMethod().Name, stackFrame.GetMethod().DeclaringType), e);
            }
        }

        public static void TraceException(Exception e, string format, params object[] args)
        {
            if (Log.IsFatalEnabled)
            {
                if (_stackFrameIndex == -1)
                    CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceExceptionFct);

                var stackFrame = new StackFrame(_stackFrameIndex);

                Log.Fatal(GetLogString(format, stackFrame, args), e);
            }
        }

        public static void TraceOPI(string format, params object[] args)
        {
            // Unlike the standard-level methods, these do not check whether the level is enabled.
            // They always build the string and leave filtering to the logger.
            if (_stackFrameIndex == -1)
                CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceOpiFct);

            var stackFrame = new StackFrame(_stackFrameIndex);

            // The null boundary type and null exception are passed straight to log4net's core
            // logger.
            Log.Logger.Log(null, OpiLevel, GetLogString(format, stackFrame, args), null);
        }

        public static void TraceCfg(string format, params object[] args)
        {
            if (_stackFrameIndex == -1)
                CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceCfgFct);

            var stackFrame = new StackFrame(_stackFrameIndex);

            Log.Logger.Log(null, CfgLevel, GetLogString(format, stackFrame, args), null);
        }

        public static void TraceFcc(string format, params object[] args)
        {
            if (_stackFrameIndex == -1)
                CheckFunctionInlining(new StackFrame().GetMethod().Name, TraceFccFct);

            var stackFrame = new StackFrame(_stackFrameIndex);

            Log.Logger.Log(null, FccLevel, GetLogString(format, stackFrame, args), null);
        }

        public static void TraceJrn(string format, params object[] args)
        {
            // Passing no frame leaves out the method-name prefix, and this method never reads or
            // sets the shared frame index.
            Log.Logger.Log(null, JrnLevel, GetLogString(format, null, args), null);
        }
    }

}
