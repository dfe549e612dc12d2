/*
 * Writes PlayerProgress as JSON to player.food in Unity's persistent data folder, overwriting any
 * earlier save, and reads it back. Loading logs an error and returns null when the file is missing
 * or when JsonUtility rejects its text with an ArgumentException.
 */
using UnityEngine;
using System.IO;

public static class SaveSystem
{
   public static void SavePlayer (PlayerProgress playerprogress)
   {

    string path = Application.persistentDataPath + "/player.food";

    PlayerData data = new PlayerData(playerprogress);

    File.WriteAllText(path, JsonUtility.ToJson(data));


   }

   public static PlayerData LoadPlayer ()
   {
        string path = Application.persistentDataPath + "/player.food";
        if (File.Exists(path))
        {
             PlayerData data;
             try
             {
                  data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
             }
             catch (System.ArgumentException)
             {
                  Debug.LogError("Save file could not be read in " + path);
                  return null;
             }

             return data;
        }

        else
        {
          Debug.LogError("Save file not found in " + path);
          return null;
        }

   }
}
