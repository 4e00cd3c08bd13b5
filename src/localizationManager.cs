/*
 * Loads one language's text from an XML resource and serves it by key. Awake picks the language
 * from the saved preference or the system language and keeps the object across scene loads. Start
 * parses the file, fills a hashtable of numbered strings and parallel boss arrays, then sets
 * loaded. Until loaded is true the hashtable is empty, so lookups made before then find nothing.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class localizationManager :  MonoBehaviour {

	private  string language;

	public  string url;

	public  string localizationData;

	private  XMLParser parser;

	private  Hashtable localizationHash;

	public  bool getDataOnline;

	public  bool loaded;

	public  UnityScript.Lang.Array listHelpText;

	public  UnityScript.Lang.Array listCreditText;

	public  UnityScript.Lang.Array monkeyBossName;

	public  UnityScript.Lang.Array monkeyBossNameSplitted;

	public  UnityScript.Lang.Array monkeyBossAbility;

	public  UnityScript.Lang.Array monkeyBossDescr;

	public  UnityScript.Lang.Array monkeyBossID;

	private  GameObject facebook;

	public localizationManager()
	{
		language = "French";
		localizationHash = new Hashtable();
		listHelpText = new UnityScript.Lang.Array();
		listCreditText = new UnityScript.Lang.Array();
		monkeyBossName = new UnityScript.Lang.Array();
		monkeyBossNameSplitted = new UnityScript.Lang.Array();
		monkeyBossAbility = new UnityScript.Lang.Array();
		monkeyBossDescr = new UnityScript.Lang.Array();
		monkeyBossID = new UnityScript.Lang.Array();
	}

	public virtual  void Awake()
	{
		language = PlayerPrefs.GetString( "langueSelected" );
		// A stored choice shorter than two characters counts as unset, so the system language
		// name, such as English, is used instead.
		if ( language.Length < 2 ) {
			language = Application.systemLanguage.ToString();
		}
		DontDestroyOnLoad( gameObject );
	}

	public virtual  void Start()
	{
		TextAsset localizationFile = (TextAsset) Resources.Load( "XML/localization_" + language, typeof( TextAsset ) );
		// A missing language file falls back to English, and the preference is rewritten either
		// way so it names the file that actually loaded.
		if ( localizationFile == null ) {
			localizationFile = (TextAsset) Resources.Load( "XML/localization_English", typeof( TextAsset ) );
			PlayerPrefs.SetString( "langueSelected", "English" );
		} else {
			PlayerPrefs.SetString( "langueSelected", language );
		}
		localizationData = localizationFile.text;
		PlayerPrefs.SetString( "textData", localizationData );
		parser = new XMLParser();
		XMLNode node = parser.Parse( localizationData );
		// The @nb attribute gives the count; with nb=3 the loop stores keys localization_1 through
		// localization_3, so keys are one-based.
		int textCount = UnityBuiltins.parseInt( node.GetValue( "localization>0>@nb" ) );
		for ( int i = 0; i < textCount; i++ ) {
			string text = node.GetValue( "localization>0>localization_" + ( i + 1 ) + ">0>_text" );
			localizationHash.Add( "localization_" + ( i + 1 ), text );
		}
		int bossCount = UnityBuiltins.parseInt( node.GetValue( "bossText>0>@nb" ) );
		for ( int j = 0; j < bossCount; j++ ) {
			// Index j picks the j-th boss element, and the five arrays are pushed in the same
			// order, so one index addresses one boss in all of them.
			string bossPath = "bossText>0>boss>" + j;
			string bossName = node.GetValue( bossPath + ">@name" );
			string bossId = node.GetValue( bossPath + ">@id" );
			string bossNameSplitted = textSplitter( node.GetValue( bossPath + ">nameSplitted>0>_text" ) );
			string bossAbility = textSplitter( node.GetValue( bossPath + ">text>0>_text" ) );
			string bossDescription = textSplitter( node.GetValue( bossPath + ">description>0>_text" ) );
			monkeyBossName.Push( bossName );
			monkeyBossID.Push( bossId );
			monkeyBossNameSplitted.Push( bossNameSplitted );
			monkeyBossAbility.Push( bossAbility );
			monkeyBossDescr.Push( textSplitter( bossDescription ) );
		}
		listHelpText = getTextLocalizedTab( "localization_3" );
		listCreditText = getTextLocalizedTab( "localization_159" );
		loaded = true;
	}

	[Boo.Lang.DuckTyped]
	public virtual  object getTextLocalized( string type )
	{
		// A key that is not present returns null, as Hashtable lookups do.
		return localizationHash[type];
	}

	public virtual  UnityScript.Lang.Array getTextLocalizedTab( string type )
	{
		string text = (string) localizationHash[type];
		// Underscore separates entries and pipe separates lines within an entry: "a|b_c" yields
		// ["a\nb", "c"].
		UnityScript.Lang.Array parts = text.Split( '_' );
		for ( int i = 0; i < parts.length; i++ ) {
			string part = (string) parts[i];
			parts[i] = textSplitter( part );
		}
		return parts;
	}

	public virtual  string textSplitter( string t )
	{
		UnityScript.Lang.Array parts = t.Split( '|' );
		string result = null;
		// Text without a pipe is returned unchanged; "a|b|c" becomes "a\nb\nc".
		if ( parts.length > 1 ) {
			for ( int i = 0; i < parts.length; i++ ) {
				string part = (string) parts[i];
				if ( i > 0 ) {
					result += "\n" + part;
				} else {
					result += part;
				}
			}
			return result;
		}
		return t;
	}

	public virtual  void Main()
	{
	}

}
