using System;

namespace QuanoNex
{
	/// <summary>
	/// Class that represents FLV File Header
	/// </summary>
	public class FLVHeader
	{
		internal char signature1;
		internal char signature2;
		internal char signature3;
		internal byte version;
		internal byte audioAndVideo;
		internal int headerLength;
		internal int prevTagLength;

		internal FLVHeader(char signature1, char signature2, char signature3, byte version, byte audioAndVideo, int headerLength, int prevTagLength)
		{
			this.signature1 = signature1;
			this.signature2 = signature2;
			this.signature3 = signature3;
			this.version = version;
			this.audioAndVideo = audioAndVideo;
			this.headerLength = headerLength;
			this.prevTagLength = prevTagLength;
		}

		/// <summary>
		/// Gets File Type
		/// </summary>
		public string FileType
		{
			get
			{
				return (this.signature1.ToString() + this.signature2.ToString() + this.signature3.ToString());
			}
		}

		/// <summary>
		/// Gets the version of the FLV
		/// </summary>
		public string FLVVersion
		{
			get
			{
				return this.version.ToString();
			}
		}
	}
}
