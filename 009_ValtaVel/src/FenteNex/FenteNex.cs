/*
 * Declares the shapes that System.Text.Json reads and writes: two result objects, one for scanner
 * properties and one for a recording session, plus request bodies for block size, camera
 * parameters, light state and starting or stopping a capture. Each property maps to a fixed
 * camelCase JSON name through JsonPropertyName, so renaming a C# property keeps the wire format,
 * but editing the attribute text changes it. The types hold no logic. The serializer fills them
 * through the setters, and any field missing from a payload keeps its initializer or its type
 * default.
 */
using System = global::System;

namespace FenteNex
{
    /// <summary>
    /// The numeric members are plain int or float, so a payload that omits one reads as 0 and
    /// cannot be told apart from a 0 that was actually sent.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PropertiesResult 
    {
        [global::System.Text.Json.Serialization.JsonPropertyName("cameraCount")]
        public int CameraCount
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        [global::System.Text.Json.Serialization.JsonPropertyName("cameraResolution")]
        public int CameraResolution
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        /// <summary>
        /// Read into a 32-bit float, so a JSON number with more digits is rounded to the nearest
        /// float value.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("pixelScale")]
        public float PixelScale
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        [global::System.Text.Json.Serialization.JsonPropertyName("maxScanlines")]
        public int MaxScanlines
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        [global::System.Text.Json.Serialization.JsonPropertyName("maxPosition")]
        public int MaxPosition
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Defaults to true, so a payload that leaves out "gallevanCameraControl" deserializes as
        /// true, not false. A new instance sent before this is set also carries true.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("gallevanCameraControl")]
        public bool GallevanCameraControl { 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set; 
        } = true;


        /// <summary>
        /// Has no initializer, so a payload without this field leaves it null rather than empty. A
        /// JSON array fills it with one float per element.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("zSensorYPositions")]
        public global::System.Collections.Generic.ICollection<float> ZSensorYPositions { get; set; }
    }
    
    /// <summary>
    /// CustomerName and SessionDirectoryName are null when left out of the payload, and Timestamp
    /// falls back to default(DateTimeOffset), because none of them has an initializer.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class RecordingSessionInfo 
    {
        [global::System.Text.Json.Serialization.JsonPropertyName("customerName")]
        public string CustomerName { 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set; 
        }
    
        /// <summary>
        /// The offset from the JSON text is kept. Equality between two values compares the instants
        /// they denote, not their offsets.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("timestamp")]
        public global::System.DateTimeOffset Timestamp
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        [global::System.Text.Json.Serialization.JsonPropertyName("sessionDirectoryName")]
        public string SessionDirectoryName { 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set; 
        }
    
        /// <summary>
        /// Null when the field is absent, so code that iterates it needs a null check. An empty
        /// JSON array gives an empty collection instead.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("availableScannerTypes")]
        public global::System.Collections.Generic.ICollection<string> AvailableScannerTypes { get; set; }
    }
    
    /// <summary>
    /// Serializes as a single-field object such as {"requestedScanlineCount":500}. Nothing here
    /// checks the count against MaxScanlines or any other bound.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class RequestBlockSizeRequest 
    {
        [global::System.Text.Json.Serialization.JsonPropertyName("requestedScanlineCount")]
        public int RequestedScanlineCount
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    }
    
    /// <summary>
    /// Camera goes out as a plain number and Parameters as a string. Neither value is checked or
    /// reshaped here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SetCameraParametersRequest 
    {
        [global::System.Text.Json.Serialization.JsonPropertyName("camera")]
        public int Camera
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    
        [global::System.Text.Json.Serialization.JsonPropertyName("parameters")]
        public string Parameters { 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set; 
        }
    }
    
    /// <summary>
    /// The body is just {"on":true} or {"on":false}. A new instance sends false until On is set.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SetLightStateRequest 
    {
        [global::System.Text.Json.Serialization.JsonPropertyName("on")]
        public bool On
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class StartCaptureRequest 
    {
        /// <summary>
        /// No unit or range is enforced on Speed or BlockCount, and both stay 0 unless set.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("speed")]
        public int Speed
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("blockCount")]
        public int BlockCount
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Starts as true, so a request built without touching this flag sends true, and a payload
        /// that omits the field also reads back as true. Set it to false explicitly to send false.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("startFromCurrentPosition")]
        public bool StartFromCurrentPosition { 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; 
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set; 
        } = true;
    }
    
    /// <summary>
    /// Has no members, so an instance serializes as the empty object {}.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class StopCaptureRequest 
    {
    }
}
