/*
 * Keeps one ItemStorage, holding a slot prefab, alive across scene loads; any later copy logs a
 * message and destroys its own GameObject.
 */
using UnityEngine;

public class ItemStorage : MonoBehaviour {

    public static ItemStorage instance = null;

    public GameObject slotPrefab;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(gameObject);
        }
    }
}
