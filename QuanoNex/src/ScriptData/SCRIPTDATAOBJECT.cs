/*
 * Script-data object: a list of named properties followed by an end marker, tagged
 * SCRIPTDATAOBJECT.
 */
using System.Collections.Generic;

namespace QuanoNex.ScriptData
{
	public class SCRIPTDATAOBJECT : MYSCRIPTDATAVALUE
	{
		private List<SCRIPTDATAOBJECTPROPERTY> _objectProperties;
		private SCRIPTDATAOBJECTEND _listTerminator;

		public SCRIPTDATAOBJECT(List<SCRIPTDATAOBJECTPROPERTY> objectProperties, SCRIPTDATAOBJECTEND listTerminator)
		{
			_objectProperties = objectProperties;
			_listTerminator = listTerminator;

			_type = MYSCRIPTDATATYPE.SCRIPTDATAOBJECT;
		}

		/// <summary>
		/// The property list can be swapped out whole, but the terminator set in the constructor
		/// cannot be changed through this class.
		/// </summary>
		public List<SCRIPTDATAOBJECTPROPERTY> ObjectProperties { get { return _objectProperties; } set { _objectProperties = value; } }
		public SCRIPTDATAOBJECTEND ListTerminator { get { return _listTerminator; } }
	}
}
