/*
 * Component whose Start is empty, so attaching it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class water : MonoBehaviour {

	public virtual void Start () {

	}
}
