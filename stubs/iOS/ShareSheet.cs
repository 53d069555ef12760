// Stand-in for iOS's native share sheet, which these machines lack: it prints what would be shared.
using System;
using System.Linq;

namespace iOS
{
    /// <summary>
    /// Takes one share, a struct of strings as the native side receives it, and prints its fields.
    /// </summary>
    public static class ShareSheet
    {
        public static void Present(object shareData)
        {
            string fields = string.Join(", ", shareData.GetType().GetFields().Select(field => field.Name + " \"" + field.GetValue(shareData) + "\""));
            Console.WriteLine("iOS share sheet: " + fields);
        }
    }
}
