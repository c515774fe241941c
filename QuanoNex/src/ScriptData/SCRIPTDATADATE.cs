/*
 * Script-data date value that holds a double time and a short local offset, both settable, and is
 * tagged SCRIPTDATADATE.
 */
using System;

namespace QuanoNex.ScriptData
{
	public class SCRIPTDATADATE : MYSCRIPTDATAVALUE
	{
		private double _dateTime;
		private short _localDateTimeOffset;

		public double DateTime { get { return _dateTime; } set { _dateTime = value; } }
		public short LocalDateTimeOffset { get { return _localDateTimeOffset; } set { _localDateTimeOffset = value; } }

		public SCRIPTDATADATE(double dateTime, short localDateTimeOffset)
		{
			_dateTime = dateTime;
			_localDateTimeOffset = localDateTimeOffset;

			// The type tag lets code handling the shared base class tell this value kind apart.
			_type = MYSCRIPTDATATYPE.SCRIPTDATADATE;
		}
	}
}
