/*
 * End-of-list marker that stores three fixed bytes and is tagged SCRIPTDATAOBJECTEND.
 */
namespace QuanoNex.ScriptData
{
	public class SCRIPTDATAOBJECTEND : MYSCRIPTDATAVALUE
	{
		private byte[] _objectEndMarker;

		public SCRIPTDATAOBJECTEND()
		{
			// Each instance gets its own array, so changing one marker's bytes leaves other
			// markers unchanged.
			_objectEndMarker = new byte[3];
			_objectEndMarker[0] = 0x00;
			_objectEndMarker[1] = 0x00;
			_objectEndMarker[2] = 0x09;

			_type = MYSCRIPTDATATYPE.SCRIPTDATAOBJECTEND;
		}

		public byte[] ObjectEndMarker { get { return _objectEndMarker; } }
	}
}
