/*
 * Does the same tracking as SignalTrigger1, but only for enemies whose destination lies at
 * positive z. Entering enemies get the signal rule, are added to inTrigger and are stamped with a
 * growing triggerIndex. Leaving enemies have isBreaking cleared and are removed by that index.
 * MultipleControl and ClearArray act on everything tracked.
 */
using UnityEngine;
using System.Collections;

//信号トリガーで縦か横を切り替えられるように作ってしまった
public class SignalTrigger2 : MonoBehaviour {

	private ArrayList inTrigger;
	//trigger時別に処理
	private int newIndex;
	private int targetIndex;
	
	//信号状態監視
	private int state;
	private int mode;

	// Use this for initialization
	void Start () {

		inTrigger=new ArrayList();
		newIndex=0;

	}
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col) {
		if(col.tag=="Enemy"){

			// Only the z>0 direction is handled here, so an enemy heading the other way is neither
			// stopped nor tracked.
			if(col.gameObject.GetComponent<EnemyMove1>().destination.position.z>0){//colliderと進行方向赤色時停止したい方向が一致か

				//一回目のトリガー反応
				SingleControl(col.gameObject);
				
				inTrigger.Add(col.gameObject);//track trrigger enemy
				// The counter starts at 0 in Start, so the first tracked enemy gets index 1.
				newIndex=newIndex+1;
				col.gameObject.GetComponent<EnemyMove1>().triggerIndex=newIndex;



			}

		}
	}
	void OnTriggerExit(Collider col) {
		if(col.tag=="Enemy"){
			if(col.gameObject.GetComponent<EnemyMove1>().destination.position.z>0){//colliderと進行方向赤色時停止したい方向が一致か


				col.gameObject.GetComponent<EnemyMove1>().isBreaking=false;

				targetIndex=col.gameObject.GetComponent<EnemyMove1>().triggerIndex;//取得したインデックス決定
				RemoveFromArray(targetIndex);//プリファブ破壊のためリストから削除
				
			}
		}
	}
	//----------------------------以下メソッド--------------------------------//
	//子供プリファブ削除のため
	public void RemoveFromArray(int target){
		// Stopping at the first match and returning at once means the modified ArrayList is never
		// enumerated further.
		foreach (GameObject pede  in inTrigger ) {
			if(pede.GetComponent<EnemyMove1>().triggerIndex==target){
				inTrigger.Remove(pede);
				return;	
			}
		}
	}
	
	//初期生成のプリファブのみ信号の状態で処理
	public void SingleControl(GameObject pede){
		state = GetComponentInParent<SignalControl>().state;
		mode = GetComponentInParent<SignalControl>().mode;
		// Example: mode 0 with state 1 and a true entry sets isAction, while a false entry for any
		// pair sets isBreaking.
		if(GetComponentInParent<SignalControl>().pedestrianGo[mode][state] == false){
			pede.GetComponent<EnemyMove1>().isBreaking=true;
		}else{
			//信号青の時ガンとも相性良いが緑タッチ直後もアクション開始できるようナックスのフラグから行動のフラグに変更
			if(mode == 0 && state == 1){//通常モードの時
				pede.GetComponent<EnemyMove1>().isAction=true;//enemyMove
			}else{
				pede.GetComponent<EnemyMove1>().isBreaking=false;
			}
		}
	}
	
	//trigger範囲内にいるオブジェクトを信号の状態で処理
	public void MultipleControl(){
		foreach (GameObject pede  in inTrigger ) {
			state = GetComponentInParent<SignalControl>().state;
			mode = GetComponentInParent<SignalControl>().mode;
			if(GetComponentInParent<SignalControl>().pedestrianGo[mode][state] == false){
				pede.GetComponent<EnemyMove1>().isBreaking=true;//enemymove
			}else{
				if(mode == 0 && state == 1){//通常モードの時
					pede.GetComponent<EnemyMove1>().isAction=true;//enemyMove
				}else{
					pede.GetComponent<EnemyMove1>().isBreaking=false;//enemyMove
				}
			}
		}
	}
	
	public void ClearArray(){
		inTrigger.Clear();
	}

}
