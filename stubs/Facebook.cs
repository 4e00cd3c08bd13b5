// Stands in for the Facebook plugin behind the btFacebook button: it takes the invite-a-friend request
// (inviteLink). Nobody is ever signed in to Facebook here, so no invite is sent and the game goes on.
using UnityEngine;

public class Facebook : MonoBehaviour
{
	public virtual void inviteLink()
	{
		Debug.Log("Facebook: not signed in, no invite sent");
	}
}
