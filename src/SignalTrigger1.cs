/*
 * Tracks enemies inside this trigger whose destination lies at negative z and sets their
 * EnemyMove1 stop and action flags from the parent SignalControl. On entry an enemy first gets the
 * signal rule through SingleControl, then joins inTrigger with a fresh triggerIndex. On exit its
 * isBreaking is cleared and it is removed by that index. MultipleControl reapplies the rule to the
 * whole list, and Start must have created the list before any trigger event.
 */
using UnityEngine;
using System.Collections;

public class SignalTrigger1 : MonoBehaviour {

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

			if(col.gameObject.GetComponent<EnemyMove1>().destination.position.z<0){//colliderと進行方向赤色時停止したい方向が一致か
				//一回目のトリガー反応
				SingleControl(col.gameObject);
				inTrigger.Add(col.gameObject);//track trrigger enemy
				// Indices start at 1 and only grow, so each tracked enemy carries a distinct
				// triggerIndex for RemoveFromArray to match.
				newIndex=newIndex+1;
				col.gameObject.GetComponent<EnemyMove1>().triggerIndex=newIndex;
			}

		}
	}
	void OnTriggerExit(Collider col) {
		if(col.tag=="Enemy"){
			if(col.gameObject.GetComponent<EnemyMove1>().destination.position.z<0){//colliderと進行方向赤色時停止したい方向が一致か

			col.gameObject.GetComponent<EnemyMove1>().isBreaking=false;
				
			targetIndex=col.gameObject.GetComponent<EnemyMove1>().triggerIndex;//取得したインデックス決定
			RemoveFromArray(targetIndex);//プリファブ破壊のためリストから削除


			}
		}
	}
	//----------------------------以下メソッド--------------------------------//
	//子供プリファブ削除のため
	public void RemoveFromArray(int target){
		// Returning right after Remove keeps the foreach from stepping on over the changed
		// ArrayList, which would throw; an index not found leaves the list as it is.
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
		// Example: a false entry sets isBreaking; a true entry sets isAction when mode is 0 and
		// state is 1, and clears isBreaking for any other pair.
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
		// SignalControl is read again for each enemy, so all of them get the same current state.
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
