/*
 * Script-data long string that keeps its text alongside an explicit length, tagged
 * SCRIPTDATALONGSTRING.
 */
namespace QuanoNex.ScriptData
{
	public class SCRIPTDATALONGSTRING : MYSCRIPTDATAVALUE
	{
		private uint _stringLength;
		private string _stringData;

		public uint StringLength { get { return _stringLength; } }
		/// <summary>
		/// Setting the text recomputes the length from its character count, so "abc" sets 3.
		/// </summary>
		public string StringData { get { return _stringData; } set { _stringLength = (uint)value.Length; _stringData = value; } }

		/// <summary>
		/// This constructor keeps whatever length it is given, even if it differs from the string.
		/// </summary>
		public SCRIPTDATALONGSTRING(uint stringLength, string stringData)
		{
			_stringLength = stringLength;
			_stringData = stringData;

			_type = MYSCRIPTDATATYPE.SCRIPTDATALONGSTRING;
		}

		public SCRIPTDATALONGSTRING(string stringData)
			: this((uint)stringData.Length, stringData)
		{

		}
	}
}
