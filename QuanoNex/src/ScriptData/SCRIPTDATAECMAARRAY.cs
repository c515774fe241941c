/*
 * Script-data ECMA array: a counted list of name-value properties closed by an end marker. The
 * count follows the list when the array is built from a list alone or when Variables is replaced.
 */
using System;
using System.Collections.Generic;

namespace QuanoNex.ScriptData
{
	public class SCRIPTDATAECMAARRAY : MYSCRIPTDATAVALUE
	{
		private uint _ecmaArrayLength;
		private List<SCRIPTDATAOBJECTPROPERTY> _variables;
		private SCRIPTDATAOBJECTEND _listTerminator;

		/// <summary>
		/// The given length is stored as passed, without being checked against the list's count.
		/// </summary>
		public SCRIPTDATAECMAARRAY(uint ecmaArrayLength, List<SCRIPTDATAOBJECTPROPERTY> variables, SCRIPTDATAOBJECTEND listTerminator)
		{
			_ecmaArrayLength = ecmaArrayLength;
			_variables = variables;
			_listTerminator = listTerminator;

			_type = MYSCRIPTDATATYPE.SCRIPTDATAECMAARRAY;
		}

		/// <summary>
		/// The length comes from the list count, and a fresh end marker is supplied, so three
		/// properties give a length of 3.
		/// </summary>
		public SCRIPTDATAECMAARRAY(List<SCRIPTDATAOBJECTPROPERTY> variables)
			: this((uint)variables.Count, variables, new SCRIPTDATAOBJECTEND())
		{
		}

		public uint ECMAArrayLength { get { return _ecmaArrayLength; } }
		/// <summary>
		/// Only assigning a new list resets the length; adding to or removing from the returned
		/// list leaves it unchanged.
		/// </summary>
		public List<SCRIPTDATAOBJECTPROPERTY> Variables { get { return _variables; } set { _variables = value; _ecmaArrayLength = (uint)value.Count; } }
		public SCRIPTDATAOBJECTEND ListTerminator { get { return _listTerminator; } }
	}
}
