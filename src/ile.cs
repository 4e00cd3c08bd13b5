/*
 * Holds an integer id that mapNode reads from clicked colliders.
 */
using UnityEngine;

[System.Serializable]
public class ile : MonoBehaviour {

	public int id;

	public ile(){}

	public virtual void setID( int n ) {
		id = n;
	}

	public virtual int getID() {
		return id;
	}
}
