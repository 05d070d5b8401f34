using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the worlds data (locks and stars of the levels) across scenes, and saves it as XML in
/// the persistent data path.
/// </summary>
[DisallowMultipleComponent]
public class DataManager : MonoBehaviour {
	public static DataManager instance;
	public List<WorldData> filterdWorldsData;//the data of every world
	static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<WorldData>));//reads and writes the saved file

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			filterdWorldsData = LoadWorlds();
		}
	}

	static string FilePath () {
		return Path.Combine(Application.persistentDataPath, "worlds.xml");
	}

	/// <summary>
	/// Reads the saved data. When nothing is saved yet, it is made from the worlds of the scene:
	/// level 1 of each world unlocked, the others locked.
	/// </summary>
	List<WorldData> LoadWorlds () {
		if (File.Exists(FilePath())) {
			using (FileStream stream = File.OpenRead(FilePath()))
				return (List<WorldData>) serializer.Deserialize(stream);
		}
		List<WorldData> worldsData = new List<WorldData>();
		foreach (World world in FindObjectsOfType(typeof(World))) {
			WorldData worldData = new WorldData { ID = world.ID, levelsData = new List<LevelData>() };
			for (int i = 1; i <= world.shapes.Length; i++)
				worldData.levelsData.Add(new LevelData { ID = i, isLocked = i > 1 });
			worldsData.Add(worldData);
		}
		return worldsData;
	}

	public void SaveWorlds (List<WorldData> worldsData) {
		using (FileStream stream = File.Create(FilePath()))
			serializer.Serialize(stream, worldsData);
	}

	public static WorldData FindWorldDataById (int id, List<WorldData> worldsData) {
		return worldsData.Find(worldData => worldData.ID == id);
	}

	public class WorldData {
		public int ID;
		public List<LevelData> levelsData;

		public LevelData FindLevelDataById (int id) {
			return levelsData.Find(levelData => levelData.ID == id);
		}
	}

	public class LevelData {
		public int ID;
		public bool isLocked;
		public TableLevel.StarsNumber starsNumber;
	}
}
