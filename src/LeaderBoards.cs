/*
 * Runs an online score leaderboard stored in the NCMB "ScoreRanking" class, along with the pop-ups
 * around it. An upload looks up the player's record by name, creates or overwrites it, then counts
 * higher scores to get a rank and shows it. The ranking screen fetches either the top five or a
 * five-row window around the player and animates the rows in. Name, best score and an uploaded
 * flag live in PlayerPrefs, and openedFrom remembers which screen started a flow so that closing
 * and error handlers return to it. Most pop-up changes briefly disable the EventSystem through
 * EventSystemEnable.
 */
using UnityEngine;
using NCMB;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LeaderBoards : MonoBehaviour {

	public GameObject EventSystem_obj;
	public GameObject UI_Success_Score, UI_Success_Rank, UI_Error, UI_Ranking_Upload, UI_Ranking_Upload_Score, UI_InputName, UI_Loading;
	public GameObject UI_Ranking_Screen, UI_Top5_back, UI_YourRivals_back, UI_Top5_Text, UI_YourRivals_Text;
	public GameObject UI_Still_Uploaded, UI_Still_NoPlayed;
	public GameObject[] UI_Ranks = new GameObject[5];
	public GameObject[] UI_Names = new GameObject[5];
	public GameObject[] UI_Scores = new GameObject[5];
	public GameObject[] UI_HighLight = new GameObject[5];
	public GameObject[] UI_Ranks_Parent = new GameObject[5];

	/// <summary>
	/// PlayerPrefs keys for the stored player name, the uploaded flag (set to 1 after a successful
	/// upload) and the best score.
	/// </summary>
	private string KEY_USERNAME = "huco981jcu";
	private string KEY_UPLOADED = "vmniq0jqfj";
	private string KEY_BESTSCORE = "vuienq4093";

	private Text rank_text, upload_Score_text;
	private RectTransform success_score_rect, error_rect, rankingUpload_rect, inputName_rect, rankingScreen_rect, still_NoPlayed_rect;
	private RectTransform highLight_rect;
	private Text[] ranks_text = new Text[5], names_text = new Text[5], scores_text = new Text[5];
	private RectTransform[] names_rect = new RectTransform[5], scores_rect = new RectTransform[5], ranks_parent_rect = new RectTransform[5];

	private EventSystem eventSystem;
	private Image top5_back_img, yourrivals_back_img;
	private Image[] highLight_img = new Image[5];
	private Text top5_text, yourrivals_text;
	private OptionSetting options;
	private SoundsManager sounds;
	private int Uploaded;
	/// <summary>
	/// True while the ranking screen is open; with no pop-up showing, Update then lets Escape close
	/// that screen.
	/// </summary>
	public bool RankingActive = false;
	private int myRank;
	/// <summary>
	/// True while the top-five tab is selected and false for the rivals tab; each tab button
	/// ignores a push on the tab already shown.
	/// </summary>
	private bool Top5_or_YourRivals = true;
	/// <summary>
	/// Screen that started the current flow: Open_RankingScreen sets 'r'; 'g' makes closing the
	/// upload pop-up call GameOverScreen.Active_BackButton; 'o' makes closing an error close the
	/// options panel.
	/// </summary>
	private char openedFrom;
	private int Score;
	public string name_empty, name_already;
	/// <summary>
	/// False while a ranking query or row animation runs; the back, tab and upload buttons do
	/// nothing until Ranking_Slide_Display sets it true.
	/// </summary>
	private bool TouchAble = false;

	// Use this for initialization
	void Start () {
		eventSystem = EventSystem_obj.GetComponent<EventSystem> ();
		rank_text = UI_Success_Rank.GetComponent<Text> ();
		success_score_rect = UI_Success_Score.GetComponent<RectTransform> ();
		error_rect = UI_Error.GetComponent<RectTransform> ();
		rankingUpload_rect = UI_Ranking_Upload.GetComponent<RectTransform> ();
		inputName_rect = UI_InputName.GetComponent<RectTransform> ();
		upload_Score_text = UI_Ranking_Upload_Score.GetComponent<Text> ();
		options = this.GetComponent<OptionSetting> ();
		sounds = this.GetComponent<SoundsManager> ();
		rankingScreen_rect = UI_Ranking_Screen.GetComponent<RectTransform> ();
		top5_back_img = UI_Top5_back.GetComponent<Image> ();
		yourrivals_back_img = UI_YourRivals_back.GetComponent<Image> ();
		top5_text = UI_Top5_Text.GetComponent<Text> ();
		yourrivals_text = UI_YourRivals_Text.GetComponent<Text> ();
		still_NoPlayed_rect = UI_Still_NoPlayed.GetComponent<RectTransform> ();
		for (int i = 0; i < 5; i++) {
			ranks_text [i] = UI_Ranks [i].GetComponent<Text> ();
			names_text [i] = UI_Names [i].GetComponent<Text> ();
			scores_text [i] = UI_Scores [i].GetComponent<Text> ();
			names_rect[i] = UI_Names [i].GetComponent<RectTransform> ();
			scores_rect[i] = UI_Scores [i].GetComponent<RectTransform> ();
			highLight_img[i] = UI_HighLight [i].GetComponent<Image> ();
			ranks_parent_rect [i] = UI_Ranks_Parent [i].GetComponent<RectTransform> ();
		}
		UI_Success_Score.SetActive(false);
		UI_Error.SetActive (false);
		UI_Ranking_Upload.SetActive (false);
		UI_InputName.SetActive (false);
		UI_Loading.SetActive (false);
		UI_Still_Uploaded.SetActive (false);
		UI_Ranking_Screen.SetActive (false);
	}

	void Update () {
		if (RankingActive) {
			// Escape acts on the first open pop-up in this order: error, name input, upload,
			// not-played, success. Only when none is open does it leave the ranking screen.
			if (UI_Error.activeSelf || UI_InputName.activeSelf || UI_Ranking_Upload.activeSelf || UI_Still_NoPlayed.activeSelf || UI_Success_Score.activeSelf) {
				if (Input.GetKeyDown(KeyCode.Escape)) {
					if (UI_Error.activeSelf) {
						ErrorOccurred_OK_Pushed ();
					} else if (UI_InputName.activeSelf) {
						InputName_OK_Pushed ();
					} else if (UI_Ranking_Upload.activeSelf) {
						PoPUp_Score_Ranking_Upload_Cancel_Pushed ();
					} else if (UI_Still_NoPlayed.activeSelf) {
						StillNoPlayed_OK_Pushed ();
					} else if (UI_Success_Score.activeSelf) {
						PopUp_Success_Score_OK_Pushed ();
					}
				}
			} else if (Input.GetKeyDown (KeyCode.Escape)) {
				RankingScreen_BackBtn_Pushed ();
			}
		} else if (Input.GetKeyDown (KeyCode.Escape)) {
			if (UI_Error.activeSelf) {
				ErrorOccurred_OK_Pushed ();
			} else if (UI_InputName.activeSelf) {
				InputName_OK_Pushed ();
			} else if (UI_Ranking_Upload.activeSelf) {
				PoPUp_Score_Ranking_Upload_Cancel_Pushed ();
			} else if (UI_Still_NoPlayed.activeSelf) {
				StillNoPlayed_OK_Pushed ();
			} else if (UI_Success_Score.activeSelf) {
				PopUp_Success_Score_OK_Pushed ();
			}
		}
	}

	/// <summary>
	/// Looks up records with exactly this name. With no match a new record is created; otherwise
	/// the first match's Score is replaced by score, whether higher or lower, before ranking. Any
	/// failure shows the error pop-up.
	/// </summary>
	public void SaveMyScore (string name, int score) {
		UI_Loading.SetActive (true);
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
		query.WhereEqualTo ("Name", name);
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
			if (e == null) {
				if (objList.Count == 0) {
					NewPlayersScore (name, score);
				} else {
					objList [0] ["Score"] = score;
					objList [0].SaveAsync ((NCMBException ee) => {
						if (ee == null) {
							MyRanking (score);
						} else {
							NCMBError ();
						}
					});
				}
			} else {
				NCMBError ();
			}
		});
	}

	private void NewPlayersScore (string name, int score) {
		NCMBObject obj = new NCMBObject ("ScoreRanking");
		obj ["Name"] = name;
		obj ["Score"] = score;
		obj.SaveAsync ((NCMBException e) => {
			if (e == null) {
				MyRanking (score);
			} else {
				NCMBError ();
			}
		});
	}

	/// <summary>
	/// Rank is the count of records with a strictly higher score plus one, so equal scores share a
	/// rank: with stored scores 90, 80 and 80, a score of 80 finds one higher record and gets rank
	/// 2.
	/// </summary>
	public void MyRanking (int score) {
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
		query.WhereGreaterThan ("Score", score);
		query.CountAsync ((int count, NCMBException e) => {
			if (e == null) {
				myRank = count + 1;
				ScoreUploadSuccessfully (myRank);
			} else {
				NCMBError ();
			}
		});
	}

	private void ScoreUploadSuccessfully (int rank) {
        UI_Loading.SetActive (false);
		PlayerPrefs.SetInt (KEY_UPLOADED, 1);
		sounds.SoundEffectPlay ("teteden");
        UI_Success_Score.SetActive (true);
        success_score_rect.DOScale (new Vector3 (1, 1, 1), 0.3f);
        StartCoroutine (EventSystemEnable (0.4f));
        // The tens-digit test sends 11 to 13, 111 to 113 and so on to "th": for 112, 112 / 10 % 10
        // is 1. Otherwise the last digit picks the suffix, so 22 gives "nd" and 103 gives "rd".
        if ((rank / 10 % 10) == 1) {
            rank_text.text = rank.ToString () + "th";
        } else if ((rank % 10) == 1) {
            rank_text.text = rank.ToString () + "st";
        } else if ((rank % 10) == 2) {
            rank_text.text = rank.ToString () + "nd";
        } else if ((rank % 10) == 3) {
            rank_text.text = rank.ToString () + "rd";
        } else {
            rank_text.text = rank.ToString () + "th";
        }
    }

	/// <summary>
	/// Coroutine that stores the calling screen and the score, then waits two seconds before
	/// scaling in the upload pop-up showing that score.
	/// </summary>
	public IEnumerator PopUp_Score_Ranking_Upload (char screen, int score) {
		UI_Loading.SetActive (false);
		openedFrom = screen;
		Score = score;
		yield return new WaitForSeconds (2f);
		StartCoroutine (EventSystemEnable (0.4f));
		UI_Ranking_Upload.SetActive (true);
		rankingUpload_rect.DOScale (new Vector3 (1, 1, 1), 0.3f);
		upload_Score_text.text = score.ToString();
	}

	public void PoPUp_Score_Ranking_Upload_Cancel_Pushed () {
		sounds.SoundEffectPlay ("poro");
		StartCoroutine (Close_Score_Ranking_Upload ());
	}

	/// <summary>
	/// Input stays off for 0.4 s while the 0.3 s shrink plays, and the panel is deactivated only
	/// after the shrink finishes.
	/// </summary>
	private IEnumerator Close_Score_Ranking_Upload () {
		StartCoroutine (EventSystemEnable (0.4f));
		rankingUpload_rect.DOScale (Vector3.zero, 0.3f);
		yield return new WaitForSeconds (0.3f);
		UI_Ranking_Upload.SetActive (false);
		if (openedFrom == 'g') {
			GameOverScreen game = this.GetComponent<GameOverScreen> ();
			game.Active_BackButton ();
		}
	}

	public void PoPUp_Score_Ranking_Upload_Upload_Pushed () {
		sounds.SoundEffectPlay ("piro");
		// Without a saved name the player is asked to set one instead of uploading.
		string name = PlayerPrefs.GetString (KEY_USERNAME, string.Empty);
		if (string.IsNullOrEmpty (name)) {
			NoName_Settings_UserName ();
		} else {
			SaveMyScore (name, Score);
			// Holds input off for a second once the request starts; the loading indicator stays on
			// until ScoreUploadSuccessfully or NCMBError clears it.
			StartCoroutine (EventSystemEnable (1.0f));
		}
	}

	public void PopUp_Success_Score_OK_Pushed () {
		sounds.SoundEffectPlay ("poro");
		StartCoroutine (Close_Success_Score ());
	}

	/// <summary>
	/// After 0.2 s it also closes the upload pop-up underneath, and when the flow began on the
	/// ranking screen it reloads the top five so the new score shows.
	/// </summary>
	private IEnumerator Close_Success_Score () {
		StartCoroutine (EventSystemEnable (0.47f));
		success_score_rect.DOScale (Vector3.zero, 0.3f);
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (Close_Score_Ranking_Upload ());
		UI_Success_Score.SetActive (false);
		if (openedFrom == 'r') {
			Ranking_Top5_Search ();
		}
	}

	private void NoName_Settings_UserName () {
		StartCoroutine (EventSystemEnable (0.4f));
		UI_InputName.SetActive (true);
		inputName_rect.DOScale (new Vector3 (1, 1, 1), 0.3f);
	}

	public void InputName_OK_Pushed () {
		sounds.SoundEffectPlay ("poro");
		StartCoroutine (Close_InputName ());
	}

	private IEnumerator Close_InputName () {
		StartCoroutine (EventSystemEnable (0.47f));
		inputName_rect.DOScale (Vector3.zero, 0.3f);
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (Close_Score_Ranking_Upload ());
		UI_InputName.SetActive (false);
	}

	/// <summary>
	/// Shared failure path for every NCMB callback: clears loading and scales in the error pop-up.
	/// </summary>
	private void NCMBError () {
		UI_Loading.SetActive (false);
		StartCoroutine (EventSystemEnable (0.4f));
		UI_Error.SetActive (true);
		error_rect.DOScale (new Vector3 (1, 1, 1), 0.3f);
	}

	public void ErrorOccurred_OK_Pushed () {
		sounds.SoundEffectPlay ("poro");
		StartCoroutine (Close_ErrorOccurred ());
	}

	/// <summary>
	/// From 'g' the upload pop-up is closed as well, and from 'o' the options panel, each after 0.2
	/// s; for any other openedFrom the error panel is deactivated without waiting.
	/// </summary>
	private IEnumerator Close_ErrorOccurred () {
		StartCoroutine (EventSystemEnable (0.47f));
		error_rect.DOScale (Vector3.zero, 0.3f);
		if (openedFrom == 'g') {
			yield return new WaitForSeconds (0.2f);
			StartCoroutine (Close_Score_Ranking_Upload ());
		} else if (openedFrom == 'o') {
			yield return new WaitForSeconds (0.2f);
			StartCoroutine (options.OptionActivefalse ());
		}
		UI_Error.SetActive (false);
	}

	/// <summary>
	/// Rejects an empty name with the name_empty message. Otherwise it counts records already using
	/// newName: zero goes on to renamePlayerName, while any other count shows name_already and
	/// writes nothing.
	/// </summary>
	public void UserName_Changed_Upload (string previousName, string newName, char screen) {
		openedFrom = screen;
		if (string.IsNullOrEmpty (newName)) {
			StartCoroutine (options.Message_notify (name_empty));
		} else {
			UI_Loading.SetActive (true);
			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
			query.WhereEqualTo ("Name", newName);
			query.CountAsync ((int count, NCMBException e) => {
				if (e == null) {
					if (count == 0) {
						renamePlayerName (previousName, newName);
					} else {
						UI_Loading.SetActive (false);
						StartCoroutine (options.Message_notify (name_already));
					}
				} else {
                    NCMBError();
				}
			});
		}
	}

	/// <summary>
	/// With no previous name a new record is created with score 0; otherwise the first record found
	/// under the previous name is renamed. On success loading is cleared and
	/// OptionSetting.Save_Options runs.
	/// </summary>
	public void renamePlayerName (string previousName, string newName) {

		if (string.IsNullOrEmpty (previousName)) {
			NCMBObject obj = new NCMBObject ("ScoreRanking");
			obj ["Name"] = newName;
			obj ["Score"] = 0;
			obj.SaveAsync ((NCMBException e) => {
				if (e == null) {
					UI_Loading.SetActive (false);
					options.Save_Options ();
				} else {
					NCMBError ();
				}
			});
		} else {
			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
			query.WhereEqualTo ("Name", previousName);
			query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
				if (e == null) {
					objList [0] ["Name"] = newName;
					objList [0].SaveAsync ((NCMBException ee) => {
						if (ee == null) {
							UI_Loading.SetActive (false);
							options.Save_Options ();
						} else {
							NCMBError ();
						}
					});
				} else {
					NCMBError ();
				}
			});
		}
	}

	/// <summary>
	/// Hides every row and highlight before the screen scales in over 0.5 s, then waits that long
	/// before loading the top five.
	/// </summary>
	public IEnumerator Open_RankingScreen () {
		openedFrom = 'r';
		UI_Ranking_Screen.SetActive (true);
		RankingActive = true;
		Init_HighLightColor ();
		StartCoroutine (EventSystemEnable (0.5f));
		for (int i = 0; i < 5; i++) {
			ranks_text [i].color = new Color (1, 1, 1, 0);
			names_text [i].color = new Color (1, 1, 1, 0);
			scores_text [i].color = new Color (1, 1, 1, 0);
			// x = 700 is the start position from which Ranking_Slide_Display slides each row to x
			// = 0; y is kept.
			ranks_parent_rect [i].localPosition = new Vector3 (700, ranks_parent_rect [i].localPosition.y, 0);
		}
		rankingScreen_rect.DOScale (new Vector3 (1, 1, 1), 0.5f);
		yield return new WaitForSeconds (0.5f);
		Ranking_Top5_Search ();
	}

	public void RankingScreen_BackBtn_Pushed () {
		if (TouchAble) {
			RankingActive = false;
			sounds.SoundEffectPlay ("poro");
			StartCoroutine (Close_RankingScreen ());
		}
	}

	private IEnumerator Close_RankingScreen () {
		StartCoroutine (EventSystemEnable (0.5f));
		rankingScreen_rect.DOScale (Vector3.zero, 0.5f);
		yield return new WaitForSeconds (0.5f);
		UI_Ranking_Screen.SetActive (false);
	}

	public void Ranking_Top5_Pushed () {
		if (TouchAble && !Top5_or_YourRivals) {
			Ranking_Top5_Search ();
		}
	}

	public void Ranking_YourRivals_Pushed () {
		if (TouchAble && Top5_or_YourRivals) {
			MyScore_Get_MyRank ();
		}
	}

	private void Ranking_Top5_Search () {
		TouchAble = false;
		Top5_or_YourRivals = true;
		top5_text.color = new Color (1, 1, 1, 1);
		top5_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.9f);
		yourrivals_text.color = new Color (1, 1, 1, 0.2f);
		yourrivals_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.1f);
		if (UI_Still_Uploaded.activeSelf) {
			UI_Still_Uploaded.SetActive (false);
		}
		UI_Loading.SetActive (true);
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
		query.OrderByDescending ("Score");
		query.Limit = 5;
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
			if (e != null) {
				NCMBError ();
			} else {
				// i counts filled rows, so rank labels 1 to 5 follow list position and tied scores
				// get different labels. myRow 10 means the player is not listed and no row is
				// highlighted.
				int i = 0, myRow = 10;
				foreach (NCMBObject obj in objList) {
					i++;
					int s = System.Convert.ToInt32 (obj ["Score"]);
					string name = System.Convert.ToString (obj ["Name"]);
					ranks_text [i - 1].text = i.ToString ();
					names_text [i - 1].text = name;
					scores_text [i - 1].text = s.ToString ();
					if (name == PlayerPrefs.GetString (KEY_USERNAME, string.Empty)) {
						myRow = i - 1;
					}
				}
				// Rows past the returned records show their position and dashes; with three
				// records, rows 4 and 5 read "4 --- ---" and "5 --- ---".
				for (; i < 5; i++) {
					ranks_text [i].text = (i + 1).ToString ();
					names_text [i].text = "---";
					scores_text [i].text = "---";
				}
				StartCoroutine (Ranking_Slide_Display (myRow));
			}
		});
	}

	private void MyScore_Get_MyRank () {
		// With no successful upload recorded, the rivals tab shows the UI_Still_Uploaded panel and
		// empty rows without querying, and TouchAble is left unchanged.
		if (PlayerPrefs.GetInt (KEY_UPLOADED) == 0) {
			Top5_or_YourRivals = false;
			top5_text.color = new Color (1, 1, 1, 0.2f);
			top5_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.1f);
			yourrivals_text.color = new Color (1, 1, 1, 1);
			yourrivals_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.9f);
			UI_Still_Uploaded.SetActive (true);
			Init_HighLightColor ();
			for (int i = 0; i < 5; i++) {
				ranks_text [i].color = new Color (1, 1, 1, 0);
				names_text [i].color = new Color (1, 1, 1, 0);
				scores_text [i].color = new Color (1, 1, 1, 0);
				ranks_parent_rect [i].localPosition = new Vector3 (700, ranks_parent_rect [i].localPosition.y, 0);
			}
		} else {
			TouchAble = false;
			Top5_or_YourRivals = false;
			top5_text.color = new Color (1, 1, 1, 0.2f);
			top5_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.1f);
			yourrivals_text.color = new Color (1, 1, 1, 1);
			yourrivals_back_img.color = new Color (0.78f, 0.78f, 0.78f, 0.9f);
			UI_Loading.SetActive (true);
			string name = PlayerPrefs.GetString (KEY_USERNAME, string.Empty);
			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
			query.WhereEqualTo ("Name", name);
			// Finds the player's record by stored name, then ranks it the same way as MyRanking,
			// by counting strictly higher scores.
			query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
				if (e == null) {
					if (objList.Count == 0) {

					} else {
						NCMBQuery<NCMBObject> query2 = new NCMBQuery<NCMBObject> ("ScoreRanking");
						query2.WhereGreaterThan ("Score", objList [0] ["Score"]);
						query2.CountAsync ((int count, NCMBException ee) => {
							if (ee != null) {
								NCMBError ();
							} else {
								int rank = count + 1;
								Ranking_YourRivals_Search (rank);
							}
						});
					}
				} else {
					NCMBError ();
				}
			});
		}
	}

	/// <summary>
	/// Puts the player in the third row where possible: rank 7 skips 4 records and shows ranks 5 to
	/// 9, while rank 2 gives -1, clamped to 0, showing ranks 1 to 5.
	/// </summary>
	private void Ranking_YourRivals_Search (int rank) {
		int numSkip = rank - 3;
		if (numSkip < 0) {
			numSkip = 0;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ScoreRanking");
		query.OrderByDescending ("Score");
		query.Skip = numSkip;
		query.Limit = 5;
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
			if (e != null) {
				NCMBError ();
			} else {
				// Labels continue from numSkip by position, so after skipping 4 the first row
				// reads 5, and empty trailing rows keep counting upward.
				int i = numSkip;
				int j = 0, myRow = 10;
				foreach (NCMBObject obj in objList) {
					i++;
					int s = System.Convert.ToInt32 (obj ["Score"]);
					string name = System.Convert.ToString (obj ["Name"]);
					ranks_text [j].text = i.ToString ();
					names_text [j].text = name;
					scores_text [j].text = s.ToString ();
					if (name == PlayerPrefs.GetString (KEY_USERNAME, string.Empty)) {
						myRow = j;
					}
					j++;
				}
				for (; j < 5; j++) {
					ranks_text [j].text = (i + 1).ToString ();
					names_text [j].text = "---";
					scores_text [j].text = "---";
					i++;
				}
				StartCoroutine (Ranking_Slide_Display (myRow));
			}
		});

	}

	private void MyRank_HighLight (int i) {
		highLight_img [i].color = new Color (1, 1, 1, 0.7f);
	}

	private void Init_HighLightColor () {
		for (int i = 0; i < 5; i++) {
			highLight_img [i].color = new Color (1, 1, 1, 0);
		}
	}

	/// <summary>
	/// Resets every row to transparent at x = 700, then starts a 0.5 s fade and slide for each row,
	/// 0.25 s apart. A final 0.5 s wait, about 1.75 s in all, comes before the player's row is
	/// highlighted and the buttons are enabled.
	/// </summary>
	private IEnumerator Ranking_Slide_Display (int myRow) {
		UI_Loading.SetActive (false);
		Init_HighLightColor ();
		for (int j = 0; j < 5; j++) {
			ranks_text [j].color = new Color (1, 1, 1, 0);
			names_text [j].color = new Color (1, 1, 1, 0);
			scores_text [j].color = new Color (1, 1, 1, 0);
			ranks_parent_rect [j].localPosition = new Vector3 (700, ranks_parent_rect [j].localPosition.y, 0);
		}
		for (int j = 0; j < 5; j++) {
			ranks_text [j].DOColor (new Color (1, 1, 1), 0.5f);
			names_text [j].DOColor (new Color (1, 1, 1), 0.5f);
			scores_text [j].DOColor (new Color (1, 1, 1), 0.5f);
			ranks_parent_rect [j].DOLocalMoveX (0, 0.5f);
			yield return new WaitForSeconds (0.25f);
		}
		yield return new WaitForSeconds (0.5f);
		// Any myRow of 5 or more, including the sentinel 10, skips the highlight.
		if (myRow < 5) {
			MyRank_HighLight (myRow);
		}
		TouchAble = true;
	}

	/// <summary>
	/// Uploads the stored best score from the ranking screen. A best score of 0 shows the
	/// not-played pop-up, a missing name opens the name prompt, and otherwise the save runs as in
	/// SaveMyScore.
	/// </summary>
	public void RankingScreen_Upload_Pudhed () {
		if (TouchAble) {
			sounds.SoundEffectPlay ("piro");
			string name = PlayerPrefs.GetString (KEY_USERNAME, string.Empty);
			int score = PlayerPrefs.GetInt (KEY_BESTSCORE, 0);
			if (score == 0) {
				PopUp_StillNoPlayed ();
			} else if (string.IsNullOrEmpty (name)) {
				NoName_Settings_UserName ();
			} else {
				SaveMyScore (name, score);
				StartCoroutine (EventSystemEnable (1.0f));
			}
		}
	}

	private void PopUp_StillNoPlayed () {
		StartCoroutine (EventSystemEnable (0.4f));
		UI_Still_NoPlayed.SetActive (true);
		still_NoPlayed_rect.DOScale (new Vector3 (1, 1, 1), 0.3f);
	}

	public void StillNoPlayed_OK_Pushed () {
		sounds.SoundEffectPlay ("poro");
		StartCoroutine (Close_StillNoPlayed ());
	}

	private IEnumerator Close_StillNoPlayed () {
		StartCoroutine (EventSystemEnable (0.47f));
		still_NoPlayed_rect.DOScale (Vector3.zero, 0.3f);
		yield return new WaitForSeconds (0.2f);
		UI_Still_NoPlayed.SetActive (false);
	}

	/// <summary>
	/// Blocks all UI input for t seconds. Each call re-enables input on its own timer, so when
	/// calls overlap, the first to finish turns input back on.
	/// </summary>
	private IEnumerator EventSystemEnable (float t) {
		eventSystem.enabled = false;
		yield return new WaitForSeconds (t);
		eventSystem.enabled = true;
	}
}
