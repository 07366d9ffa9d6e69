using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;

namespace Jalvinix.Common
{
	public static class Utils
	{
		private static System.Random rnd = new System.Random ();

		/// <summary>
		/// Loads a file and returns it into a string.
		/// </summary>
		/// <returns>The file as string.</returns>
		/// <param name="pathToFile">Path to file.</param>
		public static string ReadFileAsString(string pathToFile)
		{
			StringBuilder sb = new StringBuilder();
			StreamReader sr = new StreamReader(pathToFile, System.Text.Encoding.Default);
			try
			{
				string line;
				using (sr)
				{
					do
					{
						line = sr.ReadLine();

						if (line != null)
							sb.AppendLine(line);
					}
					while (line != null);
					sr.Close();
					return sb.ToString();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				return string.Empty;
			}
		}



		/// <summary>
		/// Show X amount of any given gameobject list.
		/// </summary>
		/// <param name="parent">Parent gameobject.</param>
		/// <param name="amount">Amount to activate.</param>
		public static void ShowAmountOfGameobjects(Transform parent, int amount)
		{
			foreach (Transform child in parent) {
				child.gameObject.SetActive (false);
			}

			int counter = 1;
			foreach (Transform child in parent) {
				if (counter <= amount) {
					child.gameObject.SetActive (true);
				}
				counter++;
			}
		}

		/// <summary>
		/// Remove all children from any given gameobject list.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public static void RemoveAllChildren(this Transform parent)
		{
			foreach (Transform child in parent) {
				GameObject.Destroy (child.gameObject);
			}
		}

		/// <summary>
		/// Hides all children of any given gameobject list.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public static void HideAllChildren(this Transform parent)
		{
			foreach (Transform child in parent) {
				child.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Show a particular children of any given gameobject list.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="childName">Child name.</param>
		public static void ShowAChildren(this Transform parent, string childName)
		{
			foreach (Transform child in parent) {
				if (child.gameObject.name == childName) {
					child.gameObject.SetActive (true);
				}
			}
		}

		/// <summary>
		/// Returns the randomElement with weight. Take into account low numbers could MEAN an increased percentage, not true weight.
		/// </summary>
		/// <returns>The element's index.</returns>
		/// <param name="data">Data.</param>
		/// <param name="weight">Weight.</param>
		public static int ReturnRandomElementWithWeight(List<int> data, int weight)
		{

			int rollValue = rnd.Next(0,weight);

			int iterator = 0;
			foreach (int chance in data) {
				if(chance > rollValue){
					return iterator;
				}
				rollValue -= chance;
				iterator += 1;
			}

			Debug.Log("00000");
			return -1;
		}



		public static void WriteFile(string path, byte[] data)
		{
			File.WriteAllBytes(path, data);
		}

        public static bool CheckForInternetConnection(string url = "http://www.google.com")
        {
			return Singleton<AdManager>.Instance.IsReady ();
        }


		/// <summary>
		/// Resets the mini game.
		/// </summary>
		public static void ResetMiniGame()
		{
			LoadingSceneManager.LoadScene("SplashScene");
		}

		/// <summary>
		/// Gets the bytes of any given string.
		/// </summary>
		/// <returns>The bytes.</returns>
		/// <param name="str">String.</param>
		public static byte[] GetBytes(string str)
		{
			byte[] bytes = new byte[str.Length * sizeof(char)];
			System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		/// <summary>
		/// Gets the string of any given bytes.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="bytes">Bytes.</param>
		public static string GetString(byte[] bytes)
		{
			char[] chars = new char[bytes.Length / sizeof(char)];
			System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new string(chars);
		}


		/// <summary>
        /// Gets the time span, the difference between two dates.
        /// </summary>
		/// <returns>The time span.</returns>
		/// <param name="time">Time.</param>
		/// <param name="type">Type.</param>
        public static System.TimeSpan GetTimeSpan(int time, string type = "h")
        {
            type = type.ToLower();
            switch (type)
            {
                case "h":
					return UnbiasedTime.Instance.Now().AddHours(time) - UnbiasedTime.Instance.Now();
                case "m":
					return UnbiasedTime.Instance.Now().AddMinutes(time) - UnbiasedTime.Instance.Now();
                case "s":
					return UnbiasedTime.Instance.Now().AddSeconds(time) - UnbiasedTime.Instance.Now();
                default:
				return UnbiasedTime.Instance.Now().AddHours(time) - UnbiasedTime.Instance.Now();
            }

        }

		public static string GetRuntimePlatform()
		{
			return "android";
		}


		/// <summary>
		/// Computes the MD5 hash of a file.
		/// </summary>
		/// <returns>The md5.</returns>
		/// <param name="filename">Filename.</param>
		public static string CheckMD5(string filename)
		{
			using (var md5 = MD5.Create())
			{
				using (var stream = File.OpenRead(filename))
				{
					return Convert.ToBase64String(md5.ComputeHash(stream));
				}
			}
		}

		public static Color GetColor(int r, int g, int b)
		{
			float F = 255f;
			return new Color(r/F, g/F, b/F, 1f);
		}

        public static bool IsAmazon()
        {
            #if AMAZON
			return true;
            #else
            return false;
            #endif
        }

        public static string GetPlatformName()
        {
            string plat = "Unknown";
            #if KONGREGATE
        plat = "Kongregate";
            #elif TRIGGERFISH
        plat = "Trigerfish";
            #elif VALVE
		plat = "Valve";
			#elif AMAZON
            plat = "Amazon";
            #else
            plat = "Google";
            #endif
            return plat;
        }

		private static System.Random rand = new System.Random ();
		public static bool IsChanceSuccess(int successValue)
		{
			successValue = (int)Mathf.Clamp(successValue, 0f, 100f);
			int result = rand.Next(0, 100);
			return  result < successValue;
		}

		public static bool IsAnimatorPlaying(this Animator animator, int layerIndex = 0)
		{
			return animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime < 0.95f &&
                !animator.IsInTransition(layerIndex);
		}

		public static bool IsAnimatorPlaying(string stateName, Animator animator, int layerIndex = 0)
		{
			return IsAnimatorPlaying(animator, layerIndex) &&
				animator.GetCurrentAnimatorStateInfo(layerIndex).IsName(stateName);
		}

		public static float GetRandomFloat(System.Random rng, float minValue, float maxValue)
		{
			// Caution: This method can return maxValue due to rounding.
			double range = maxValue - minValue;
			double sample = rng.NextDouble();
			double scaled = (sample * range) + minValue;

			return (float)scaled;
		}

		public static T ToEnum<T>(this string value)
		{
			return (T)Enum.Parse(typeof(T), value, true);
		}

		public static T AddUniqueComponent<T>(GameObject go) where T : Component
		{
			if (go == null) {
				return null;
			}

			T component = go.GetComponent<T>();
			if (component == null) {
				return go.AddComponent<T>();
			}
			return component;
		}
	}
}
