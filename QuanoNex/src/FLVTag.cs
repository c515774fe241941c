using System;
using QuanoNex.ScriptData;

namespace QuanoNex
{
	/// <summary>
	/// Class that represents an FLV Tag
	/// </summary>
	public class FLVTag
	{
		internal byte tagType;
		internal int dataSize;
		internal long timeStamp;
		internal int streamId;
		internal byte[] data;
		internal long index;
		internal int prevTagLength;
		private ScriptData.SCRIPTDATA _scriptData = null;

		/// <summary>
		/// Constructor to create a Tag object
		/// </summary>
		internal FLVTag(byte tagType, int dataSize, long timeStamp, int streamId, byte[] data, long index, int prevTagLength)
		{
			this.tagType = tagType;
			this.dataSize = dataSize;
			this.timeStamp = timeStamp;
			this.streamId = streamId;
			this.data = data;
			if (TagType == "Data")
			{
				_scriptData = new ScriptDataOperator().ReadScriptData(data);
			}
			this.index = index;
			this.prevTagLength = prevTagLength;
		}

		/// <summary>
		/// Constructor to create a Tag object
		/// </summary>
		internal FLVTag(byte tagType, int dataSize, long timeStamp, int streamId, long index, int prevTagLength)
		{
			this.tagType = tagType;
			this.dataSize = dataSize;
			this.timeStamp = timeStamp;
			this.streamId = streamId;
			this.data = null;
			this.index = index;
			this.prevTagLength = prevTagLength;
		}

		/// <summary>
		/// Gets the index of the tag in the FLVFile - a 1 based value!
		/// </summary>
		public string Index
		{
			get
			{
				return index.ToString();
			}
		}


		/// <summary>
		/// Gets the tag type string
		/// </summary>
		public string TagType
		{
			get
			{
				if (tagType == 8) return "Audio";
				else if (tagType == 9) return "Video";
				else if (tagType == 18) return "Data";
				else return "Unknown";
			}
		}

		/// <summary>
		/// Gets the tag length
		/// </summary>
		public string TagLength
		{
			get
			{
				return this.dataSize.ToString();
			}
		}

		/// <summary>
		/// Gets the timestamp of the tag, in the format HH:MM:SS:mmm
		/// </summary>
		public string TimeStamp
		{
			get
			{
				return FLVFile.GetTimeStamp(this.timeStamp);
			}
		}



		/// <summary>
		/// Gets the TimeStamp Long value
		/// </summary>
		public long TimeStampLong
		{
			get
			{
				return this.timeStamp;
			}
		}

		/// <summary>
		/// Gets the raw tag data
		/// </summary>
		public byte[] TagData
		{
			get
			{
				if (data == null && _scriptData != null)
				{
					return new ScriptDataOperator().WriteScriptData(_scriptData);
				}
				else return data;
			}
		}

		/// <summary>
		/// The Length of the previous tag
		/// </summary>
		public int PreviousTagLength
		{
			get
			{
				return this.prevTagLength;
			}
		}

		/// <summary>
		/// ScriptData if it exists, else null
		/// </summary>
		public ScriptData.SCRIPTDATA ScriptData
		{
			get
			{
				return _scriptData;
			}
		}

		/// <summary>
		/// Sets the Script Data of a tag
		/// </summary>
		/// <param name="scriptData">ScriptData</param>
		public void SetScriptData(ScriptData.SCRIPTDATA scriptData)
		{
			if (TagType == "Data")
			{
				_scriptData = scriptData;
				data = new ScriptDataOperator().WriteScriptData(_scriptData);
				dataSize = data.Length;
			}
		}

		/// <summary>
		/// Sets the Raw Tag data for the tag - useful when the data for a tag is onnly 
		/// available as a blob of data in a file separate from FLV file
		/// </summary>
		/// <param name="tagData">Tag Data</param>
		public void SetRawTagData(byte[] tagData)
		{
			data = tagData;
			_scriptData = null;
			dataSize = tagData.Length;
		}
	}
}
