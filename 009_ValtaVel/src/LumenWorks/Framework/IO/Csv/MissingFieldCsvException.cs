namespace LumenWorks.Framework.IO.Csv
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Exception thrown when a record has less fields than the header.
	/// </summary>
	[Serializable()]
	public class MissingFieldCsvException : MalformedCsvException
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		public MissingFieldCsvException()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		/// <param name="message">Exception message.</param>
		public MissingFieldCsvException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="innerException">Exception wrapped in the <see cref="MissingFieldCsvException"/> class.</param>
		public MissingFieldCsvException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		/// <param name="rawData">Raw CSV record causing the exception.</param>
		/// <param name="currentPosition">Current parsing position within the record.</param>
		/// <param name="currentRecordIndex">Current record index being parsed.</param>
		/// <param name="currentFieldIndex">Current field index being parsed.</param>
		public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex)
			: base(rawData, currentPosition, currentRecordIndex, currentFieldIndex)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		/// <param name="rawData">Raw CSV record causing the exception.</param>
		/// <param name="currentPosition">Current parsing position within the record.</param>
		/// <param name="currentRecordIndex">Current record index being parsed.</param>
		/// <param name="currentFieldIndex">Current field index being parsed.</param>
		/// <param name="innerException">Exception wrapped in the <see cref="MissingFieldCsvException"/> class.</param>
		public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException)
			: base(rawData, currentPosition, currentRecordIndex, currentFieldIndex, innerException)
		{ }
		#endregion

		#region Serialization

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference (Nothing in Visual Basic).</exception>
		protected MissingFieldCsvException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion
	}
}
