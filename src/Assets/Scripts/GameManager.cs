using UnityEngine;
using System.IO;
using System;

/// <summary>
/// Serializable so JsonUtility can write and read the class as JSON.
/// </summary>
[Serializable]
class LevelManager
{
    public int WhichLevel;
    /// <summary>
    /// Twenty unlock flags, one for each level index from 0 to 19.
    /// </summary>
    public bool[] Level = new bool[20];
}

[Serializable]
class WhichLevelToPlay
{
    public int WhichLevel;

}
[Serializable]
class SoundSystem
{
    public bool Sound;

}


/// <summary>
/// Keeps one GameManager alive across scene loads and stores three player settings as JSON files
/// under Application.persistentDataPath: level unlock flags, the level chosen to play, and a sound
/// toggle. Awake creates any missing file with defaults, because the getters open with
/// File.OpenRead, which needs the file to exist. Each getter opens, deserializes and closes its
/// file on every call. Each setter rewrites the whole file through Save, and only UnlockLevel reads
/// first, since it changes one flag in a shared array.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            // When there is no instance yet, a new GameObject is created; AddComponent runs Awake,
            // which registers it.
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return instance;
        }
    }
    public static bool FromNext = false;


    static void Save(FileStream file, object data)
    {
        // Truncates first so that shorter JSON leaves no trailing bytes from the old content.
        file.SetLength(0);
        StreamWriter writer = new StreamWriter(file);
        writer.Write(JsonUtility.ToJson(data));
        // Flush pushes the buffered text to the stream because the writer is never disposed; the
        // caller closes the file.
        writer.Flush();
    }

    static T Load<T>(FileStream file)
    {
        StreamReader reader = new StreamReader(file);
        return JsonUtility.FromJson<T>(reader.ReadToEnd());
    }

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A later GameManager destroys itself, so the first one stays the only persistent
        // instance.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        if (!File.Exists(Application.persistentDataPath + "/LevelManager.dat"))
        {
            FileStream file = File.Create(Application.persistentDataPath + "/LevelManager.dat");
            LevelManager data = new LevelManager();
            // Levels 0, 5, 10 and 15 start unlocked, the first level of each group of five.
            data.Level[0] = true;
            data.Level[5] = true;
            data.Level[10] = true;
            data.Level[15] = true;
            Save(file, data);
            file.Close();
        }

        if (!File.Exists(Application.persistentDataPath + "/WhichLevelToPlay.dat"))
        {
            
            FileStream file = File.Create(Application.persistentDataPath + "/WhichLevelToPlay.dat");
            WhichLevelToPlay data = new WhichLevelToPlay();
            data.WhichLevel = 0;
            Save(file, data);
            file.Close();
        }

        if (!File.Exists(Application.persistentDataPath + "/SoundSystem.dat"))
        {

            FileStream file = File.Create(Application.persistentDataPath + "/SoundSystem.dat");
            SoundSystem data = new SoundSystem();
            data.Sound = true;
            Save(file, data);
            file.Close();
        }
    }
    //-----------Unlock Levle--------
    public void UnlockLevel(int _levelNo,bool _level)
    {
        FileStream file = File.Open(Application.persistentDataPath + "/LevelManager.dat", FileMode.OpenOrCreate, FileAccess.Read);
        LevelManager data = Load<LevelManager>(file);

        file.Close();
        // The file is reopened for writing because the first handle was read-only.
        file = File.Open(Application.persistentDataPath + "/LevelManager.dat", FileMode.OpenOrCreate, FileAccess.Write);
      
        // An index outside 0 to 19 changes nothing, but the file is still rewritten with the same
        // data.
        if (_levelNo >= 0 && _levelNo < data.Level.Length)
        {
            data.Level[_levelNo] = _level;
        }
        Save(file, data);
        file.Close();


    }
    //------------Get Level-----------
    public bool GetLevel(int _whichLevel)
    {
        FileStream file = File.OpenRead(Application.persistentDataPath + "/LevelManager.dat");
        LevelManager data = Load<LevelManager>(file);
        file.Close();
        // There is no range check here, so an index outside 0 to 19 throws
        // IndexOutOfRangeException.
        return data.Level[_whichLevel];

    }
    public void SetWhichLevel(int _WhichLevel)
    {
        // There is no read first, because the one-field record is replaced completely.
        FileStream file = File.Open(Application.persistentDataPath + "/WhichLevelToPlay.dat", FileMode.OpenOrCreate, FileAccess.Write);
        WhichLevelToPlay data = new WhichLevelToPlay();
        data.WhichLevel = _WhichLevel;
        Save(file, data);
        file.Close();
    }
    public int GetWhichLevel()
    {
        FileStream file = File.OpenRead(Application.persistentDataPath + "/WhichLevelToPlay.dat");
        WhichLevelToPlay data = Load<WhichLevelToPlay>(file);
        file.Close();
        return data.WhichLevel;
    }

    public void SoundOnOrOff(bool _OnOrOff)
    {
        // Overwrites the stored flag directly, in the same way as SetWhichLevel.
        FileStream file = File.Open(Application.persistentDataPath + "/SoundSystem.dat", FileMode.OpenOrCreate, FileAccess.Write);
        SoundSystem data = new SoundSystem();
        data.Sound = _OnOrOff;
        Save(file, data);
        file.Close();
    }
    public bool GetSound()
    {
        FileStream file = File.OpenRead(Application.persistentDataPath + "/SoundSystem.dat");
        SoundSystem data = Load<SoundSystem>(file);
        file.Close();
        return data.Sound;
    }

}
