using UnityEngine;

public class deattachparrents : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Detached at start so it no longer follows its former parent.
		transform.parent = null;

	}

}
