/*
 * Shows four frames of listImage on its GUITexture for 0.07 s each and then destroys its
 * GameObject, so listImage needs at least four entries; destroyMe ends it early.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shiny : MonoBehaviour
{
	public Texture2D[] listImage;

	public IEnumerator  Start ()
	{
		GetComponent<GUITexture>().texture = listImage[0];
		yield return new WaitForSeconds(0.07f);
		
		GetComponent<GUITexture>().texture = listImage[1];
		yield return new WaitForSeconds(0.07f);
			
		GetComponent<GUITexture>().texture = listImage[2];
		yield return new WaitForSeconds(0.07f);
		
		GetComponent<GUITexture>().texture = listImage[3];
		yield return new WaitForSeconds(0.07f);
		
		Destroy(this.gameObject);
	}
	
	public void  destroyMe ()
	{
		Destroy(this.gameObject);
	}
	public void Main() {}
}
