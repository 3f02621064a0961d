using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace PelleVio
{
    /// <summary>
    /// Stateless apart from dumpInProgress, which is static and shared across all threads calling
    /// these helpers.
    /// </summary>
    public static class FENDETOExceptionHelper
    {
        /// <summary>
        /// Allows sections of data to be seperated in the string builder.
        /// </summary>
        public static readonly string ExtraInfoTag = "ExtraInfo";
        //---------------
        private static bool dumpInProgress = false;
        //----------
        public static StringBuilder BuildExceptionData ( Exception ex )
        {
            // Always returns null, so callers must handle a null builder before appending or
            // calling ToString.
            return null;
        }
        //----------
        private static void appendExceptionData ( Exception a, StringBuilder b )
        {
        }
        //----------
        public static void DumpToConsole ( Exception ex )
        {
        }
        //----------
        public static StringBuilder GetExceptionInfo ( DataContext database, ChangeConflictException ex )
        {
            // Always returns null for any context and conflict, including a null database or
            // exception.
            return null;
        }

        //-----------------

        [Conditional("DEBUG")]
        public static void DumpToConsoleAndBreak ( Exception ex )
        {
        }
        //-----------------
        [Conditional("DEBUG")]
        public static void Assert ( bool testSuccess, string failMessage )
        {
        }
        //-----------------
        public static void Assert ( bool testSuccess, string failMessage, bool throwException )
        {
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreak ( string failMessage )
        {
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreak ( Exception exception )
        {
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreakIf ( bool breakCondition, string failMessage )
        {
        }
        //-----------------
        [Conditional("DEBUG")]
        public static void Test ( bool testSuccess, string failMessage )
        {
        }
        //-----------------
        public static void DumpToMessageBox ( Exception ex, string extraDetails = null )
        {
        }
    }
}
