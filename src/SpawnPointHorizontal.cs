/*
 * Spawns random enemy prefabs from this point in a repeating coroutine, each at a random z offset.
 * GameController.level indexes the 16-entry tables from Start, which set the prefab range, the
 * rare range and the wait. StartSpawn waits delay seconds before the loop starts, and StopSpawn
 * ends either coroutine by name.
 */
using UnityEngine;
using System.Collections;

public class SpawnPointHorizontal : MonoBehaviour {
	
	Quaternion q;
	
	//インスペクターで紐づけ配列
	public GameObject[] enemyKind;
	public int delay;

	private int[] spawnKind;//うまれるプレハブの種類　ランダムに出す
	private int[] spawnRare;//レアは右クリ８５％強い
	private float[] spawnDelay;
	
	void Start(){
		//レアは以下スパムの反映が0.03固定
		//難易度変更出現率----lv0スタート後------lv1----lv2------lv3-----lv4
		spawnRare = new int[]{0,0,0,0,0,1,1,1,1,1,2,2,2,2,2,3};
		
		//5種類-------4,5,1,2,3-----4yel,6ppl,7-----wind/7,car/8,home-----
		//走行回数----10-----20-----30-----40-----50(終了)
		//出現プレハブ-4yel,6超赤,7-----wind/7,car/8,home-----
		spawnKind = new int[]{0,4,4,4,4,4,6,6,7,8,9,12,13,14,15,15};//spawnRareを足して15
		
		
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
		StopCoroutine("SpawnEnemy");
		StopCoroutine("StartDelay");
	}
	
	IEnumerator StartDelay(int d){
		yield return new WaitForSeconds(d);
		StartCoroutine("SpawnEnemy");
	}
	
	//enumとreturn必須
	IEnumerator SpawnEnemy(){
		while(true){
			//敵の出現位置をランダムに計算--発生地点横から
			float ez = (Random.value*2.6f) -1.3f;
			//arrayにいれた敵を順番に指定　ランダムで型が入らず必ず入る
			int kind = (int)(Random.value * spawnKind[GameController.level])+1;
			if(Random.value<0.03f && spawnRare[GameController.level]>0){
				// A 3% roll at level 15, where spawnRare is 3, gives index 16, 17 or 18.
				kind=16+(int)(Random.value * spawnRare[GameController.level]);}
			//位置をそのまま入れないと、全て同じ場所が返る。星の位置+
			//間隔位置に計算式必要orz場所直接入力
			Vector3 spawnPosition =this.transform.position;
			spawnPosition.z+=ez;
			if(this.transform.position.x>0){
				// Spawns at positive x face 270 degrees and others face 90, so enemies head toward
				// x=0.
				q = Quaternion.Euler (0,270 ,0 );
			}else{
				q = Quaternion.Euler (0,90 ,0 );
			}
			//最初に生成した位置をインスタンスに設定。＊位置を生成毎に変更できる。
			GameObject obj=Instantiate(enemyKind[kind],spawnPosition,q)as GameObject;
			// Drops the seven-character "(Clone)" suffix from the instance name.
			obj.name=obj.name.Remove(obj.name.Length-7);
			yield return new WaitForSeconds(spawnDelay[GameController.level]);
		}
		
	}
	
}
