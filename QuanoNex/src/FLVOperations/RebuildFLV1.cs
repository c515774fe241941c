/*
 * Copies an FLV file while rebuilding timestamps from "pacingTick" script tags. Tags are held in a
 * buffer until a pacingTick tag arrives; its first value gives the true time, and the buffered
 * tags, the tick included, are spread between the previous tick's time and this one, then returned
 * to CopyFLV1 for writing. At end of file CopyFLV1 calls ProcessTag with null, and any leftover
 * tags get the last tick's time.
 */
using System.Collections.Generic;
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for RebuildFLV1.
	/// </summary>
	public class RebuildFLV1:CopyFLV1
	{
		List<FLVTag> buffer;
		List<FLVTag> buffer1;
		long lastTimestamp;

		public RebuildFLV1(string inputFile, string outputFile) : base(inputFile, outputFile)
		{
			buffer = new List<FLVTag>();
			buffer1 = new List<FLVTag>();
			lastTimestamp = -1;
		}

		public override List<FLVTag> ProcessTag(FLVTag tag)
		{
			if (tag == null) //this means end of file
			{
				if (buffer.Count > 0)
				{
					if (lastTimestamp >= 0)
					{
						foreach(FLVTag bufTag in buffer)
						{
							bufTag.timeStamp = lastTimestamp;
						}
					}
					return buffer;
				}
				else
					return null;
			}

			buffer.Add(tag);
			
			bool initialized = false;
			if (tag.TagType == "Data")
			{
				SCRIPTDATA sd = tag.ScriptData;
				try
				{
					string s1 = ((SCRIPTDATASTRING)(sd.Name.MyScriptDataValue)).StringData;
					if (s1 == "pacingTick")
					{
						long correctPacingTick = (long)((DOUBLE)(sd.Values[0].MyScriptDataValue)).Value;
						long currTimestamp;
						long timestampGap;
						if (lastTimestamp == -1) // very first pacing tag
						{
							// Before the first tick there is nothing to spread from, so every
							// buffered tag gets that tick's own time.
							currTimestamp = correctPacingTick;
							timestampGap = 0;
						}
						else
						{
							currTimestamp = lastTimestamp;
							// For example, with a previous tick at 1000, a new tick at 2000 and
							// four buffered tags, the gap is 250 and the tags are stamped 1250,
							// 1500, 1750 and 2000.
							timestampGap = (correctPacingTick - lastTimestamp) / buffer.Count;
						}
						foreach(FLVTag bufTag in buffer)
						{
							currTimestamp = currTimestamp + timestampGap;
							if (currTimestamp > correctPacingTick)
								bufTag.timeStamp = correctPacingTick;
							else 
								bufTag.timeStamp = currTimestamp;
						}
						buffer1 = buffer;
						buffer = new List<FLVTag>(); // now the variable is free to lead another set of 'buffered' tags
						
						// switch flag
						initialized = true;
						lastTimestamp = correctPacingTick;
					}
				}
				catch
				{
				}
			}

			if (initialized) return buffer1;
			return null;
		}
	}
}
