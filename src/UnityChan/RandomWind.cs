using UnityEngine;

namespace UnityChan
{
	// 簡単なランダムな風を発生させるスクリプト
	// 乱数生成ノイズ（パーリンノイズ）を使用している
	public class RandomWind : MonoBehaviour
	{
		// SpringBoneへの参照
		private SpringBone[] springBones;
		// 風の発生スイッチ
		public bool isWindActive = true;


		// Use this for initialization
		void Start ()
		{
			// SpringManagerを取得し、SpringBonesを取得する
			springBones = GetComponent<SpringManager> ().springBones;
		}
	
		// Update is called once per frame
		void Update ()
		{
			// WindFoceの初期化。
			Vector3 windForce = Vector3.zero;
			// WindフォースのXだけ操作する
			if (isWindActive)
				windForce = new Vector3 (Mathf.PerlinNoise (Time.time, 0.0f) * 0.005f, 0.0f, 0.0f);

			// springBonesの配列ループ
			for (int i = 0; i < springBones.Length; i++)
			{
				// 風のフォースを書き換える
				springBones [i].springForce = windForce;
			}
		}

		// OnGUI
		void OnGUI ()
		{
			// The toggle sits 10 px from the left and 40 px above the bottom edge.
			Rect area = new Rect (10, Screen.height - 40, 400, 30);
			// Turning it off gives every bone zero force on the next Update, since the force is
			// rewritten each frame.
			isWindActive = GUI.Toggle (area, isWindActive, "Random Wind");
		}
	}
}
