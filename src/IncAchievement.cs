/*
 * On start, increments each listed Google Play Games achievement by one step and ignores the
 * result.
 */
using UnityEngine;
using System;
public class IncAchievement : MonoBehaviour {

    public String[] Ids;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < Ids.Length;i++)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(Ids[i],1,success => { });
        }
        
    
	}

}
