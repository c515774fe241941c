/*
 * Reads an FLV file without writing anything and keeps two values for the caller: the timestamp of
 * the last tag read and the duration entry found in an onMetaData script tag. ReadFLV.PerformTask
 * calls ProcessTag for each tag in order, so after it returns, LastTimeStamp holds the final tag's
 * value.
 */
using System;
using System.Collections.Generic;
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for ReadFLVDuration.
	/// </summary>
	public class ReadFLVDuration : ReadFLV
	{
		private long _lastTimeStamp = 0;
		private double _duration = 0;
		
		public ReadFLVDuration(string inputFile) : base(inputFile)
		{
		}

		public override FLVTag ProcessTag(FLVTag tag)
		{
			_lastTimeStamp = tag.TimeStampLong;

			if (tag.TagType == "Data")
			{
				SCRIPTDATA sd = tag.ScriptData;
				string strOnMetaData = ((SCRIPTDATASTRING)(sd.Name.MyScriptDataValue)).StringData;
				if (strOnMetaData == "onMetaData")
				{
					List<SCRIPTDATAOBJECTPROPERTY> vars = ((SCRIPTDATAECMAARRAY)(sd.Values[0].MyScriptDataValue)).Variables;
					foreach (SCRIPTDATAOBJECTPROPERTY prop in vars)
					{
						if (prop.PropertyName.StringData.ToLower() == "duration")
						{
							// A duration found later, in the same tag or in another onMetaData
							// tag, overwrites an earlier one.
							_duration = ((DOUBLE)(prop.PropertyData.MyScriptDataValue)).Value;
						}
					}
				}
			}
			return tag;
		}

		public long LastTimeStamp
		{
			get
			{
				return _lastTimeStamp;
			}
		}

		public double Duration
		{
			get
			{
				return _duration;
			}
		}

		public override FLVHeader ProcessHeader(FLVHeader header)
		{
			return header;
		}
	}
}
