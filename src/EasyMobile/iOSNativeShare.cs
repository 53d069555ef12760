using UnityEngine;

namespace EasyMobile
{
    public static class iOSNativeShare
    {
        public static void ShareImage(string imagePath, string message, string subject = "") 
        {
            ShareData data = new ShareData();
            data.text = message;
            data.image = imagePath;
            data.subject = subject;
            iOS.ShareSheet.Present(data);
        }

        #region Support_Struct
        /// <summary>
        /// Plain value type holding the text, link, image and subject of one share; ShareImage fills
        /// it and hands it to the native share sheet.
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
