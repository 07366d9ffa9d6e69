/*
 * Copies the pinata definitions from DAO data into a local list and serves random or id-based
 * picks from it. Each lookup runs Start itself if the list has not been filled yet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PinataManager : Singleton<PinataManager> {
    private List<Pinata> pinatas = new List<Pinata>();
    private System.Random rnd = new System.Random();
    public bool ready=false;

    void Start() {
        foreach (Pinata p in Singleton<DAO>.Instance.data.Items.Pinata) {
            pinatas.Add(p);
        }
        ready = true;
    }

    public bool IsReady(){
        return ready;
    }

    public Pinata GetOneRandom(){
        if(!IsReady()){
            Start();
        }
        // The upper bound of Random.Next is exclusive, so the index ranges from 0 to Count - 1.
        return pinatas[rnd.Next(0, pinatas.Count)];
    }

    public Pinata GetOneById(string id){
        if(!IsReady()){
            Start();
        }
        foreach (Pinata p in pinatas) {
            if(p.id==id){
                return p;
            }
        }
        return null;
    }
}
