/*
 * Shows a story as three images that advance on tap. Awake localizes the three captions, using a
 * different set of keys when the scene is storyPanel, and hides all images at once. Start then
 * brings image1 forward. After each step, once time seconds pass, the tap prompt shows and tapHere
 * is set. Update clears tapHere and runs nextStory for the next step. After the third image, the
 * tap fades out to a level chosen from the saved progress.
 */
using Boo.Lang.Runtime;
using System;
using Boo.Lang;
using UnityScript.Lang;

	[Serializable()]
	public class story3D : UnityEngine.MonoBehaviour
	{
		private localizationManager locaManager;
		public UnityEngine.GameObject fade;
		public UnityEngine.GameObject image1;
		public UnityEngine.GameObject image2;
		public UnityEngine.GameObject image3;
		public UnityEngine.TextMesh txt1;
		public UnityEngine.TextMesh txt2;
		public UnityEngine.TextMesh txt3;
		public UnityEngine.GameObject tapToContinue;
		public float time;
		public string whereIgo;
		private string currentSavedLevel;
		private int currentId;
		private bool tapHere;

		public story3D() : base()
		{
			this.currentId = 1;
			return;
		}

		public virtual void Awake()
		{
			this.locaManager = (localizationManager)UnityEngine.GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
			// A zero-time fade hides the images before Start animates them in.
			iTween.FadeTo(this.image1, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 0}));
			iTween.FadeTo(this.image2, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 0}));
			iTween.FadeTo(this.image3, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 0}));
			if (UnityEngine.Application.loadedLevelName == "storyPanel")
			{
				object firstText = locaManager.getTextLocalized("localization_122");
				if (!(firstText is string)) firstText = RuntimeServices.Coerce(firstText, typeof(string));
				this.txt1.text = this.textSplitter((string)firstText);
				object secondText = locaManager.getTextLocalized("localization_123");
				if (!(secondText is string)) secondText = RuntimeServices.Coerce(secondText, typeof(string));
				this.txt2.text = this.textSplitter((string)secondText);
				object thirdText = locaManager.getTextLocalized("localization_124");
				if (!(thirdText is string)) thirdText = RuntimeServices.Coerce(thirdText, typeof(string));
				this.txt3.text = this.textSplitter((string)thirdText);
			}
			else
			{
				object firstText = locaManager.getTextLocalized("localization_125");
				if (!(firstText is string)) firstText = RuntimeServices.Coerce(firstText, typeof(string));
				this.txt1.text = this.textSplitter((string)firstText);
				object secondText = locaManager.getTextLocalized("localization_126");
				if (!(secondText is string)) secondText = RuntimeServices.Coerce(secondText, typeof(string));
				this.txt2.text = this.textSplitter((string)secondText);
				object thirdText = locaManager.getTextLocalized("localization_127");
				if (!(thirdText is string)) thirdText = RuntimeServices.Coerce(thirdText, typeof(string));
				this.txt3.text = this.textSplitter((string)thirdText);
			}
			// Read once here and checked on the last tap to choose the next scene.
			this.currentSavedLevel = UnityEngine.PlayerPrefs.GetString("currentSavedLevel");
			UnityEngine.GameObject music = UnityEngine.GameObject.Find("music");
			if (music) UnityEngine.Object.Destroy(music);
		}

		/// <summary>
		/// Turns '|' separators into line breaks. For example "a|b|c" gives "a\nb\nc". Text without
		/// '|' is returned as given.
		/// </summary>
		public virtual string textSplitter(string t)
		{
			string joined = null;
			UnityScript.Lang.Array st = (UnityScript.Lang.Array)((System.Array)t.Split(new char[]{'|'}));
			string result = null;
			if (st.length > 1)
			{
				var i = 0;
				for (
				;	i < st.length;
					i++)
				{
					object part = st[i];
					if (!(part is string)) part = RuntimeServices.Coerce(part, typeof(string));
					string eachText = (string)part;
					// The first part gets no leading newline, so the result never starts with a
					// blank line.
					if (i > 0) joined = RuntimeServices.op_Addition(joined, RuntimeServices.op_Addition("\n", eachText)); else joined = RuntimeServices.op_Addition(joined, eachText);
				}
				result = joined;
			}
			else
			{
				result = t;
			}
			return result;
		}

		public virtual System.Collections.IEnumerator nextStory()
		{
			// currentId only advances after the wait inside a step, and taps are off until then,
			// so each step runs once.
			var step = this.currentId;
			if (step == 1)
			{
				iTween.MoveTo(this.image1, iTween.Hash(new object[]{"x", -2.1f, "y", 1.1f, "z", 20.5f, "easeType", "easeOutSine", "time", 1}));
				iTween.RotateTo(this.image1, iTween.Hash(new object[]{"z", 345, "easeType", "easeOutSine", "time", 1}));
				iTween.FadeTo(this.image1, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 1}));
				iTween.FadeTo(this.image2, iTween.Hash(new object[]{"alpha", 1, "easeType", "linear", "time", 1}));
				// image2 goes to the front spot (0.3, 0.7, 19.5) that Start gave image1. image1 is
				// pushed back and tilted as it fades.
				iTween.MoveTo(this.image2, iTween.Hash(new object[]{"x", 0.3f, "y", 0.7f, "z", 19.5f, "easeType", "easeOutSine", "time", 1}));
				iTween.RotateTo(this.image2, iTween.Hash(new object[]{"z", 2, "easeType", "easeOutSine", "time", 1}));
				yield return new UnityEngine.WaitForSeconds(this.time);
				this.currentId = 2;
				this.tapToContinue.active = true;
				this.tapToContinue.SendMessage("init");
				this.tapHere = true;
			}
			else if (step == 2)
			{
				iTween.MoveTo(this.image1, iTween.Hash(new object[]{"x", -4.4f, "y", 1.3f, "z", 21.5f, "easeType", "easeOutSine", "time", 1}));
				iTween.RotateTo(this.image1, iTween.Hash(new object[]{"z", 340, "easeType", "easeOutSine", "time", 1}));
				// Each image moves one place back: image2 takes image1's old second spot and
				// fades, and image1 goes further back.
				iTween.MoveTo(this.image2, iTween.Hash(new object[]{"x", -2.1f, "y", 0.74f, "z", 20.5f, "easeType", "easeOutSine", "time", 1}));
				iTween.RotateTo(this.image2, iTween.Hash(new object[]{"z", 355, "easeType", "easeOutSine", "time", 1}));
				iTween.FadeTo(this.image2, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 1}));
				iTween.MoveTo(this.image3, iTween.Hash(new object[]{"x", 0.3f, "y", 0.7f, "z", 19.5f, "easeType", "easeOutSine", "time", 1}));
				iTween.RotateTo(this.image3, iTween.Hash(new object[]{"z", 358, "easeType", "easeOutSine", "time", 1}));
				iTween.FadeTo(this.image3, iTween.Hash(new object[]{"alpha", 1, "easeType", "linear", "time", 1}));
				yield return new UnityEngine.WaitForSeconds(this.time);
				this.tapToContinue.active = true;
				this.tapToContinue.SendMessage("init");
				this.currentId = 3;
				this.tapHere = true;
			}
			else if (step == 3)
				if (this.currentSavedLevel.Length < 1)
				{
					UnityEngine.PlayerPrefs.SetString("typeLevel", "lvl1");
					UnityEngine.PlayerPrefs.SetString("currentSavedLevel", "lvl1");
					this.fade.SendMessage("fadeIn", "game");
				}
				else this.fade.SendMessage("fadeIn", this.whereIgo);
		}

		public virtual System.Collections.IEnumerator Start()
		{
			this.fade.SendMessage("fadeOut");
			// The prompt stays hidden until image1 has finished arriving.
			this.tapToContinue.active = false;
			yield return new UnityEngine.WaitForSeconds(0.2f);
			iTween.MoveTo(this.image1, iTween.Hash(new object[]{"x", 0.3f, "y", 0.7f, "z", 19.5f, "easeType", "easeOutSine", "time", 1}));
			iTween.RotateTo(this.image1, iTween.Hash(new object[]{"z", 359, "easeType", "easeOutSine", "time", 1}));
			iTween.FadeTo(this.image1, iTween.Hash(new object[]{"alpha", 1, "easeType", "linear", "time", 1}));
			yield return new UnityEngine.WaitForSeconds(this.time);
			this.tapToContinue.active = true;
			this.tapToContinue.SendMessage("init");
			this.tapHere = true;
		}

		public virtual void Update()
		{
			if (UnityEngine.Input.GetMouseButtonUp(0) && (this.tapHere))
			{
				// tapHere is cleared before the coroutine starts, so a second tap during a
				// transition is ignored.
				this.tapHere = false;
				this.tapToContinue.active = false;
				StartCoroutine(nextStory());
			}
		}
		public virtual void Main()
		{
		}
	}
