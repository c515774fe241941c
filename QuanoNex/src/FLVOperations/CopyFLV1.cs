using System.IO;
using System.Collections.Generic;

namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Base class for reading an FLVfile and copying it with some changes.
	/// 
	/// Inherit this class and override the methods to make changes in the copy.
	/// </summary>
	public class CopyFLV1
	{
		protected string inputFile;
		protected string outputFile;
		
		public CopyFLV1(string inputFile, string outputFile)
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
			while( true ) 
			{
				try
				{
					index++;
					FLVTag origTag = FLVFileOperation.ReadTag(br,index);
					List<FLVTag> tags = ProcessTag(origTag);
					if (tags != null)
					{
						foreach (FLVTag tag in tags)
						{
							FLVFileOperation.WriteTag(bw,tag);
						}
					}
				}
				catch (EndOfStreamException e)
				{
					List<FLVTag> tags = ProcessTag(null);
					if (tags != null)
					{
						foreach (FLVTag tag in tags)
						{
							FLVFileOperation.WriteTag(bw,tag);
						}
					}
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

		public virtual List<FLVTag> ProcessTag(FLVTag tag)
		{
			return null;
		}
	}
}
