/*
 * Data asset pairing an item name with the prefab spawned for it.
 */
using UnityEngine;

[CreateAssetMenu]
public class ItemSO : ScriptableObject
{
    public string name;
    public GameObject prefab;
}
