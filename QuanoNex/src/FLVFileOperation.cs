using System;
using System.Text;
using System.IO;
using QuanoNex.ScriptData;

namespace QuanoNex
{
	/// <summary>
	/// Class for performing FLV File operations
	/// </summary>
	public static class FLVFileOperation
	{
		/// <summary>
		/// Read FLV File
		/// </summary>
		/// <param name="filePath">FLV file path</param>
		/// <returns>FLV File object</returns>
		public static FLVFile ReadFLVFile(string filePath)
		{
			using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			BinaryReader reader = new BinaryReader(fileStream);

			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			FLVHeader header = ReadHeader(reader);
			FLVFile flvFile = new FLVFile(header);
			flvFile.filePath = filePath;

			long index = 0;
			while (true)
			{
				try
				{
					index++;
					flvFile.FLVTags.Add(ReadTag(reader, index));
				}
				catch (EndOfStreamException)
				{
					try
					{
						reader.Close();
					}
					catch
					{
					}

					try
					{
						fileStream.Close();
					}
					catch
					{
					}
					break;
				}
			}

			return flvFile;
		}

		public static FLVFile ReadFLVFileLight(string filePath)
		{
			using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			BinaryReader reader = new BinaryReader(fileStream);

			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			FLVHeader header = ReadHeader(reader);
			FLVFile flvFile = new FLVFile(header);
			flvFile.filePath = filePath;

			long index = 0;
			while (true)
			{
				try
				{
					index++;
					FLVTag tag = ReadTag(reader, index);
					tag.data = null;
					flvFile.FLVTags.Add(tag);
				}
				catch (EndOfStreamException)
				{
					try
					{
						reader.Close();
					}
					catch
					{
					}

					try
					{
						fileStream.Close();
					}
					catch
					{
					}
					break;
				}
			}

			return flvFile;
		}

