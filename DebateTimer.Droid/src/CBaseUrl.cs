/*
 * Maps an eBaseUrlLocation to a URL in the app's bundled asset folder, and reads a text asset
 * through the main activity's AssetManager.
 */
using System.IO;
using Android.Content;
using Android.Graphics;

[assembly: Xamarin.Forms.Dependency(typeof(DebateTimer.Droid.CBaseUrl))]
namespace DebateTimer.Droid
{
    public class CBaseUrl : IBaseUrl
    {
        public string Get(eBaseUrlLocation myLocation)
        {
            string strURL = string.Format("file:///android_asset/{0}/", myLocation.ToString());
            return strURL;
        }

        public string GetTextFileContent(string myPath)
        {
            string strRet = "";

            if (!string.IsNullOrWhiteSpace(myPath))
            {
                // myPath only decides whether anything is read. The asset opened is always
                // Constants._DEFAULT_WEB_HELP_HOME, and a blank path returns "".
                using (StreamReader stream = new StreamReader(MainActivity.Main_Activity.Assets.Open(Constants._DEFAULT_WEB_HELP_HOME)))
                {
                    strRet = stream.ReadToEnd();
                }
            }

            return strRet;
        }
    }
}
