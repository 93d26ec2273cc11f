/*
 * Awake loads the storeConfig text resource and deserializes it into a static map from string keys
 * to item categories. If parsing fails, it logs the error and keeps the previous map.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

class StoreConfiguration {
    public Dictionary<string, ItemCategory> content = new Dictionary<string, ItemCategory>();
}

public class StoreConfig : MonoBehaviour {
    private static StoreConfiguration storeConfig = new StoreConfiguration();
    public StoreConfig() {}

    void Awake() {
        // If the resource is missing, data is null, and reading data.text throws inside the try,
        // so the error is logged instead of propagating.
        TextAsset data = Resources.Load("storeConfig") as TextAsset;

        try {
            storeConfig = JsonConvert.DeserializeObject<StoreConfiguration>(data.text);
        } catch (System.Exception e) {
            Debug.Log("Data Content Loading Error: " + e.Message);
        }
    }

    public static bool isLocked(string path) {
        return false;
    }
}
