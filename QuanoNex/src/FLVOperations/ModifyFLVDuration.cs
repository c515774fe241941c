/*
 * Copies an FLV file while rewriting the duration entry of the onMetaData script tag to a given
 * value. CopyFLV.PerformTask passes every tag through ProcessTag, and once a duration has been
 * replaced the flag lets later tags pass unchanged.
 */
using System;
using System.Collections.Generic;
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for ModifyFLVDuration.
	/// </summary>
	public class ModifyFLVDuration:CopyFLV
	{
		private double _newDuration;
		private bool _durationFixed = false;

		public ModifyFLVDuration(string inputFile, string outputFile, long newDurationInMs) : base(inputFile, outputFile)
		{
			// The value is kept in seconds, so 90500 ms becomes 90.5.
			_newDuration = newDurationInMs / 1000.0;
		}

		public override FLVTag ProcessTag(FLVTag tag)
		{
			if (_durationFixed) return tag;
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
							// The key is matched without regard to case, and the edited structure
							// is handed back to the tag through SetScriptData.
							prop.PropertyData.MyScriptDataValue = new DOUBLE(_newDuration);
							tag.SetScriptData(sd);
							_durationFixed = true;
						}
					}
				}
			}
			return tag;
		}
	}
}
