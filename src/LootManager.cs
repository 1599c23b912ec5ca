/*
 * Keeps at most 20 loot objects alive: adding the 21st destroys and drops the oldest one, while
 * RemoveLootItem only forgets an item without destroying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LootManager
{
	private const int MAXLOOTCOUNT = 20;
	List<GameObject> allLootList;


	public LootManager()
	{
		allLootList = new List<GameObject>();
	}

	public void AddLootItem(GameObject lootItem)
	{
		allLootList.Add(lootItem);
		if (allLootList.Count > MAXLOOTCOUNT)
		{
			UnityEngine.Object.Destroy(allLootList[0]);
			allLootList.RemoveAt(0);
		}
	}
	public void RemoveLootItem(GameObject lootItem)
	{
		if (lootItem != null)
		{
			allLootList.Remove(lootItem);
		}
	}
}
