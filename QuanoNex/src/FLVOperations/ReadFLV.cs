using System.IO;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for ReadFLV.
	/// </summary>
	public class ReadFLV : IProcessFLV
	{
		private string inputFileName;

		public ReadFLV(string inputFileName)
		{
			this.inputFileName = inputFileName;
		}

		public void PerformTask()
		{
			using FileStream fs = new FileStream(inputFileName,FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader br = new BinaryReader(fs);

			// read the header
			FLVHeader header = FLVFileOperation.ReadHeader(br);
			header = ProcessHeader(header);

			long index = 0;
			// once you reach the end of this file, you are sure to be there, i.e. catch(EndOfStreamExceptioN)
			while( true ) 
			{
				try
				{
					index++;
					FLVTag tag = FLVFileOperation.ReadTag(br,index);
					tag = ProcessTag(tag);
				}
				catch (EndOfStreamException e)
				{
					break; // simply exit the loop, no need to intercept the exception further
				}
			}
			br.Close();
			fs.Close();
		}

		public virtual FLVHeader ProcessHeader(FLVHeader header)
		{
			return header;
		}

		public virtual FLVTag ProcessTag(FLVTag tag)
		{
			return tag;
		}
	}
}
