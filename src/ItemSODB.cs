/*
 * Asset holding the list ItemDBManager picks food items from at random.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ItemSODB : ScriptableObject
{
    public List<ItemSO> itemlist;
}
