/*
 * Sends GET and form POST requests through Unity's WWW, running each one as a coroutine on this
 * singleton and handing the finished request to the caller's callback. Relative resource paths are
 * appended to a server base address read once from AppConfig and cached in uri. GetDMConfigURL
 * takes a full URL instead. IsResponseValid treats empty text as failure and otherwise returns the
 * parsed success flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

using Newtonsoft.Json;

public class Bow3WebClient : Singleton<Bow3WebClient>
{
    private string uri;

    public void GetResource(String resource, Action<WWW> callback)
    {
        StartCoroutine(MakeAction(new WWW(BuildAddress(resource)), callback));
    }

    public void GetDMConfigURL(string url, Action<WWW> callback)
    {
        StartCoroutine(MakeAction(new WWW(url), callback));
    }

    public void PostResource(string resource, Dictionary<string, string> parameters, Action<WWW> callback)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in parameters)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        StartCoroutine(MakeAction(new WWW(BuildAddress(resource), form), callback));
    }

    IEnumerator MakeAction(WWW webClientObject, Action<WWW> callback)
    {
        yield return webClientObject;
        // Runs once the request has finished, including failed ones, so callers must check the
        // result themselves.
        callback.Invoke(webClientObject);
    }

    private string BuildAddress(string resource)
    {
        if (string.IsNullOrEmpty(uri))
        {
            uri = AppConfig.ServerUri;
        }
        return new StringBuilder().Append(uri).Append(resource).ToString();
    }

    public static bool IsResponseValid(string res)
    {
        if (string.IsNullOrEmpty(res))
        {
            return false;
        }

        BaseResponse response = JsonConvert.DeserializeObject<BaseResponse>(res);

        return response.success;
    }
}
