using System;
using System.Collections.Generic;

namespace QuanoNex
{
	/// <summary>
	/// Class that represents a FLV file
	/// </summary>
	public class FLVFile
	{
		private FLVHeader flvHeader;
		private List<FLVTag> flvTags;
		internal string filePath;

		/// <summary>
		/// Returns the FLVHeader object associated with this FLVFile object
		/// </summary>
		public FLVHeader Header
		{
			get
			{
				return flvHeader;
			}
		}

		/// <summary>
		/// Gets the list of FLVTags
		/// </summary>
		public List<FLVTag> FLVTags
		{
			get
			{
				return this.flvTags;
			}
		}

		/// <summary>
		/// Function to get a particular tag
		/// </summary>
		/// <param name="index">Index of the Tag to be retrieved - 1 based, so tag index ranges from 1 to the number of tags</param>
		public FLVTag GetTag(int index)
		{
			return this.flvTags[index - 1];
		}

		/// <summary>
		/// Path of the file opened
		/// </summary>
		public string FilePath { get { return this.filePath; } }

		/// <summary>
		/// Constructor to create an FLV object
		/// </summary>
		/// <param name="header">The header for FLV</param>
		/// <param name="tags">List of the FLV tags</param>
		internal FLVFile(FLVHeader header, List<FLVTag> tags)
		{
			this.flvHeader = header;
			this.flvTags = tags;
		}

		/// <summary>
		/// Constructor to create an FLV object
		/// </summary>
		/// <param name="header">The header for FLV</param>
		internal FLVFile(FLVHeader header)
		{
			this.flvHeader = header;
			this.flvTags = new List<FLVTag>();
		}

		/// <summary>
		/// Function to insert a tag at a given index
		/// </summary>
		/// <param name="tag">Tag to be inserted</param>
		/// <param name="index">Index at which the tag needs to be inserted</param>
		public void InsertTag(FLVTag tag, int index)
		{
			this.flvTags.Insert(index, tag);
		}

		/// <summary>
		/// Function to convert milliseconds to timestamp
		/// </summary>
		/// <param name="milliseconds">Milliseconds to convert</param>
		/// <returns>String representing timestamp HH:MM:SS:mmm</returns>
		public static string GetTimeStamp(long milliseconds)
		{
			TimeSpan timeSpan = TimeSpan.FromMilliseconds(milliseconds);
			
			int totalHours = timeSpan.Hours; 
			totalHours += (timeSpan.Days * 24);

			string hoursString;
			if (totalHours < 10) hoursString = "0" + totalHours.ToString();
			else hoursString = totalHours.ToString();

			string minutesString;
			if (timeSpan.Minutes > 9) minutesString = timeSpan.Minutes.ToString();
			else minutesString = "0" + timeSpan.Minutes.ToString();

			string secondsString;
			if (timeSpan.Seconds > 9) secondsString = timeSpan.Seconds.ToString();
			else secondsString = "0" + timeSpan.Seconds.ToString();

			string millisecondsString;
			if (timeSpan.Milliseconds > 99) millisecondsString = timeSpan.Milliseconds.ToString();
			else if (timeSpan.Milliseconds > 9) millisecondsString = "0" + timeSpan.Milliseconds.ToString();
			else millisecondsString = "00" + timeSpan.Milliseconds.ToString();

			
			return hoursString + ":" + minutesString + ":" + secondsString + ":" + millisecondsString;

		}

		/// <summary>
		/// Function to convert time to milliseconds
		/// </summary>
		/// <param name="timestamp">Timstamp to convert to milliseconds in format HH:MM:SS:mmm</param>
		/// <returns>Milliseconds</returns>
		public static long GetMilliseconds(string timestamp)
		{
			string[] times = timestamp.Split(':');
			long hours = Convert.ToInt32(times[0]);
			int minutes = Convert.ToInt32(times[1]);
			int seconds = Convert.ToInt32(times[2]);
			int milliseconds = Convert.ToInt32(times[3]);
			long totalMilliseconds = milliseconds + seconds * 1000 + minutes * 60 * 1000 + hours * 60 * 60 * 1000;
			return totalMilliseconds;
		}


	}
}
