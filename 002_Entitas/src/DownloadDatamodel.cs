/*
 * Replaces the local data model file with a remote copy when one is offered. If an internet check
 * passes, it fetches a JSON config. When that config lists an entry for this app version and
 * platform, it downloads the entry's url and writes the text to a file under persistent data.
 * ready turns true once the download is written or as soon as a step is skipped.
 */
using System.IO;
using UnityEngine;

public static class DownloadDatamodel
{
    private static bool ready;
    private static string filePath;

    private static string fileName = "ehlorc.mrs";

    public static void Init()
    {
        filePath = Path.Combine(Application.persistentDataPath, fileName);

        if(Jalvinix.Common.Utils.CheckForInternetConnection("http://www.google.com"))
        {
            Singleton<Bow3WebClient>.Instance.GetDMConfigURL(AppConfig.DMCheckerURL, (res) =>
            {
                LitJson.JsonData json = LitJson.JsonMapper.ToObject(res.text);

                string operatingSystem = Jalvinix.Common.Utils.GetRuntimePlatform();
                if (!json["versions"].ContainsKey(Application.version) || !json["versions"][Application.version].ContainsKey(operatingSystem))
                {
                    ready = true;
                    return;
                }
                string url = json["versions"][Application.version][operatingSystem]["url"].ToString();

                Download(url);
                
            });
        }
        else
        {
            ready = true;
        }
    }

    private static void Download(string url)
    {
        Singleton<Bow3WebClient>.Instance.GetDMConfigURL(url, (res) =>
        {
            File.WriteAllText(filePath, res.text);

            ready = true;
        });
    }

    public static bool IsReady()
    {
        return ready;
    }
}
