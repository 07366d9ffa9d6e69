/*
 * Base of the game's managers. Instance is the live component of type T; when there is none yet,
 * one is made on a new object named after T and kept across scene loads. Once the application is
 * quitting, Instance is null, so code that runs on shutdown (OnDestroy, OnDisable) does not make a
 * new manager.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).Name);
                    instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }

            return instance;
        }
    }

    private void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }

    private void OnDestroy()
    {
        // A manager that lived in an unloaded scene is found or made again on the next call.
        if (instance == this)
        {
            instance = null;
        }
    }
}
