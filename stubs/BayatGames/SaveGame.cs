// Replacement for the SaveGame Free plug-in (BayatGames): each key is saved as JSON in a file of
// that name in Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path(identifier), JsonConvert.SerializeObject(obj, JsonUtility.settings));
        }

        public static T Load<T>(string identifier)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path(identifier)), JsonUtility.settings);
        }

        public static bool Exists(string identifier)
        {
            return File.Exists(path(identifier));
        }

        private static string path(string identifier)
        {
            return Path.Combine(Application.persistentDataPath, identifier);
        }
    }
}
