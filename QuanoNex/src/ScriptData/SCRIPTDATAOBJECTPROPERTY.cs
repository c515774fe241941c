/*
 * Pairs a property name string with its value, for use in the property lists of script-data
 * objects and ECMA arrays.
 */
namespace QuanoNex.ScriptData
{
	public class SCRIPTDATAOBJECTPROPERTY : MYSCRIPTDATAVALUE
	{
		private SCRIPTDATASTRING _propertyName;
		private SCRIPTDATAVALUE _propertyData;

		/// <summary>
		/// Unlike the sibling value classes, this constructor assigns no _type.
		/// </summary>
		public SCRIPTDATAOBJECTPROPERTY(SCRIPTDATASTRING propertyName, SCRIPTDATAVALUE propertyData)
		{
			_propertyName = propertyName;
			_propertyData = propertyData;
		}

		public SCRIPTDATASTRING PropertyName { get { return _propertyName; } set { _propertyName = value; } }
		public SCRIPTDATAVALUE PropertyData { get { return _propertyData; } set { _propertyData = value; } }
	}
}
