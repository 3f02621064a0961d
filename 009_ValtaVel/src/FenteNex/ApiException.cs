/*
 * Defines the exception raised when an HTTP call returns an answer the caller did not expect,
 * keeping the status code, raw body and headers for whoever catches it. The constructor builds the
 * message text from those values. The generic subclass adds a typed Result on top and leaves that
 * message unchanged.
 */
using System = global::System;

namespace FenteNex
{
    [global::System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ApiException : global::System.Exception
    {
        /// <summary>
        /// Set only by the constructor; the private setter keeps it fixed once the exception
        /// exists.
        /// </summary>
        public int StatusCode
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Holds the full body even when the message shows only its first 512 characters; a null
        /// body stays null here while the message prints (null).
        /// </summary>
        public string Response
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }

        public global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> Headers
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// For message "Failed", status 404 and a 2000-character body, the text becomes
        /// "Failed\n\nStatus: 404\nResponse: \n" plus the first 512 characters. A 100-character
        /// body appears whole, because the Substring length is capped at response.Length.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ApiException(string message, int statusCode, string response, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers, global::System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            // The dictionary passed in is stored as it is, so a null argument leaves Headers null.
            Headers = headers;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Adds nothing to the base text, which already holds the built message, the exception
            // type and the stack trace.
            return base.ToString();
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ApiException<TResult> : ApiException
    {
        /// <summary>
        /// Carries the deserialized body for callers that catch this typed form. The base
        /// constructor builds the message exactly as it does for the plain type.
        /// </summary>
        public TResult Result
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }

        public ApiException(string message, int statusCode, string response, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers, TResult result, global::System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
