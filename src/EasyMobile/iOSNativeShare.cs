using UnityEngine;

namespace EasyMobile
{
    public static class iOSNativeShare
    {
        public static void ShareImage(string imagePath, string message, string subject = "") 
        {
        }

        #region Support_Struct
        /// <summary>
        /// Plain value type holding the text, link, image and subject of one share; nothing shown
        /// reads or fills it.
        /// </summary>
        public struct ShareData
        {
            public string text;
            public string url;
            public string image;
            public string subject;

        }
        #endregion
    }
}
