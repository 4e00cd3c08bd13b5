/*
 * Shows three stored levels, paint, shuffle and armor, or LOCKED when a key has never been saved.
 * Clicking a button cycles its level through 0 to 4 and stores it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class tempSelectLevel : MonoBehaviour
{
	public GameObject btLvlPaint;

	public GameObject btLvlShuffle;

	public GameObject btLvlArmor;

	public GUIText txtLvlPaint;

	public GUIText txtLvlShuffle;

	public GUIText txtLvlArmor;

	private int lvlPaint;

	private int lvlShuffle;

	private int lvlArmor;

	public virtual void Start()
	{
		if (!PlayerPrefs.HasKey("paint"))
		{
			txtLvlPaint.text = "LOCKED";
		}
		else
		{
			lvlPaint = PlayerPrefs.GetInt("paint");
			// Adding an empty string turns the int into its decimal text, so 3 shows as "3".
			txtLvlPaint.text = RuntimeServices.op_Addition(lvlPaint, string.Empty);
		}
		if (!PlayerPrefs.HasKey("shuffle"))
		{
			txtLvlShuffle.text = "LOCKED";
		}
		else
		{
			lvlShuffle = PlayerPrefs.GetInt("shuffle");
			txtLvlShuffle.text = RuntimeServices.op_Addition(lvlShuffle, string.Empty);
		}
		if (!PlayerPrefs.HasKey("armor"))
		{
			txtLvlArmor.text = "LOCKED";
		}
		else
		{
			lvlArmor = PlayerPrefs.GetInt("armor");
			txtLvlArmor.text = RuntimeServices.op_Addition(lvlArmor, string.Empty);
		}
	}

	public virtual void Update()
	{
		// Only a release counts. The first button hit handles the click, so overlapping buttons
		// never both change.
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		if (btLvlPaint.GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			changeLvlPaint();
			return;
		}
		if (btLvlShuffle.GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			changeLvlShuffle();
			return;
		}
		if (btLvlArmor.GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			changeLvlArmor();
		}
	}

	public virtual void changeLvlPaint()
	{
		// The first click on a locked entry sets 0 and creates the key, later clicks go 0, 1, 2,
		// 3, 4 and wrap back to 0. The other two methods follow the same cycle.
		if (!PlayerPrefs.HasKey("paint"))
		{
			lvlPaint = 0;
		}
		else if (lvlPaint < 4)
		{
			lvlPaint++;
		}
		else
		{
			lvlPaint = 0;
		}
		txtLvlPaint.text = RuntimeServices.op_Addition(lvlPaint, string.Empty);
		// Saving on every change keeps the preference in step with the shown text, and Start reads
		// it back.
		PlayerPrefs.SetInt("paint", lvlPaint);
	}

	public virtual void changeLvlShuffle()
	{
		if (!PlayerPrefs.HasKey("shuffle"))
		{
			lvlShuffle = 0;
		}
		else if (lvlShuffle < 4)
		{
			lvlShuffle++;
		}
		else
		{
			lvlShuffle = 0;
		}
		txtLvlShuffle.text = RuntimeServices.op_Addition(lvlShuffle, string.Empty);
		PlayerPrefs.SetInt("shuffle", lvlShuffle);
	}

	public virtual void changeLvlArmor()
	{
		if (!PlayerPrefs.HasKey("armor"))
		{
			lvlArmor = 0;
		}
		else if (lvlArmor < 4)
		{
			lvlArmor++;
		}
		else
		{
			lvlArmor = 0;
		}
		txtLvlArmor.text = RuntimeServices.op_Addition(lvlArmor, string.Empty);
		PlayerPrefs.SetInt("armor", lvlArmor);
	}
}
