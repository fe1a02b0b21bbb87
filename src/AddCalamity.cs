using UnityEngine;

public class AddCalamity : MonoBehaviour {

    Fogg fogg;          //Fogg型の変数foggを定義

    // Use this for initialization
    void Start () {

        fogg = GetComponent<Fogg>();        //Fogg型の変数foggにFogg.csを参照させる

         // Add is called by name string, first after 15 seconds, then every 10; renaming Add stops
         // the calls.
         InvokeRepeating("Add" , 15f , 10f);
    }
	

    void Add()
    {
        if (GameOverSetting.GameOver == true)       //スクリプト"GameOverSetting"の変数 -> GameOver が　ture ならばこのメソッドは終了(何も処理しない)
        {
            return;
        }

        int roll = Random.Range(0, 1);         //変数"roll"を定義して0以上1未満のint型にして代入

        if (roll == 0)
        {
            fogg.enabled = true;
        }
    }
}
