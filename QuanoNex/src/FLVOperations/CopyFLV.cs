using System.IO;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Base class for reading an FLVfile and copying it with some changes.
	/// 
	/// Inherit this class and override the methods to make changes in the copy.
	/// </summary>
	public class CopyFLV : IProcessFLV
	{
		protected string inputFile;
		protected string outputFile;
		
		public CopyFLV(string inputFile, string outputFile)
		{
			this.inputFile = inputFile;
			this.outputFile = outputFile;
		}

		public string OutputFile
		{
			get
			{
				return outputFile ;
			}
		}

		public void PerformTask()
		{
			if (inputFile == outputFile) return;
			using FileStream fs = new FileStream(inputFile,FileMode.Open, FileAccess.Read, FileShare.Read);
            using FileStream fsOut = new FileStream(outputFile,FileMode.Create, FileAccess.Write, FileShare.Read);

			BinaryReader br = new BinaryReader(fs);
			BinaryWriter bw = new BinaryWriter(fsOut);

			// read the header
			FLVHeader header = FLVFileOperation.ReadHeader(br);
			header = ProcessHeader(header);
			if (header != null)
				FLVFileOperation.WriteHeader(bw,header);

			long index = 0;
			FLVTag currTag = null;
			FLVTag prevTag = null;
			FLVTag prevToPrevTag = null;
			FLVTag prevToPrevToPrevTag = null;
			// once you reach the end of this file, you are sure to be there, i.e. catch(EndOfStreamExceptioN)
			while( true ) 
			{
				try
				{
					index++;
					prevToPrevToPrevTag = prevToPrevTag;
					prevToPrevTag = prevTag;
					prevTag = currTag;
					currTag = FLVFileOperation.ReadTag(br,index);
					currTag = ProcessTag(currTag);
					if (prevToPrevToPrevTag != null)
						FLVFileOperation.WriteTag(bw,prevToPrevToPrevTag);
				}
				catch (EndOfStreamException e)
				{
					FLVFileOperation.WriteTag(bw,prevToPrevToPrevTag);
					FLVFileOperation.WriteTag(bw,prevToPrevTag);
					FLVFileOperation.WriteTag(bw,prevTag);
					break; // simply exit the loop, no need to intercept the exception further
				}
			}

			br.Close();
			fs.Close();
			bw.Close();
			fsOut.Close();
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
