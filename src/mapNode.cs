/*
 * Turns a click into an id check: press and release must both ray-hit, within 100 units, colliders
 * of the same name, and that object's ile id is then looked up in mainWayID.
 */
using UnityEngine;

[System.Serializable]
public class mapNode : MonoBehaviour {

	public	int[] mainWayID;

	private	bool inAnimation;
	private	string islandPressed;
	private	UnityScript.Lang.Array tabPathID = new UnityScript.Lang.Array();

	public	int currentPosition;

	public	virtual void Start () {}

	public	virtual void Update () {
		Ray	ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit	hit;
		
		if(Input.GetMouseButtonDown(0) && !inAnimation) {
			if(Physics.Raycast(ray, out hit, 100))
				islandPressed = hit.collider.name;
		} else if(Input.GetMouseButtonUp(0) && !inAnimation) {
			// Matching by collider name means releasing over a different object cancels the click.
			if(Physics.Raycast(ray, out hit, 100) && islandPressed == hit.collider.name) {
				int m_id = ((ile)hit.collider.gameObject.GetComponent(typeof(ile))).getID();
				checkPath( m_id );
			}
		}
	}

	public virtual void checkPath( int id ) {
		bool istrue = false;
		// Linear scan that stops at the first equal id.
		for( int i = 0 ; i< mainWayID.Length ; i++) {
			if( id == mainWayID[i]) {
				istrue = true;
				break;
			}
		}
	}

}
