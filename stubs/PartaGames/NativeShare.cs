// Stand-in for the PartaGames NativeShare plugin: the phone's share sheet is not here, so what it
// would be handed is printed.
using System.IO;
using UnityEngine;

namespace PartaGames.Social
{
    public static class NativeShare
    {
        public static void Share(string title, string text, string fileProviderName)
        {
            Debug.Log("Share: " + title + " | " + text);
        }

        public static void Share(string title, string text, string filePath, string mimeType, string fileProviderName)
        {
            Debug.Log("Share: " + title + " | " + text + " | " + filePath + " (" + mimeType + ", " + new FileInfo(filePath).Length + " bytes)");
        }
    }
}
