/*
 * Builds plain-text reports of an exception and its inner exceptions. Around that core are console
 * dumping, a LINQ to SQL conflict report, and debug-only break and assert helpers. The ExtraInfo
 * tag marks every added line, whether it comes from Exception.Data, from conflicts, or from the
 * dialog's extra details. Methods marked Conditional("DEBUG") have their calls removed from code
 * compiled without DEBUG. DumpToMessageBox joins the two outputs: it writes to the console first,
 * then opens ExceptionForm unless a test has forced a result.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace PelleVio
{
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
            StringBuilder data = new StringBuilder();
            appendExceptionData( ex, data );
            return data;
        }
        //----------
        /// <summary>
        /// Type, message, extra data and stack of the exception, then of each inner one.
        /// </summary>
        private static void appendExceptionData ( Exception a, StringBuilder b )
        {
            // Walks the InnerException chain until it ends. An outer exception wrapping one inner
            // gives two blocks, with a separator before the second.
            for (Exception e = a; e != null; e = e.InnerException)
            {
                if (e != a)
                    b.AppendLine( "---- Inner exception ----" );
                b.AppendLine( e.GetType().FullName + ": " + e.Message );
                // Each entry of Exception.Data becomes one tagged key = value line.
                foreach (System.Collections.DictionaryEntry entry in e.Data)
                    b.AppendLine( ExtraInfoTag + ": " + entry.Key + " = " + entry.Value );
                // An exception that was created but never thrown has no stack trace, so that line
                // is left out.
                if (e.StackTrace != null)
                    b.AppendLine( e.StackTrace );
            }
        }
        //----------
        /// <summary>
        /// An exception met while dumping one is not dumped again.
        /// </summary>
        public static void DumpToConsole ( Exception ex )
        {
            if (dumpInProgress)
                return;
            // The flag is reset in finally, so a failure while writing does not block later dumps.
            dumpInProgress = true;
            try
            {
                Console.WriteLine( BuildExceptionData( ex ) );
            }
            finally
            {
                dumpInProgress = false;
            }
        }
        //----------
        /// <summary>
        /// The conflict, then for each conflicting object each member's own, current and database
        /// values.
        /// </summary>
        public static StringBuilder GetExceptionInfo ( DataContext database, ChangeConflictException ex )
        {
            StringBuilder info = BuildExceptionData( ex );
            // ChangeConflicts lists the objects that failed in the last submit on this
            // DataContext. An object with no member conflicts adds only its header line.
            foreach (ObjectChangeConflict conflict in database.ChangeConflicts)
            {
                info.AppendLine( ExtraInfoTag + ": conflict on " + conflict.Object.GetType().Name + (conflict.IsDeleted ? " (deleted)" : "") );
                foreach (MemberChangeConflict member in conflict.MemberConflicts)
                    info.AppendLine( ExtraInfoTag + ": " + member.Member.Name + " original = " + member.OriginalValue + ", current = " + member.CurrentValue + ", database = " + member.DatabaseValue );
            }
            return info;
        }

        //-----------------

        [Conditional("DEBUG")]
        public static void DumpToConsoleAndBreak ( Exception ex )
        {
            // Dumps before breaking, so the report is already in the console when the debugger
            // stops.
            DumpToConsole( ex );
            if (Debugger.IsAttached)
                Debugger.Break();
        }
        //-----------------
        [Conditional("DEBUG")]
        public static void Assert ( bool testSuccess, string failMessage )
        {
            // Never throws, and the call disappears entirely from code compiled without DEBUG.
            Assert( testSuccess, failMessage, false );
        }
        //-----------------
        public static void Assert ( bool testSuccess, string failMessage, bool throwException )
        {
            if (testSuccess)
                return;
            DebugSoftBreak( failMessage );
            if (throwException)
                throw new Exception( failMessage );
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreak ( string failMessage )
        {
            // The message is written to the trace listeners even when no debugger is attached.
            Trace.WriteLine( failMessage );
            if (Debugger.IsAttached)
                Debugger.Break();
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreak ( Exception exception )
        {
            // Reuses the same report text that the console dump and the dialog use.
            DebugSoftBreak( BuildExceptionData( exception ).ToString() );
        }
        //-----------------
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void DebugSoftBreakIf ( bool breakCondition, string failMessage )
        {
            if (breakCondition)
                DebugSoftBreak( failMessage );
        }
        //-----------------
        [Conditional("DEBUG")]
        public static void Test ( bool testSuccess, string failMessage )
        {
            // Records the failure without breaking or throwing.
            if (!testSuccess)
                Trace.WriteLine( failMessage );
        }
        //-----------------
        /// <summary>
        /// Writes the exception out and shows it in the error dialog.
        /// </summary>
        public static void DumpToMessageBox ( Exception ex, string extraDetails = null )
        {
            // Writes to the console first, so the report is kept even when a test suppresses the
            // dialog.
            DumpToConsole( ex );
            if (ExceptionForm.UnitTestForcedResult != DialogResult.None)
                return;
            // Unlike Show, this passes the extra details on and discards the dialog result.
            using (ExceptionForm form = new ExceptionForm( ex, extraDetails ))
                form.ShowDialog( ExceptionForm.DefaultParent );
        }
    }
}
