/*
 * Defines an exception that carries an error code, an error kind, and the source file name and
 * line where it was raised; the constructor stores all four, and only the file and line can be
 * read back.
 */
using System;
using System.Runtime.CompilerServices;

namespace NemesisCore
{
    public enum NemesisExceptionCode_t
    {
        NMSC_CONNECTION_FAILED
    }

    public enum NemesisErrorType_t
    {
        IMMEDIATE_BLOCKING_ERROR
    }

    public class NemesisException : Exception
    {
        private NemesisExceptionCode_t code;
        private NemesisErrorType_t errorType;
        private string fileName;
        /// <summary>
        /// Unsigned, so a caller can't pass a negative line number.
        /// </summary>
        private uint lineNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NemesisException(string message, NemesisExceptionCode_t code, NemesisErrorType_t errorType, string fileName, uint lineNumber) : base(message)
        {
            this.code = code;
            this.errorType = errorType;
            this.fileName = fileName;
            this.lineNumber = lineNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getFileName()
        {
            return fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint getLineNumber()
        {
            return lineNumber;
        }
    }
}
