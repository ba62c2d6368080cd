/*
 * Spawns random car prefabs from this point in a repeating coroutine. GameController.level indexes
 * three 16-entry tables built in Start, which give the prefab range, the rare range and the
 * interval. StartSpawn waits delay seconds before the loop begins, and StopSpawn stops either
 * stage by coroutine name.
 */
using UnityEngine;
using System.Collections;


public class SpawnPointCar : MonoBehaviour {

	
	public GameObject[] carKind;
	public int delay;


	//n道路から出てくる歩行者を判別するため
	private int direction;//upInt=1, downInt=-1;

	private int[] spawnKind;//うまれるプレハブの種類　ランダムに出す
	private int[] spawnRare;//レアは右クリ８５％強い
	private float[] spawnDelay;
	
	void Start(){

		//自分の発生点の位置判別
		if(this.transform.position.x<0){
			// direction becomes 1 for points at negative x and -1 otherwise; it sets the spawn
			// rotation.
			direction=1;
		}else{
			direction=-1;
		}
		//レアは以下スパムの反映が0.05固定

		//難易度変更出現率----lv0スタート後------lv1----lv2------lv3-----lv4
		spawnRare = new int[]{0,0,0,0,0,1,1,1,1,1,2,2,2,2,2,3};

		//5種類-------4,5,1,2,3-----4yel,6ppl,7-----wind/7,car/8,home-----
		//走行回数----10-----20-----30-----40-----50(終了)
		//出現プレハブ-4yel,6超赤,7-----wind/7,car/8,home-----
		spawnKind = new int[]{0,4,4,4,4,5,7,8,9,10,10,12,13,14,15,15};//spawnRareを足して15
		
		
		//秒,レベルアップに伴うディレイ時間
		spawnDelay = new float[]{0f,8f,7.5f,7f,6.5f,
			6.5f,6f,6f,5.5f,5.5f,
			5f,5f,4.5f,4.5f,4f,4f};
		
	}
	public void StartSpawn(){
		//void自体をコルチーンに入れてる
		StartCoroutine("StartDelay",delay);
	}
	
	public void StopSpawn(){
		//文字が完全一致
		StopCoroutine("SpawnCar");
		StopCoroutine("StartDelay");
	}
	
	IEnumerator StartDelay(int d){
		yield return new WaitForSeconds(d);
		StartCoroutine("SpawnCar");
	}
	
	//enumとreturn必須
	IEnumerator SpawnCar(){
		while(true){
			//車の種類ランダムの計算
			int kind = (int)(Random.value * spawnKind[GameController.level])+1;
			if(Random.value<0.05f && spawnRare[GameController.level]>0){
				// With a 5% roll at level 10, spawnRare is 2, which gives index 16 or 17.
				kind=16+(int)(Random.value * spawnRare[GameController.level]);}
			//位置をそのまま入れないと、全て同じ場所が返る。
			//間隔位置に計算式必要orｚ場所直接入力
			Vector3 spawnPosition =this.transform.position;
			// Cars get a rotation of +90 degrees about y, or -90 when direction is -1.
			Quaternion toward =Quaternion.Euler(0 ,90*direction ,0);
			//最初に生成した位置をインスタンスに設定。＊位置を生成毎に変更できる。
			//静止したとき方向調整
			GameObject obj=Instantiate(carKind[kind],spawnPosition,toward)as GameObject;
			// Removes the seven-character "(Clone)" suffix that Instantiate adds to names.
			obj.name=obj.name.Remove(obj.name.Length-7);
			yield return new WaitForSeconds(spawnDelay[GameController.level]);
		}
		
	}
	
}
