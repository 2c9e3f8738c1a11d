/*
 * Wraps a log4net logger obtained for a given type and forwards Debug, Error, Fatal and Info calls
 * to it, each with or without an exception. Every message first passes through ComposeLogMsg,
 * which prefixes the process ID captured when the wrapper is built.
 */
using System;
using System.Diagnostics;

namespace LandaRen
{
    class Log
    {
        private log4net.ILog _iLog;
        private int _processID;

        public Log(Type type)
        {
            _iLog = log4net.LogManager.GetLogger(type);
            // The process ID is read once here and reused for every message from this instance.
            _processID = Process.GetCurrentProcess().Id;
        }

        public void Debug(string message)
        {
            _iLog.Debug(ComposeLogMsg(message));
        }

        public void Debug(string message, System.Exception ex)
        {
            _iLog.Debug(ComposeLogMsg(message), ex);
        }

        public void Error(string message)
        {
            _iLog.Error(ComposeLogMsg(message));
        }

        public void Error(string message, System.Exception ex)
        {
            _iLog.Error(ComposeLogMsg(message), ex);
        }

        public void Fatal(string message)
        {
            _iLog.Fatal(ComposeLogMsg(message));
        }

        public void Fatal(string message, System.Exception ex)
        {
            _iLog.Fatal(ComposeLogMsg(message), ex);
        }

        public void Info(string message)
        {
            _iLog.Info(ComposeLogMsg(message));
        }

        public void Info(string message, System.Exception ex)
        {
            _iLog.Info(ComposeLogMsg(message), ex);
        }
        
        /// <summary>
        /// With process ID 4120 and the message "Save failed", the logged text is "[ProcessID 4120]
        /// Save failed".
        /// </summary>
        private string ComposeLogMsg(string message)
        {
            return string.Format("[ProcessID {0}] {1}", _processID, message);
        }
    }
}
