using UnityEngine;

/// <summary>
/// The world map's boat. gameMap1 sends it FindPath with the position of the island tapped, and
/// disableMove / enableMove around scrolls, the leaderboard, the altar, the tutorial and a level
/// launch. The boat sails straight to the last island it was sent to, and only while moves are
/// enabled: a disabled boat holds its place and sails on once enabled again.
/// </summary>
[System.Serializable]
public class bateauMove : MonoBehaviour {

	public	float speed = 2.0f;

	private	Vector3 target;
	private	bool sailing = false;
	private	bool canMove = true;

	public	bateauMove () {}

	public	virtual void FindPath( Vector3 pos ) {
		// The boat keeps its own depth; only x and y come from the island.
		target = new Vector3(pos.x, pos.y, transform.position.z);
		sailing = true;
	}

	public	virtual void enableMove () {
		canMove = true;
	}

	public	virtual void disableMove () {
		canMove = false;
	}

	public	virtual void Update () {
		if(!sailing || !canMove)
			return;
		Vector3	way = target - transform.position;
		float	step = speed * Time.deltaTime;
		if(way.magnitude <= step) {
			transform.position = target;
			sailing = false;
		} else {
			transform.position = transform.position + way * (step / way.magnitude);
		}
	}
}
