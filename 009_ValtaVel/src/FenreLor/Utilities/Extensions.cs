using System.Collections.Generic;
using System.IO;
using PririRen;
using GarviZo.Unit;

namespace FenreLor.Utilities.Extensions
{
    /// <summary>
    /// Dictionary and binary stream helpers of the pick serialization.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Adds the value unless the key is already there; returns whether it was added.
        /// </summary>
        public static bool TryAddValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }
            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        /// Writes a pick vector as its start and end points.
        /// </summary>
        public static void Write(this BinaryWriter writer, BasicPickVector pickVector)
        {
            pickVector.startingPoint.BinarySerializeOut(writer);
            pickVector.endPoint.BinarySerializeOut(writer);
        }

        public static void Write(this BinaryWriter writer, TParameter t)
        {
            writer.Write((double)t);
        }

        /// <summary>
        /// Writes a named field: its name, then the value as text.
        /// </summary>
        public static void Write(this BinaryWriter writer, string fieldName, object value)
        {
            writer.Write(fieldName);
            writer.Write(value == null ? string.Empty : value.ToString());
        }

        /// <summary>
        /// Writes a named whole-number field, read back with Open_Field and ReadInt32.
        /// </summary>
        public static void Write(this BinaryWriter writer, string fieldName, int value)
        {
            writer.Write(fieldName);
            writer.Write(value);
        }

        /// <summary>
        /// Whether the next field of the stream is the named one; the name is then read past, else
        /// the stream is left where it was.
        /// </summary>
        public static bool Open_Field(this BinaryReader reader, string fieldName)
        {
            Stream stream = reader.BaseStream;
            long position = stream.Position;
            if (position < stream.Length)
            {
                try
                {
                    if (reader.ReadString() == fieldName)
                    {
                        return true;
                    }
                }
                catch (IOException)
                {
                }
            }
            stream.Position = position;
            return false;
        }
    }
}