		/// <summary>
		/// Function to Write FLV File to specified FLVFile
		/// </summary>
		/// <param name="flvFile">FLV File to write</param>
		/// <param name="filePath">FLV File path to write to</param>
		public static void WriteFLVFile(FLVFile flvFile, string filePath)
		{
			using FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
			BinaryWriter writer = new BinaryWriter(fileStream);

			writer.BaseStream.Seek(0, SeekOrigin.Begin);
			WriteHeader(writer, flvFile.Header);
			for (int i = 0; i < flvFile.FLVTags.Count; i++)
			{
				WriteTag(writer, flvFile.FLVTags[i]);
			}

			writer.Flush();
			writer.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Function to read FLV File Header from a binary reader
		/// </summary>
		/// <param name="reader">Binary reader object</param>
		/// <returns>FLV Header</returns>
		public static FLVHeader ReadHeader(BinaryReader reader)
		{
			char signature1 = reader.ReadChar();
			char signature2 = reader.ReadChar();
			char signature3 = reader.ReadChar();
			byte version = reader.ReadByte();
			byte audioAndVideo = reader.ReadByte();

			int headerLength = Read4Bytes(reader);
			int prevTagLength = Read4Bytes(reader);
			return new FLVHeader(signature1, signature2, signature3, version, audioAndVideo, headerLength, prevTagLength);
		}

		/// <summary>
		/// Function to read FLV Tag from a binary reader
		/// </summary>
		/// <param name="reader">Binary reader object</param>
		/// <param name="index">Index of the new tag</param>
		/// <returns>FLVTag object</returns>
		public static FLVTag ReadTag(BinaryReader reader, long index)
		{
			byte tagType =reader.ReadByte();

			int dataSize = Read3Bytes(reader);
			long timeStamp = ReadTimeStamp(reader);
			int streamId = Read3Bytes(reader);
			byte[] data = reader.ReadBytes(dataSize);
			int prevTagLength = Read4Bytes(reader);

			return new FLVTag(tagType, dataSize, timeStamp, streamId, data, index, prevTagLength);
		}

		public static FLVTag CreateFLVTag(byte tagType, long timeStamp, byte[] data, long index)
		{
			int dataSize = data.Length;
			int streamId = 0;
			int prevTagLength = dataSize + 11;

			return new FLVTag(tagType, dataSize, timeStamp, streamId, data, index, prevTagLength);
		}

		/// <summary>
		/// Function to read a tags timestamp from a binary reader
		/// </summary>
		/// <param name="reader">Binary reader object</param>
		/// <returns>timestamp value</returns>
		public static long ReadTimeStamp(BinaryReader reader)
		{
			byte[] timestampBytes = new byte[8];
			timestampBytes[5] = reader.ReadByte();
			timestampBytes[6] = reader.ReadByte();
			timestampBytes[7] = reader.ReadByte();
			timestampBytes[4] = reader.ReadByte();

			timestampBytes[0] = 0;
			timestampBytes[1] = 0;
			timestampBytes[2] = 0;
			timestampBytes[3] = 0;
			if (BitConverter.IsLittleEndian) Array.Reverse(timestampBytes);
			return BitConverter.ToInt64(timestampBytes, 0);
		}

		/// <summary>
		/// Function to write the timestamp to stream
		/// </summary>
		/// <param name="writer">Binary writer object</param>
		/// <param name="timestampValue">Timstamp value to write</param>
		public static void WriteTimestamp(BinaryWriter writer, long timestampValue)
		{
			byte[] timestampBytes = BitConverter.GetBytes(timestampValue);
			if (BitConverter.IsLittleEndian) Array.Reverse(timestampBytes);
			writer.Write(timestampBytes[5]);
			writer.Write(timestampBytes[6]);
			writer.Write(timestampBytes[7]);
			writer.Write(timestampBytes[4]);

		}

		/// <summary>
		/// Function to write the header to stream
		/// </summary>
		/// <param name="writer">Binary writer object</param>
		/// <param name="header">Header to write</param>
		public static void WriteHeader(BinaryWriter writer, FLVHeader header)
		{
			writer.Write(header.signature1);
			writer.Write(header.signature2);
			writer.Write(header.signature3);
			writer.Write(header.version);
			writer.Write(header.audioAndVideo);
			Write4Bytes(writer, header.headerLength);
			Write4Bytes(writer, header.prevTagLength);

			writer.Flush();
		}

		/// <summary>
		/// Function to Write the Tag to stream
		/// </summary>
		/// <param name="writer">Binary writer object</param>
		/// <param name="tag">Tag to write</param>
		public static void WriteTag(BinaryWriter writer, FLVTag tag)
		{
			writer.Write(tag.tagType);
			Write3Bytes(writer, tag.dataSize);
			WriteTimestamp(writer, tag.timeStamp);
			Write3Bytes(writer, tag.streamId);
			writer.Write(tag.data);
			Write4Bytes(writer, tag.prevTagLength);

			writer.Flush();
		}

		#region Private helpers

		private static int Read3Bytes(BinaryReader reader)
		{
			byte[] threeBytes = new byte[4];
			threeBytes[0] = 0;
			threeBytes[1] = reader.ReadByte();
			threeBytes[2] = reader.ReadByte();
			threeBytes[3] = reader.ReadByte();

			if (BitConverter.IsLittleEndian) Array.Reverse(threeBytes);
			return BitConverter.ToInt32(threeBytes, 0);
		}

		private static int Read4Bytes(BinaryReader reader)
		{
			byte[] fourBytes = new byte[4];
			fourBytes[0] = reader.ReadByte();
			fourBytes[1] = reader.ReadByte();
			fourBytes[2] = reader.ReadByte();
			fourBytes[3] = reader.ReadByte();

			if (BitConverter.IsLittleEndian) Array.Reverse(fourBytes);
			return BitConverter.ToInt32(fourBytes, 0);
		}

		private static void Write3Bytes(BinaryWriter writer, int value)
		{
			byte[] data = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian) Array.Reverse(data);
			writer.Write(data[1]);
			writer.Write(data[2]);
			writer.Write(data[3]);
			writer.Flush();
		}


		private static void Write4Bytes(BinaryWriter writer, int value)
		{
			byte[] data = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian) Array.Reverse(data);
			writer.Write(data[0]);
			writer.Write(data[1]);
			writer.Write(data[2]);
			writer.Write(data[3]);
			writer.Flush();
		}
		#endregion
	}
}
