/*
 * Converts between a byte buffer of type-tagged script data values and a tree of wrapper objects,
 * in both directions. Reading starts at ReadScriptData, which parses one name value and then
 * further values. ReadScriptDataValue reads a type byte and dispatches to a reader for that
 * payload, and objects, arrays and properties recurse back into it. Every reader reports the bytes
 * it consumed through an out parameter, and the top level sums these counts to know when the
 * buffer is used up. Writing mirrors the same path and the same order, with multi-byte numbers in
 * big-endian order. Strings are mapped one byte to one char through ISO-8859-1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace QuanoNex.ScriptData
{
    /// <summary>
    /// The only state kept between calls is the encoder and the buffer handed to the latest
    /// ReadScriptData call.
    /// </summary>
    public class ScriptDataOperator
    {
        /// <summary>
        /// isObjectEnd peeks into this array at the reader's position, so any read that reaches an
        /// object or ECMA array needs it to hold the same bytes as the reader's stream.
        /// </summary>
        private byte[] _rawData;
        private Encoding _encoder;

        public ScriptDataOperator()
        {
            // Strings are read a byte a char, so they are written back the same way
            _encoder = Encoding.GetEncoding("iso-8859-1");
        }

        #region Read Methods

        /// <summary>
        /// The file stores the most significant byte first; reversing on little-endian hosts gives
        /// BitConverter native order, so 0x01 0x02 yields 258. The result is signed, and callers
        /// cast it to ushort where an unsigned length is meant.
        /// </summary>
        private short Read2Bytes(BinaryReader reader)
        {
            byte[] readBytes = new byte[2];
            readBytes[0] = reader.ReadByte();
            readBytes[1] = reader.ReadByte();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(readBytes);

            return BitConverter.ToInt16(readBytes, 0);
        }

        /// <summary>
        /// Same big-endian conversion as Read2Bytes, over four bytes, giving an unsigned value;
        /// 0x00 0x00 0x01 0x00 yields 256.
        /// </summary>
        private uint Read4Bytes(BinaryReader reader)
        {
            byte[] readBytes = new byte[4];
            readBytes[0] = reader.ReadByte();
            readBytes[1] = reader.ReadByte();
            readBytes[2] = reader.ReadByte();
            readBytes[3] = reader.ReadByte();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(readBytes);

            return BitConverter.ToUInt32(readBytes, 0);
        }

        /// <summary>
        /// Reads eight bytes as a big-endian IEEE 754 double and flips them into host order before
        /// converting.
        /// </summary>
        private double Read8Bytes(BinaryReader reader)
        {
            byte[] readBytes = new byte[8];
            for (int i = 0; i < readBytes.Length; i++)
            {
                readBytes[i] = reader.ReadByte();
            }

            if (BitConverter.IsLittleEndian)
                Array.Reverse(readBytes);

            return BitConverter.ToDouble(readBytes, 0);
        }

        /// <summary>
        /// Throws before an array is allocated from a length field read from the data: with 10
        /// bytes left and a declared length of 1000, it throws instead of allocating 1000 elements.
        /// </summary>
        private void EnsureAvailable(BinaryReader reader, long count)
        {
            if (count > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new EndOfStreamException();
        }

        /// <summary>
        /// Looks ahead at the next three bytes without moving the reader and reports whether they
        /// are the 00 00 09 marker that closes an object or ECMA array.
        /// </summary>
        private bool isObjectEnd(BinaryReader reader)
        {
            if (_rawData[reader.BaseStream.Position] == 0 && _rawData[reader.BaseStream.Position + 1] == 0 &&
                _rawData[reader.BaseStream.Position + 2] == 9)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Layout is a 16-bit length followed by that many bytes, each byte widened to one char.
        /// The count comes out as 2 plus the length, so "abc" stored as 00 03 61 62 63 counts 5.
        /// </summary>
        public SCRIPTDATASTRING ReadScriptDataString(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            ushort length = (ushort)Read2Bytes(reader);
            readBytes += 2;
            char[] chars = new char[length];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = Convert.ToChar(reader.ReadByte());
                readBytes += 1;
            }
            string str = new string(chars);
            SCRIPTDATASTRING sd = new SCRIPTDATASTRING(length, str);
            return sd;
        }

        /// <summary>
        /// The payload is eight bytes with no length field.
        /// </summary>
        public DOUBLE ReadDouble(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            DOUBLE d = new DOUBLE(Read8Bytes(reader));
            readBytes += 8;
            return d;
        }

        /// <summary>
        /// A property is a name string with no type byte, followed by a full typed value; the value
        /// goes back through ReadScriptDataValue, so nested objects recurse here.
        /// </summary>
        public SCRIPTDATAOBJECTPROPERTY ReadScriptDataObjectProperty(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            int nextReadBytes;

            SCRIPTDATASTRING propertyName = ReadScriptDataString(reader, out nextReadBytes);
            readBytes += nextReadBytes;

            SCRIPTDATAVALUE propertyData = ReadScriptDataValue(reader, out nextReadBytes);
            readBytes += nextReadBytes;

            SCRIPTDATAOBJECTPROPERTY property = new SCRIPTDATAOBJECTPROPERTY(propertyName, propertyData);
            return property;
        }

        /// <summary>
        /// Reads properties until the lookahead sees the end marker, then consumes the marker. An
        /// empty object is just 00 00 09 and counts 3 bytes.
        /// </summary>
        public SCRIPTDATAOBJECT ReadScriptDataObject(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            int nextReadBytes;

            List<SCRIPTDATAOBJECTPROPERTY> objectProperties = new List<SCRIPTDATAOBJECTPROPERTY>();
            while (!isObjectEnd(reader))
            {
                objectProperties.Add(ReadScriptDataObjectProperty(reader, out nextReadBytes));
                readBytes += nextReadBytes;
            }

            SCRIPTDATAOBJECTEND listTerminator = ReadScriptDataObjectEnd(reader, out nextReadBytes);
            readBytes += nextReadBytes;

            SCRIPTDATAOBJECT ret = new SCRIPTDATAOBJECT(objectProperties, listTerminator);
            return ret;
        }

        /// <summary>
        /// Keeps the raw byte as it is, so a stored value other than 0 or 1 is written back
        /// unchanged.
        /// </summary>
        public BOOLEAN ReadBoolean(BinaryReader reader, out int readBytes)
        {
            readBytes = 1;
            BOOLEAN boolean = new BOOLEAN(reader.ReadByte());
            return boolean;
        }

        public UI16 ReadUI16(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            UI16 ui16 = new UI16((ushort)Read2Bytes(reader));
            readBytes += 2;
            return ui16;
        }

        /// <summary>
        /// The 4-byte count is stored as read, but it does not bound the loop: properties are read
        /// until the end marker, exactly as for an object.
        /// </summary>
        public SCRIPTDATAECMAARRAY ReadScriptDataECMAArray(BinaryReader reader, out int readBytes)
        {
            int nextReadBytes;
            uint length = Read4Bytes(reader);
            readBytes = 4;
            List<SCRIPTDATAOBJECTPROPERTY> variables = new List<SCRIPTDATAOBJECTPROPERTY>();
            while (!isObjectEnd(reader))
            {
                variables.Add(ReadScriptDataObjectProperty(reader, out nextReadBytes));
                readBytes += nextReadBytes;
            }
            SCRIPTDATAOBJECTEND listTerminator = ReadScriptDataObjectEnd(reader, out nextReadBytes);
            readBytes += nextReadBytes;

            SCRIPTDATAECMAARRAY ecmaArray = new SCRIPTDATAECMAARRAY(length, variables, listTerminator);
            return ecmaArray;
        }

        /// <summary>
        /// Consumes three bytes before checking them. On a mismatch it throws with those bytes
        /// attached, and the reader has already moved past them.
        /// </summary>
        public SCRIPTDATAOBJECTEND ReadScriptDataObjectEnd(BinaryReader reader, out int readBytes)
        {
            byte[] endMarker = new byte[3];
            endMarker[0] = reader.ReadByte();
            endMarker[1] = reader.ReadByte();
            endMarker[2] = reader.ReadByte();
            readBytes = 3;

            if (endMarker[0] == 0x00 && endMarker[1] == 0x00 && endMarker[2] == 0x09)
            {
                return new SCRIPTDATAOBJECTEND();
            }
            else
            {
                throw new NotAnObjectDataEndException("This is not an SCRIPTDATAOBJECTEND", endMarker);
            }
        }

        /// <summary>
        /// The count gives the number of typed values that follow, and no end marker comes after
        /// them.
        /// </summary>
        public SCRIPTDATASTRICTARRAY ReadScriptDataStrictArray(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            int nextReadBytes;

            uint length = Read4Bytes(reader);
            readBytes += 4;

            // every value takes at least its type marker byte
            EnsureAvailable(reader, length);
            SCRIPTDATAVALUE[] value = new SCRIPTDATAVALUE[length];
            // Each element carries its own type byte, so elements of a strict array may differ in
            // type.
            for (long i = 0; i < length; i++)
            {
                value[i] = ReadScriptDataValue(reader, out nextReadBytes);
                readBytes += nextReadBytes;
            }

            SCRIPTDATASTRICTARRAY ret = new SCRIPTDATASTRICTARRAY(length, value);
            return ret;
        }

        /// <summary>
        /// Ten bytes in all: an 8-byte big-endian double followed by a signed 16-bit offset.
        /// </summary>
        public SCRIPTDATADATE ReadScriptDataDate(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            double doubleVal = Read8Bytes(reader);
            readBytes += 8;
            short localDateTimeOffset = Read2Bytes(reader);
            readBytes += 2;

            SCRIPTDATADATE date = new SCRIPTDATADATE(doubleVal, localDateTimeOffset);
            return date;
        }

        /// <summary>
        /// Same scheme as ReadScriptDataString, but with a 32-bit length. EnsureAvailable rejects a
        /// length larger than the bytes left.
        /// </summary>
        public SCRIPTDATALONGSTRING ReadScriptDataLongString(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            uint length = Read4Bytes(reader);
            readBytes += 4;
            EnsureAvailable(reader, length);
            char[] chars = new char[length];
            for (long i = 0; i < length; i++)
            {
                chars[i] = Convert.ToChar(reader.ReadByte());
                readBytes += 1;
            }
            string str = new string(chars);
            SCRIPTDATALONGSTRING sd = new SCRIPTDATALONGSTRING(length, str);
            return sd;
        }

        /// <summary>
        /// Always consumes the type byte first. For MOVIECLIP, NULL and UNDEFINED, and for any byte
        /// that matches no case, no payload is read: the result holds a null inner value, and the
        /// count is 1.
        /// </summary>
        public SCRIPTDATAVALUE ReadScriptDataValue(BinaryReader reader, out int readBytes)
        {
            readBytes = 0;
            MYSCRIPTDATATYPE type = (MYSCRIPTDATATYPE)reader.ReadByte();
            readBytes += 1;
            int nextReadBytes;
            MYSCRIPTDATAVALUE sv = null;
            switch (type)
            {
                case MYSCRIPTDATATYPE.DOUBLE:
                    sv = ReadDouble(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.BOOLEAN:
                    sv = ReadBoolean(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRING:
                    sv = ReadScriptDataString(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECT:
                    sv = ReadScriptDataObject(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.MOVIECLIP:
                    break;
                case MYSCRIPTDATATYPE.NULL:
                    break;
                case MYSCRIPTDATATYPE.UNDEFINED:
                    break;
                case MYSCRIPTDATATYPE.UI16:
                    sv = ReadUI16(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAECMAARRAY:
                    sv = ReadScriptDataECMAArray(reader, out nextReadBytes);
                    readBytes += nextReadBytes; 
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECTEND:
                    sv = ReadScriptDataObjectEnd(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY:
                    sv = ReadScriptDataStrictArray(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATADATE:
                    sv = ReadScriptDataDate(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATALONGSTRING:
                    sv = ReadScriptDataLongString(reader, out nextReadBytes);
                    readBytes += nextReadBytes;
                    break;
            }
            // The wrapper keeps the type read from the byte, even when the inner value is null.
            return new SCRIPTDATAVALUE(type, sv);
        }

        /// <summary>
        /// The first value becomes Name and everything after it goes into Values. Example: in a
        /// 10-byte buffer where the name consumes 6 bytes and the next value 4, the loop stops
        /// after that one value.
        /// </summary>
        public SCRIPTDATA ReadScriptData(byte[] rawData)
        {
            // This has to be set before any read, because isObjectEnd indexes this array rather
            // than the stream.
            _rawData = rawData;
            BinaryReader reader = new BinaryReader(new MemoryStream(rawData));

            int totalReadBytes = 0;
            int nextReadBytes;

            SCRIPTDATAVALUE Name = ReadScriptDataValue(reader, out nextReadBytes);
            totalReadBytes += nextReadBytes;

            List<SCRIPTDATAVALUE> Values = new List<SCRIPTDATAVALUE>();

            // The loop ends only when the summed counts reach the buffer length, so each reader's
            // count must match the bytes it actually consumed.
            while (totalReadBytes < rawData.Length)
            {
                Values.Add(ReadScriptDataValue(reader, out nextReadBytes));
                totalReadBytes += nextReadBytes;
            }

            SCRIPTDATA sd = new SCRIPTDATA(Name, Values);
            return sd;
        }

        #endregion

        #region Write Methods

        /// <summary>
        /// Writes two bytes, most significant first; 258 comes out as 0x01 0x02.
        /// </summary>
        private void Write2Bytes(ushort value, BinaryWriter writer)
        {
            byte[] writeBytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(writeBytes);

            writer.Write(writeBytes[0]);
            writer.Write(writeBytes[1]);
            writer.Flush();
        }

        /// <summary>
        /// Signed overload, used for the date offset so that negative values keep their
        /// two's-complement bits.
        /// </summary>
        private void Write2Bytes(short value, BinaryWriter writer)
        {
            byte[] writeBytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(writeBytes);

            writer.Write(writeBytes[0]);
            writer.Write(writeBytes[1]);
            writer.Flush();
        }

        /// <summary>
        /// Writes four bytes, most significant first.
        /// </summary>
        private void Write4Bytes(uint value, BinaryWriter writer)
        {
            byte[] writeBytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(writeBytes);

            writer.Write(writeBytes[0]);
            writer.Write(writeBytes[1]);
            writer.Write(writeBytes[2]);
            writer.Write(writeBytes[3]);
            writer.Flush();
        }

        /// <summary>
        /// Writes the double's eight bytes in big-endian order, matching Read8Bytes.
        /// </summary>
        private void Write8Bytes(double value, BinaryWriter writer)
        {
            byte[] writeBytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(writeBytes);

            writer.Write(writeBytes[0]);
            writer.Write(writeBytes[1]);
            writer.Write(writeBytes[2]);
            writer.Write(writeBytes[3]);
            writer.Write(writeBytes[4]);
            writer.Write(writeBytes[5]);
            writer.Write(writeBytes[6]);
            writer.Write(writeBytes[7]);

            writer.Flush();
        }

        /// <summary>
        /// Writes the stored StringLength field rather than recomputing it, then the encoded bytes
        /// when that length is above zero. The count adds StringData.Length, which equals the bytes
        /// written because ISO-8859-1 gives one byte per char.
        /// </summary>
        public void WriteScriptDataString(SCRIPTDATASTRING scriptDataStringObject, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;

            Write2Bytes(scriptDataStringObject.StringLength, writer);
            wroteBytes += 2;

            if (scriptDataStringObject.StringLength > 0)
            {
                byte[] stringBytes = _encoder.GetBytes(scriptDataStringObject.StringData);
                writer.Write(stringBytes, 0, stringBytes.Length);
            }

            wroteBytes += scriptDataStringObject.StringData.Length;
            writer.Flush();
        }

        public void WriteDouble(DOUBLE doubleObject, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            Write8Bytes(doubleObject.Value, writer);
            wroteBytes += 8;
        }

        /// <summary>
        /// The name is written without a type byte and the value with one, mirroring
        /// ReadScriptDataObjectProperty.
        /// </summary>
        public void WriteScriptDataObjectProperty(SCRIPTDATAOBJECTPROPERTY scriptDataObjectProperty, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            int nextWroteBytes;

            WriteScriptDataString(scriptDataObjectProperty.PropertyName, writer, out nextWroteBytes);
            wroteBytes += nextWroteBytes;

            WriteScriptDataValue(scriptDataObjectProperty.PropertyData, writer, out nextWroteBytes);
            wroteBytes += nextWroteBytes;
            writer.Flush();
        }

        /// <summary>
        /// Writes the properties in list order, then the terminator object held by the value.
        /// </summary>
        public void WriteScriptDataObject(SCRIPTDATAOBJECT scriptDataObject, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            int nextWroteBytes;

            foreach (var prop in scriptDataObject.ObjectProperties)
            {
                WriteScriptDataObjectProperty(prop, writer, out nextWroteBytes);
                wroteBytes += nextWroteBytes;
                writer.Flush();
            }

            WriteScriptDataObjectEnd(scriptDataObject.ListTerminator, writer, out nextWroteBytes);
            wroteBytes += nextWroteBytes;
            writer.Flush();
        }

        /// <summary>
        /// Writes the single raw byte held by the value.
        /// </summary>
        public void WriteBoolean(BOOLEAN booleanObject, BinaryWriter writer, out int wroteBytes)
        {
            writer.Write(booleanObject.Value);
            wroteBytes = 1;
            writer.Flush();
        }

        public void WriteUI16(UI16 ui16Object, BinaryWriter writer, out int wroteBytes)
        {
            Write2Bytes(ui16Object.Value, writer);
            wroteBytes = 2;
        }

        /// <summary>
        /// Writes the stored length field as it is, not the number of entries in Variables, then
        /// each property and the terminator.
        /// </summary>
        public void WriteScriptDataECMAArray(SCRIPTDATAECMAARRAY scriptDataEcmaArrayObject, BinaryWriter writer, out int wroteBytes)
        {
            int nextWroteBytes;
            Write4Bytes(scriptDataEcmaArrayObject.ECMAArrayLength, writer);
            wroteBytes = 4;

            foreach (var variable in scriptDataEcmaArrayObject.Variables)
            {
                WriteScriptDataObjectProperty(variable, writer, out nextWroteBytes);
                wroteBytes += nextWroteBytes;
                writer.Flush();
            }

            WriteScriptDataObjectEnd(scriptDataEcmaArrayObject.ListTerminator, writer, out nextWroteBytes);
            wroteBytes += nextWroteBytes;
            writer.Flush();
        }

        /// <summary>
        /// Emits every byte in the marker's ObjectEndMarker in order and counts one per byte.
        /// </summary>
        public void WriteScriptDataObjectEnd(SCRIPTDATAOBJECTEND scriptDataObjectEnd, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            foreach (var endMarker in scriptDataObjectEnd.ObjectEndMarker)
            {
                writer.Write(endMarker);
                wroteBytes += 1;
            }
            writer.Flush();
        }

        /// <summary>
        /// Writes StrictArrayLength, then loops that many times over StrictArrayValue. The
        /// StrictArrayValue setter keeps the two in step.
        /// </summary>
        public void WriteScriptDataStrictArray(SCRIPTDATASTRICTARRAY scriptDataStrictArray, BinaryWriter writer, out int wroteBytes)
        {
            Write4Bytes(scriptDataStrictArray.StrictArrayLength, writer);
            wroteBytes = 4;
            writer.Flush();

            int nextWroteBytes;
            for (long i = 0; i < scriptDataStrictArray.StrictArrayLength; i++)
            {
                WriteScriptDataValue(scriptDataStrictArray.StrictArrayValue[i], writer, out nextWroteBytes);
                wroteBytes += nextWroteBytes;
                writer.Flush();
            }
        }

        /// <summary>
        /// Ten bytes: the double, then the signed offset, mirroring ReadScriptDataDate.
        /// </summary>
        public void WriteScriptDataDate(SCRIPTDATADATE scriptDataDateObject, BinaryWriter writer, out int wroteBytes)
        {
            Write8Bytes(scriptDataDateObject.DateTime, writer);
            wroteBytes = 8;

            Write2Bytes(scriptDataDateObject.LocalDateTimeOffset, writer);
            wroteBytes += 2;
            writer.Flush();
        }

        /// <summary>
        /// Same scheme as WriteScriptDataString, with a 32-bit length field.
        /// </summary>
        public void WriteScriptDataLongString(SCRIPTDATALONGSTRING scriptDataLongStringObject, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;

            Write4Bytes(scriptDataLongStringObject.StringLength, writer);
            wroteBytes += 4;

            if (scriptDataLongStringObject.StringLength != 0)
            {
                byte[] stringBytes = _encoder.GetBytes(scriptDataLongStringObject.StringData);
                writer.Write(stringBytes, 0, stringBytes.Length);
            }

            wroteBytes += scriptDataLongStringObject.StringData.Length;
            writer.Flush();
        }

        /// <summary>
        /// Writes only a payload, with no leading type byte, and picks the case from the payload's
        /// own Type rather than from a wrapper. Types without a payload write nothing and count 0.
        /// </summary>
        public void WriteMyScriptDataValue(MYSCRIPTDATAVALUE myScriptDataValue, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            int nextWroteBytes;
            switch (myScriptDataValue.Type)
            {
                case MYSCRIPTDATATYPE.DOUBLE:

                    WriteDouble((DOUBLE)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.BOOLEAN:
                    WriteBoolean((BOOLEAN)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRING:
                    WriteScriptDataString((SCRIPTDATASTRING)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECT:
                    WriteScriptDataObject((SCRIPTDATAOBJECT)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.MOVIECLIP:
                    break;
                case MYSCRIPTDATATYPE.NULL:
                    break;
                case MYSCRIPTDATATYPE.UNDEFINED:
                    break;
                case MYSCRIPTDATATYPE.UI16:
                    WriteUI16((UI16)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAECMAARRAY:
                    WriteScriptDataECMAArray((SCRIPTDATAECMAARRAY)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECTEND:
                    WriteScriptDataObjectEnd((SCRIPTDATAOBJECTEND)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY:
                    WriteScriptDataStrictArray((SCRIPTDATASTRICTARRAY)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATADATE:
                    WriteScriptDataDate((SCRIPTDATADATE)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATALONGSTRING:
                    WriteScriptDataLongString((SCRIPTDATALONGSTRING)myScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
            }
            writer.Flush();

        }

        /// <summary>
        /// Writes the wrapper's type byte, then casts the inner value to the class that type
        /// implies. If the inner value is of another class the cast throws InvalidCastException.
        /// Types without a payload write just the one byte.
        /// </summary>
        public void WriteScriptDataValue(SCRIPTDATAVALUE scriptDataValue, BinaryWriter writer, out int wroteBytes)
        {
            wroteBytes = 0;
            int nextWroteBytes;

            writer.Write((byte)scriptDataValue.Type);
            wroteBytes += 1;

            switch (scriptDataValue.Type)
            {
                case MYSCRIPTDATATYPE.DOUBLE:
                    WriteDouble((DOUBLE)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.BOOLEAN:
                    WriteBoolean((BOOLEAN)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRING:
                    WriteScriptDataString((SCRIPTDATASTRING)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECT:
                    WriteScriptDataObject((SCRIPTDATAOBJECT)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.MOVIECLIP:
                    break;
                case MYSCRIPTDATATYPE.NULL:
                    break;
                case MYSCRIPTDATATYPE.UNDEFINED:
                    break;
                case MYSCRIPTDATATYPE.UI16:
                    WriteUI16((UI16)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAECMAARRAY:
                    WriteScriptDataECMAArray((SCRIPTDATAECMAARRAY)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATAOBJECTEND:
                    WriteScriptDataObjectEnd((SCRIPTDATAOBJECTEND)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY:
                    WriteScriptDataStrictArray((SCRIPTDATASTRICTARRAY)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATADATE:
                    WriteScriptDataDate((SCRIPTDATADATE)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
                case MYSCRIPTDATATYPE.SCRIPTDATALONGSTRING:
                    WriteScriptDataLongString((SCRIPTDATALONGSTRING)scriptDataValue.MyScriptDataValue, writer, out nextWroteBytes);
                    wroteBytes += nextWroteBytes;
                    break;
            }
            writer.Flush();
        }

        /// <summary>
        /// Writes Name followed by each entry of Values, matching the order that ReadScriptData
        /// expects.
        /// </summary>
        public byte[] WriteScriptData(SCRIPTDATA scriptDataObject)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);

            int wroteBytes = 0;
            int nextWroteBytes;

            WriteScriptDataValue(scriptDataObject.Name, writer, out nextWroteBytes);
            wroteBytes += nextWroteBytes;
            writer.Flush();


            foreach (var sdi in scriptDataObject.Values)
            {
                WriteScriptDataValue(sdi, writer, out nextWroteBytes);
                wroteBytes += nextWroteBytes;
                writer.Flush();
            }

            writer.Flush();
            // Closing the writer also closes the MemoryStream, but ToArray still returns its
            // contents after the close.
            writer.Close();

            return ms.ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Raised when three bytes that should form an end marker differ from 00 00 09; ReadData
    /// exposes those bytes.
    /// </summary>
    public class NotAnObjectDataEndException : Exception
    {
        private byte[] _readData;

        public NotAnObjectDataEndException(string message, byte[] readData)
            : base(message)
        {
            _readData = readData;
        }

        public byte[] ReadData
        {
            get
            {
                return _readData;
            }
        }
    }

    /// <summary>
    /// Holds the element count separately from the array. The constructor takes both as given, and
    /// the StrictArrayValue setter sets the count from the array's length.
    /// </summary>
    public class SCRIPTDATASTRICTARRAY : MYSCRIPTDATAVALUE
    {
        private UInt32 _strictArrayLength;
        private SCRIPTDATAVALUE[] _strictArrayValue;

        public SCRIPTDATASTRICTARRAY(UInt32 strictArrayLength, SCRIPTDATAVALUE[] strictArrayValue)
        {
            _strictArrayLength = strictArrayLength;
            _strictArrayValue = strictArrayValue;
            _type = MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY;
        }


        public UInt32 StrictArrayLength
        {
            get
            {
                return _strictArrayLength;
            }
        }

        public SCRIPTDATAVALUE[] StrictArrayValue
        {
            get
            {
                return _strictArrayValue;
            }
            set
            {
                _strictArrayValue = value;
                _strictArrayLength = (uint)value.Length;
            }
        }
    }

    /// <summary>
    /// StringLength is what gets written to the file. The StringData setter recomputes it from the
    /// new string, and the one-argument constructor derives it the same way.
    /// </summary>
    public class SCRIPTDATASTRING : MYSCRIPTDATAVALUE
    {
        private UInt16 _stringLength;
        private string _stringData;

        public UInt16 StringLength
        {
            get
            {
                return _stringLength;
            }
        }
        public string StringData
        {
            get
            {
                return _stringData;
            }
            set
            {
                _stringLength = (UInt16)value.Length;
                _stringData = value;
            }
        }

        public SCRIPTDATASTRING(UInt16 stringLength, string stringData)
        {
            _stringLength = stringLength;
            _stringData = stringData;
            _type = MYSCRIPTDATATYPE.SCRIPTDATASTRING;
        }

        public SCRIPTDATASTRING(string stringData)
            : this((UInt16)stringData.Length, stringData)
        { }

        public override void DeSerialize(System.IO.BinaryWriter writer)
        {
            writer.Write(DeSerialize());
        }
    }

    /// <summary>
    /// Payload of a number value, read and written as eight big-endian bytes.
    /// </summary>
    public class DOUBLE : MYSCRIPTDATAVALUE
    {
        private double _value;

        public DOUBLE(double value)
        {
            _value = value;
        }

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }

    /// <summary>
    /// Base for every payload class. Each subclass constructor that sets _type fixes the value Type
    /// reports, and WriteMyScriptDataValue relies on that value. In the base, the DeSerialize
    /// overloads return an empty array or do nothing.
    /// </summary>
    public abstract class MYSCRIPTDATAVALUE : IDeSerializable
    {
        protected MYSCRIPTDATATYPE _type;

        public virtual byte[] DeSerialize()
        {
            return new byte[0];
        }

        public virtual void DeSerialize(System.IO.BinaryWriter writer)
        {
        }

        public MYSCRIPTDATATYPE Type
        {
            get
            {
                return _type;
            }
        }

        protected MYSCRIPTDATAVALUE()
        {

        }
    }

    /// <summary>
    /// Pairs a type tag with a payload; the tag alone decides how the payload is written. The
    /// MyScriptDataValue setter copies the new payload's Type into the tag, so passing null there
    /// throws NullReferenceException.
    /// </summary>
    public class SCRIPTDATAVALUE
    {
        private MYSCRIPTDATATYPE _type;
        private MYSCRIPTDATAVALUE _myScriptDataValue;

        public SCRIPTDATAVALUE(MYSCRIPTDATATYPE type, MYSCRIPTDATAVALUE myScriptDataValue)
        {
            _type = type;
            _myScriptDataValue = myScriptDataValue;
        }

        public MYSCRIPTDATATYPE Type
        {
            get
            {
                return _type;
            }
        }


        public MYSCRIPTDATAVALUE MyScriptDataValue
        {
            get
            {
                return _myScriptDataValue;
            }
            set
            {
                _myScriptDataValue = value;
                _type = value.Type;
            }
        }
    }

    /// <summary>
    /// Keeps the first value of a buffer as Name and the values that follow it, in order, as
    /// Values.
    /// </summary>
    public class SCRIPTDATA
    {
        private SCRIPTDATAVALUE _name;
        private List<SCRIPTDATAVALUE> _values;

        public SCRIPTDATA(SCRIPTDATAVALUE name, List<SCRIPTDATAVALUE> values)
        {
            _name = name;
            _values = values;
        }

        public SCRIPTDATAVALUE Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public List<SCRIPTDATAVALUE> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
            }
        }
    }

    /// <summary>
    /// Unsigned 16-bit payload, read and written as two big-endian bytes.
    /// </summary>
    public class UI16 : MYSCRIPTDATAVALUE
    {
        private UInt16 _value;

        public UI16(ushort value)
        {
            _value = value;
            _type = MYSCRIPTDATATYPE.UI16;
        }

        public UInt16 Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }

    /// <summary>
    /// Stores the raw byte read from the file instead of a bool, so any stored value survives being
    /// read and written back.
    /// </summary>
    public class BOOLEAN : MYSCRIPTDATAVALUE
    {
        private byte _value;

        public BOOLEAN(byte value)
        {
            _value = value;
            _type = MYSCRIPTDATATYPE.BOOLEAN;
        }

        public byte Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
