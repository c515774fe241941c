using QuanoNex.ScriptData;


namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for IProcessFLV.
	/// </summary>
	public interface IProcessFLV
	{
		void PerformTask();
		FLVHeader ProcessHeader(FLVHeader header);
		FLVTag ProcessTag(FLVTag tag);
	}
}
