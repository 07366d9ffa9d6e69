using UnityEngine;

/// <summary>
/// Holds all the root configuration for the app
/// </summary>
public class AppConfig {

	public static string ServerUri = "http://game-server.example";
	public static string GameName = "msclawbert";
	public static string assetDataModelName = "theClaw";
	#if UNITY_WEBGL && DEVELOPMENT_BUILD
    public static string DMCheckerURL = "http://localhost:8080/config.json";
	#else
    public static string DMCheckerURL = "http://localhost:8080/config.json";
	#endif

    public static string gameName = "msclawbert";
	public static string productionGoogleId = "YOUR_GOOGLE_FILE_ID";
	public static string dataModelFileName = "theClaw.json";
	public static string schemaFile = "Schema_theClaw.json";

	public static string outputSchemaFolder = "schema";
	public static string dataModelFolder = "metadata";
	public static string assetDataModelFileName = assetDataModelName + ".asset";
	public static bool showDebugStuff = false;
    
}
