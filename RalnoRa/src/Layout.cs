/*
 * Holds one layout's id, name, index and creation time. PlaybackFreezeRepair compares CreateTime
 * against event times to decide whether a pod event's layoutId was valid yet.
 */
using System;

namespace RalnoRa
{
    public class Layout
    {
        private double _createTime;
        private int _index;
        private string _name;
        private string _layoutId;

        public double CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        

        /// <summary>
        /// Rounds CreateTime to the nearest whole number with Convert.ToInt64 before formatting, so
        /// 1500.4 formats as 1500.
        /// </summary>
        public string CreateTimeString
        {
            get { return QuanoNex.FLVFile.GetTimeStamp(Convert.ToInt64(CreateTime)); }
            
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string LayoutId
        {
            get { return _layoutId; }
            set { _layoutId = value; }
        }

    }
}
