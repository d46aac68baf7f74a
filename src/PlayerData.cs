using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class PlayerData : MonoBehaviour {

	public string serverUrl;
	public GameObject facebookLogin;
	public GameObject numberController;
	public GameObject styleController;

	GameController gc;
	FacebookLogin fbl;
	NumberController nc;
	StyleController sc;

	// Use this for initialization
	void Start () {
		gc = GetComponent<GameController> ();
		fbl = facebookLogin.GetComponent<FacebookLogin> ();
		nc = numberController.GetComponent<NumberController> ();
		sc = styleController.GetComponent<StyleController> ();
	}

	/// <summary>
	/// Shows the player's own high score at once; the best score on the server follows when it
	/// answers.
	/// </summary>
	public void GetHighScores () {
		nc.YourHighestScore (CloudVariables.Highscore);
		StartCoroutine (GetGlobalHighScore ());
	}

	IEnumerator GetGlobalHighScore () {
		using (UnityWebRequest www = UnityWebRequest.Get (serverUrl + "highscore")) {
			yield return www.SendWebRequest ();
			if (www.error != null) {
				Debug.Log (www.error);
			} else {
				PlayerRecord best = JsonUtility.FromJson<PlayerRecord> (www.downloadHandler.text);
				nc.GlobalHighestScore (best.highscore);
			}
		}
	}

	/// <summary>
	/// Merges the server's record of the logged-in player into the local data, then puts the
	/// merged record back. Without a record (404) the local data becomes the record.
	/// </summary>
	public void SyncPlayerData () {
		StartCoroutine (SyncWithServer ());
	}

	IEnumerator SyncWithServer () {
		string url = serverUrl + "players/" + fbl.FB_Id;
		using (UnityWebRequest www = UnityWebRequest.Get (url)) {
			yield return www.SendWebRequest ();
			if (www.error == null) {
				MergeRecord (JsonUtility.FromJson<PlayerRecord> (www.downloadHandler.text));
			} else if (www.responseCode != 404) {
				Debug.Log (www.error);
				yield break;
			}
		}

		PlayerRecord record = new PlayerRecord ();
		record.id = fbl.FB_Id;
		record.name = fbl.FB_Name;
		record.highscore = CloudVariables.Highscore;
		record.inventory = gc.InventoryString;
		using (UnityWebRequest www = UnityWebRequest.Put (url, JsonUtility.ToJson (record))) {
			yield return www.SendWebRequest ();
			if (www.error != null) {
				Debug.Log (www.error);
			}
		}
	}

	/// <summary>
	/// Keeps the higher high score and every item unlocked on either side; items only the record
	/// had are unlocked in the style grids too.
	/// </summary>
	void MergeRecord (PlayerRecord record) {
		if (record.highscore > CloudVariables.Highscore) {
			CloudVariables.Highscore = record.highscore;
		}

		char[] inventory = gc.InventoryString.ToCharArray ();
		string remote = record.inventory ?? string.Empty;
		for (int i = 0; i < inventory.Length && i < remote.Length; i++) {
			if (remote [i] == '1' && inventory [i] != '1') {
				inventory [i] = '1';
				sc.UnlockIconOnLogin (i);
			}
		}
		gc.InventoryString = new string (inventory);

		gc.UnlockedItemCount ();
		gc.UpdateNumbers ();
		gc.SyncScores_Write ();
	}
}

[System.Serializable]
public class PlayerRecord {
	public string id;
	public string name;
	public int highscore;
	public string inventory;
}
