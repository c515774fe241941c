using System.IO;
namespace QuanoNex.ScriptData
{
	/// <summary>
	/// Summary description for IDeSerializable.
	/// </summary>
	public interface IDeSerializable
	{
		byte[] DeSerialize();
		void DeSerialize(BinaryWriter writer);
	}
}
