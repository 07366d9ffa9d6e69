/*
 * Loads the Datamodel asset from Resources using AppConfig's folder and name, then sets ready
 * whether or not the asset was found.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class DAO : Singleton<DAO>
{
    public Datamodel data { get; private set; }

    public bool ready;

    private static string jsonString;

    public ScriptableObject so;

    public void Init()
    {
        string dataModelPath = Path.Combine(AppConfig.dataModelFolder, AppConfig.assetDataModelName);

        this.data = Resources.Load<Datamodel>(dataModelPath);
        this.ready = true;
    }

    public bool IsReady()
    {
        return this.ready;
    }

    public Datamodel GetDatamodel()
    {
        return data;
    }
}
