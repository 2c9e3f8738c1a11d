using System;

namespace LandaRen
{
    class WSFileInfo
    {
        private string _fullName;
        private long _createTime;

        public WSFileInfo(String fullName, long createTime)
        {
            this._fullName = fullName;
            this._createTime = createTime;
        }

        public string FullName
        {
            get { return this._fullName; }
        }

        public long CreateTime
        {
            get { return this._createTime; }
        }

        /// <summary>
        /// Returns only 0 or 1 and never a negative value; a newer item, or a null or foreign
        /// object, gives 0. Not a consistent ordering.
        /// </summary>
        public int CompareTo(object obj)
        {
            WSFileInfo fileInfo = obj as WSFileInfo;
            if (null == fileInfo)
                return 0;
            if (this._createTime > fileInfo._createTime)
                return 0;
            else
                return 1;
        }
    }

    class WSType
    {
    }
}
