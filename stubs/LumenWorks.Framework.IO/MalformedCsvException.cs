// Stands in for LumenWorks.Framework.IO.Csv.MalformedCsvException (LumenWorks CSV reader), not served here; the project
// holds MissingFieldCsvException, which derives from it. Working: it carries the record and position of the fault.
using System;
using System.Runtime.Serialization;

namespace LumenWorks.Framework.IO.Csv
{
    [Serializable]
    public class MalformedCsvException : Exception
    {
        public MalformedCsvException() { }

        public MalformedCsvException(string message) : base(message) { }

        public MalformedCsvException(string message, Exception innerException) : base(message, innerException) { }

        public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex)
            : this(rawData, currentPosition, currentRecordIndex, currentFieldIndex, null) { }

        public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException)
            : base($"The CSV appears to be corrupt near record '{currentRecordIndex}' field '{currentFieldIndex}' at position '{currentPosition}'.", innerException)
        {
            RawData = rawData ?? string.Empty;
            CurrentPosition = currentPosition;
            CurrentRecordIndex = currentRecordIndex;
            CurrentFieldIndex = currentFieldIndex;
        }

        protected MalformedCsvException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            RawData = info.GetString(nameof(RawData));
            CurrentPosition = info.GetInt32(nameof(CurrentPosition));
            CurrentRecordIndex = info.GetInt64(nameof(CurrentRecordIndex));
            CurrentFieldIndex = info.GetInt32(nameof(CurrentFieldIndex));
        }

        public string RawData { get; }

        public int CurrentPosition { get; }

        public long CurrentRecordIndex { get; }

        public int CurrentFieldIndex { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(RawData), RawData);
            info.AddValue(nameof(CurrentPosition), CurrentPosition);
            info.AddValue(nameof(CurrentRecordIndex), CurrentRecordIndex);
            info.AddValue(nameof(CurrentFieldIndex), CurrentFieldIndex);
        }
    }
}
