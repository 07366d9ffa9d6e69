/*
 * This part of Config (the data row in 002_Entitas/src/Config.cs) adds Start and Update; both bodies are empty.
 */
using UnityEngine;

public partial class Config
{
    public void Start()
    {
    }

    public void Update()
    {
    }
}
