/*
 * After LoggerManager reports a successful login, searches the backend's PorposedQuestions
 * collection with an empty filter. It logs the first result as a pipe-separated line of id,
 * category, text and four answers, the field order Question parses. A failed search logs the
 * backend's last error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gamedonia.Backend;
using GamedoniaJSON;

public class ServerManager : PersistentSingleton<ServerManager> {

	void Start() {

		if(GamedoniaBackend.INSTANCE == null) {
			Debug.Log("Missing Api Key/Secret. Check the README.txt for more info.");
		}
		
	}

	protected override void Awake(){
		base.Awake ();
		LoggerManager.OnLoggedSuccessful += getData;
	}

	protected void OnDestroy(){
		LoggerManager.OnLoggedSuccessful -= getData;
	}

	public void getData(){
		GamedoniaData.Search ("PorposedQuestions", "{}", 10, (success, data) => {
			if (success) {
				if (data != null && data.Count > 0) {
					Dictionary<string, object> ques = (Dictionary<string, object>)data[0];
					IList ans = (IList)ques["answeres"];
					Debug.Log(ques["_id"].ToString()+"|"+ques["category"].ToString()+"|"+ques["questionText"].ToString() +"|"+ans[0]+"|"+ans[1]+"|"+ans[2]+"|"+ans[3]);
				}
			} else {
				Debug.Log(GamedoniaBackend.getLastError().ToString());
			}
		});
	}
}
