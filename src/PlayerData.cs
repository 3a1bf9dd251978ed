/*
 * Keeps the player's level progress and per-scene scores alive across scenes, and on disk as JSON
 * in data.dat under the persistent data path. The first instance to wake becomes the static
 * reference. It sizes both score lists to one zero per scene in build settings, applies the saved
 * volume, and loads the file or creates it. Later instances destroy themselves. Score lists are
 * static and exposed through lazily created properties. Reset wipes PlayerPrefs and the file, then
 * writes and reloads a zeroed save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerData : MonoBehaviour
{
    private const int saveVersion = 2;

    public static PlayerData reference;

    public int unlockedLevels = 1;
    public int currentLevel = 1;
    public float masterVolume;

    private static List<int> scores;
    public List<int> Scores
    {
        get
        {
            if (scores == null)
            {
                scores = new List<int>();
            }

            return scores;
        }
    }

	private static List<int> bonusscores;
    public List<int> bonusScores
    {
        get
        {
            if (bonusscores == null)
            {
                bonusscores = new List<int>();
            }

            return bonusscores;
        }
    }

    void Awake()
    {
        if (reference == null) {

			scores = new List<int> ();
			bonusscores = new List<int> ();
			for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++) {
				scores.Add (0);
			}
			for (int j = 0; j < SceneManager.sceneCountInBuildSettings; j++) {
				bonusscores.Add (0);
			}

            DontDestroyOnLoad(gameObject);
            reference = this;
            AudioListener.volume = PlayerPrefs.GetFloat("volume", 1);
            PlayerPrefs.GetInt("glowHax",0);
            PlayerPrefs.Save();

            if (File.Exists(Application.persistentDataPath + "/data.dat"))
            {
                Load();
            }
            else {
                Save();
            }
        }
        else if (reference != this)
        {
            Destroy(gameObject);
        }
    }

    public void Save()
    {
        GameData data = new GameData();
        data.levelProgress = unlockedLevels;
		data.scores = new List<int>();
        // The save object holds the live lists themselves, which JsonUtility serialises as they
        // stand at this moment.
        data.scores = scores;
		data.bonusScores = new List<int>();
        data.bonusScores = bonusscores;
        data.versionNum = saveVersion;

        File.WriteAllText(Application.persistentDataPath + "/data.dat", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/data.dat"))
        {
            GameData data = null;
            // Malformed JSON throws ArgumentException. It is swallowed here, and the early return
            // below keeps the current state.
            try {
                data = JsonUtility.FromJson<GameData>(File.ReadAllText(Application.persistentDataPath + "/data.dat"));
            } catch (System.ArgumentException) {
            }
            if (data == null) {
                return;
            }

            unlockedLevels = data.levelProgress;
			if (data.scores == null) {
				scores = new List<int>();
			} else {
			    scores = data.scores;
			}
			if (data.bonusScores == null) {
				bonusscores = new List<int>();
			} else {
			    bonusscores = data.bonusScores;
			}

			// Pads older or shorter saves: 12 stored scores with 15 scenes gains three zeros.
			// Longer lists are kept as they are.
			if (scores.Count < SceneManager.sceneCountInBuildSettings) {
				//fill all non existing scores with 0
				for (int i = scores.Count; i < SceneManager.sceneCountInBuildSettings; i++) {
					scores.Add (0);
				}
			}
			if (bonusscores.Count < SceneManager.sceneCountInBuildSettings) {
				//fill all non existing scores with 0
				for (int i = bonusscores.Count; i < SceneManager.sceneCountInBuildSettings; i++) {
					bonusscores.Add (0);
				}
			}
        }
    }

    public void Delete() {
        PlayerPrefs.DeleteAll();
        if (File.Exists(Application.persistentDataPath + "/data.dat"))
        {
            File.Delete(Application.persistentDataPath + "/data.dat");
        }
    }

    public void Reset() {
        // Order matters. Delete removes the file and all PlayerPrefs, values are then zeroed in
        // place, Save writes a fresh file, and Load reads it back and pads the lists.
        Delete();
		unlockedLevels = 1;
		for (int i = 0; i < Scores.Count; i++) {
			scores[i] = 0;
		}
		for (int j = 0; j < bonusScores.Count; j++) {
			bonusScores[j] = 0;
		}
        Save();
		Load();
    }

    /// <summary>
    /// The serialised shape of data.dat; versionNum is written from saveVersion on every save.
    /// </summary>
    [System.Serializable]
    private class GameData
    {
        public int levelProgress;
		public int versionNum;
        public List<int> scores;
        public List<int> bonusScores;
    }
}
