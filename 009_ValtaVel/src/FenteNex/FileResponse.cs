/*
 * Wraps a streamed HTTP reply, giving the caller the status code, headers and body stream.
 * Alongside the stream it holds the client and response objects until Dispose runs. The
 * constructor takes all of these at once and the properties expose them read-only. Dispose then
 * releases the two held objects once the caller is finished.
 */
using System = global::System;

namespace FenteNex
{
    [global::System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FileResponse : global::System.IDisposable
    {
        /// <summary>
        /// Held only so that Dispose can release it. Neither field is exposed, and either may be
        /// null.
        /// </summary>
        private global::System.IDisposable _client;

        private global::System.IDisposable _response;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The response is released first, then the client. The null-conditional calls skip a
            // null field without throwing, and the Stream property is not disposed directly here.
            _response?.Dispose();
            _client?.Dispose();
        }
    
        public int StatusCode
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

        public global::System.IO.Stream Stream
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }
       
        /// <summary>
        /// The path of the file on the camera, when the camera names one in its answer.
        /// </summary>
        public string Path { get; set; }

        public bool IsPartial
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FileResponse(int statusCode, global::System.Collections.Generic.IReadOnlyDictionary<string, global::System.Collections.Generic.IEnumerable<string>> headers, global::System.IO.Stream stream, global::System.IDisposable client, global::System.IDisposable response)
        {
            StatusCode = statusCode;
            Headers = headers;
            // Stored as given, with no position reset or buffering, so reading starts wherever the
            // stream currently stands.
            Stream = stream;
            _client = client;
            _response = response;
        }
    }
}
