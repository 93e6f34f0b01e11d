/*
 * Signs in to Google Play Games and keeps the sign-in result, the user's name and the user's id in
 * public fields. SignIn makes Play Games the active social platform and asks for authentication
 * only when the user is not already authenticated. The callback fills the fields on success and
 * clears them on failure.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class ThePlayGoogle : MonoBehaviour {
	public static ThePlayGoogle Instance;
	public bool m_bSignedId;
	public string m_strNameUser = string.Empty;
	public string m_strIdUser = string.Empty;

	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}

	private void SignOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut ();
	}

	public void SignIn()
	{
		// Activate makes Play Games the platform behind Social.Active and Social.localUser.
		PlayGamesPlatform.Activate ();
		// When already authenticated, no callback runs and the fields keep their earlier values.
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate ((bool success) => {
				if(success)
				{
					m_bSignedId = true;
					m_strNameUser = Social.localUser.userName;
					m_strIdUser = Social.localUser.id;
				}else{
					m_bSignedId = false;
					m_strNameUser = string.Empty;
					m_strIdUser = string.Empty;
				}
			});
		}
	}

}
