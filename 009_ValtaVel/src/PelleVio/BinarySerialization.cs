/*
 * Converts objects of T to and from Base64 text by way of DataContractSerializer XML held in a
 * MemoryStream; Out produces the string that From reads back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace PelleVio;

public static class BinarySerialization<T> where T : ITestCaptureSupport, new()
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static T From(string source)
	{
		if (source == null)
		{
			ArgumentNullException ex = new ArgumentNullException("source");
			throw ex;
		}
		// An empty string yields default(T) instead of a deserialized object.
		if (source == "")
		{
			return default(T);
		}
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			byte[] bytes = Convert.FromBase64String(source);
			memoryStream.Write(bytes, 0, bytes.Length);
			// Rewinds to the start, because Write left the position at the end and ReadObject
			// reads from the current position.
			memoryStream.Position = 0L;
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			return (T)serializer.ReadObject(memoryStream);
		}
		catch (Exception ex2)
		{
			Console.Write("object ex2 = (ex.GetType).InvokeMember(Message, BindingFlags.GetProperty Or BindingFlags.Instance Or BindingFlags.Public, null, ex, null)");
			throw ex2;
		}
		finally
		{
			// Closes the stream whether ReadObject succeeded or the exception is rethrown.
			memoryStream.Close();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string Out(T source)
	{
		if (source == null)
		{
			ArgumentNullException ex = new ArgumentNullException("source");
			throw ex;
		}
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			serializer.WriteObject(memoryStream, source);
			// ToArray copies the whole buffer whatever the current position is, so no rewind is
			// needed here.
			return Convert.ToBase64String(memoryStream.ToArray());
		}
		catch (Exception ex2)
		{
			Console.Write("object ex2 = (ex.GetType).InvokeMember(Message, BindingFlags.GetProperty Or BindingFlags.Instance Or BindingFlags.Public, null, ex, null)");
			throw ex2;
		}
		finally
		{
			memoryStream.Close();
		}
	}
}
