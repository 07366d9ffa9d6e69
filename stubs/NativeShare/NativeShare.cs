// Stand-in for the NativeShare plug-in's component (NativeShare); the code only looks it up, sharing goes through ShareManager.
using UnityEngine;

public class NativeShare : MonoBehaviour { }
