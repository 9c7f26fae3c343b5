/*
 * Holds game progress in one object that survives scene loads and stores it as JSON. Awake keeps
 * the first instance in the static control field and destroys any later copy, so other scripts
 * share state through GameControl.control. Save copies the fields into the nested PlayerData and
 * writes playerInfo.dat under Application.persistentDataPath. Load reads that file back into the
 * same fields.
 */
using UnityEngine;
using System.IO;

public class GameControl : MonoBehaviour
{
    public static GameControl control;

    public int levels;
    public int high_level;
    public float bitcoins;
    public int potions;
    public bool[] sold;
    public bool[] locks;
    public bool[] itemCreated;
    public bool[] soundMusic;
    /// <summary>
    /// winLose is neither written by Save nor restored by Load.
    /// </summary>
    public bool winLose;
    public bool[] potionPicks;
    /// <summary>
    /// Stored on disk as the long from ToBinary, because JsonUtility cannot serialize
    /// System.DateTime.
    /// </summary>
    public System.DateTime oldtime;
    public bool PrincessTalk;
    public bool PrincessSaved;

    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }
    
    public void Save()
    {
        Debug.Log("GAME SAVED");
        PlayerData data = new PlayerData();

        //Player DATA
        data.levels = levels;
        data.bitcoins = bitcoins;
        data.potions = potions;
        data.sold = sold;
        data.locks = locks;
        data.high_level = high_level;
        data.itemCreated = itemCreated;
        data.soundMusic = soundMusic;
        data.oldtime = oldtime.ToBinary();
        data.potionPicks = potionPicks;
        data.PrincessTalk = PrincessTalk;
        data.PrincessSaved = PrincessSaved;
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));

    }

    public void Load()
    {
        Debug.Log("GAME LOADED");
        // Without a save file, every field keeps its current value, such as values set in the
        // Inspector.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));

            //Player DATA
            levels = data.levels;
            bitcoins = data.bitcoins;
            potions = data.potions;
            sold = data.sold;
            locks = data.locks;
            high_level = data.high_level;
            // Arrays are replaced by the saved ones, so their lengths come from the file; code
            // that reads itemCreated up to index 18 needs a save made with enough entries.
            itemCreated = data.itemCreated;
            soundMusic = data.soundMusic;
            potionPicks = data.potionPicks;
            oldtime = System.DateTime.FromBinary(data.oldtime);
            PrincessTalk = data.PrincessTalk;
            PrincessSaved = data.PrincessSaved;
        }
    }

    [System.Serializable]
    class PlayerData
    {
        public int levels;
        public int high_level;
        public float bitcoins;
        public bool[] sold;
        public bool[] locks;
        public int potions;
        public bool[] itemCreated;
        public bool[] soundMusic;
        public bool[] potionPicks;
        public long oldtime;
        public bool PrincessTalk;
        public bool PrincessSaved;
    }
}
