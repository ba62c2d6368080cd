// Stand-in for the Unity-chan spring bone asset that RandomWind drives (not the asset's code): the
// manager holds the bones, and each bone keeps the force it is given.
using UnityEngine;

namespace UnityChan {
	public class SpringManager : MonoBehaviour {
		public SpringBone[] springBones;
	}

	public class SpringBone : MonoBehaviour {
		public Vector3 springForce;
	}
}
