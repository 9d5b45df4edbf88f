/*
 * Keeps one instance that survives scene loads and asks the page's JavaScript to start its API,
 * which calls back OnKongregateAPILoaded. SubmitStat forwards values to the page.
 */
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class KongregateInterface : MonoBehaviour
{
	private int userID;
	private string userName = "Guest";
	private string gameAuthToken;

	public void Start()
	{
		KongregateInterface k = (KongregateInterface)FindObjectOfType(typeof(KongregateInterface));
		if ( k != this )
			Destroy(gameObject);
		
		DontDestroyOnLoad( gameObject );
		
		Application.ExternalEval(
			"if( typeof( kongregateUnitySupport ) != 'undefined' )" +
			"{" +
			"  kongregateUnitySupport.initAPI( 'MyUnityObject', 'OnKongregateAPILoaded' );" +
			"};"
		);
		
		Debug.Log( "My username is: " + userName );
	}

	public void OnKongregateAPILoaded( string infoString )
	{
		// Expects "id|name|token"; fewer than three fields throws on indexing.
		string[] vals = infoString.Split('|');

		userID = UnityBuiltins.parseInt( vals[0] );
		userName = vals[1];
		gameAuthToken = vals[2];
	}
	
	public void SubmitStat( string statName, int amount )
	{
		Application.ExternalCall( "kongregate.stats.submit", statName, amount );
	}
}
