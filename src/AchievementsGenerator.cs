/*
 * Holds a fixed table mapping level names to their achievement objectives and applies it to a
 * GameData instance. SetupDefaultAchievementsState rebuilds every level's objectives from the
 * table, marking each listed achievement type as not yet done.
 * SetupAchievementsBeforeGameForCurrentGameLevel resets the per-game achievement state and
 * registers the current level's table entries as targets. Both find entries through
 * GetAchievementDataConatiner, which matches on the exact level-name string, so a level with no
 * matching table row simply gets nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

 public static class AchievementsGenerator  {

	/// <summary>
	/// should be synced with the list LevelPicker.levelPickData, otherwise will end up in error or null pointer exception or cause game and data integrity issue.
	/// </summary>

	public static List<AchievementGeneratorDataContainer> achievementContainerList = new List<AchievementGeneratorDataContainer>(){
		
		new AchievementGeneratorDataContainer("level_1001", new List<GameData.PacketAchievementData>(){
		
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"CompleteTheMission",1000,10)
		
		}),
		
		new AchievementGeneratorDataContainer("level_1002", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"CompleteTheMission",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.DoKills,6,"Mission2_obj2",200,10)
			
		}),
		
		new AchievementGeneratorDataContainer("level_1003", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"CompleteTheMission",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.KillWithGun,4,"Mission3_obj1",250,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.DoHeadshots,10,"Mission5_obj1",350,10)
			
		}),
		
		new AchievementGeneratorDataContainer("level_1004", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"Mission4_obj1",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.KillFromHide,10,"Mission4_obj2",250,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.ExplodeEnemy,3,"Mission4_obj3",250,10)
			
		}),
		
		new AchievementGeneratorDataContainer("level_1005", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"CompleteTheMission",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.DoHeadshots,10,"Mission5_obj1",350,10),

			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.KillWithMG,8,"Mission5_obj2",200,10)
			
		}),
		
		new AchievementGeneratorDataContainer("level_1006", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"Mission6_obj1",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.PaintGraffity,4,"Mission6_obj2",250,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.ExplodeEnemy,4,"Mission6_obj3",250,10)
			
		}),
		new AchievementGeneratorDataContainer("level_1007", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"Mission7_obj1",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevelLessThan20Left,1,"Mission7_obj2",500,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.DoHeadshots,8,"Mission7_obj3",350,10)
			
		}),
		new AchievementGeneratorDataContainer("level_1008", new List<GameData.PacketAchievementData>(){
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevel,1,"CompleteTheMission",300,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.CompleteLevelMoreThan80Left,1,"Mission8_obj1",700,10),
			
			new GameData.PacketAchievementData(MainInGameLogic.WhatToDoAchievement.KillWithGun,4,"Mission8_obj2",250,10)
			
		})
		
	};
	
	/// <summary>
	/// Pairs one level name with its ordered list of achievement entries; the constructor stores
	/// the given list reference as is.
	/// </summary>
	public class AchievementGeneratorDataContainer
	{
		public string refLevelName;
		
		public List<GameData.PacketAchievementData> achievements;
		
		public AchievementGeneratorDataContainer(string _refLevelName,List<GameData.PacketAchievementData> _achievements)
		{
			refLevelName = _refLevelName;
			achievements = _achievements;
		}
	}
	
	public static AchievementGeneratorDataContainer GetAchievementDataConatiner(string _refLevelName)
	{
		// Picks the first table row whose refLevelName equals the argument, using case-sensitive
		// ordinal string comparison, and returns null if none does; if two rows share a name, the
		// earlier one wins.
		AchievementGeneratorDataContainer[] allArrys = (achievementContainerList.Where (x => x.refLevelName == _refLevelName)).ToArray();
		if(allArrys==null || allArrys.Length <1){
			return null;
		}
		return allArrys[0];
	}
	
	/// <summary>
	/// Wipes objectives on every level first so entries from an earlier run neither remain nor
	/// collide with the new ones; afterwards, for example, level_1003 holds three objectives,
	/// CompleteLevel, KillWithGun and DoHeadshots, each set to false.
	/// </summary>
	public static void SetupDefaultAchievementsState(GameData data)
	{
		//remove all previous dependencies
		ClearLevelsObjectives(data);
		
		// Only the keys of data.levels drive this loop, so table rows for names absent from
		// data.levels are ignored.
		foreach(string itr in data.levels.Keys)
		{
			AchievementGeneratorDataContainer c =GetAchievementDataConatiner(itr);
			if(c!=null)
			{
				List<GameData.PacketAchievementData> targets = c.achievements;
				foreach(GameData.PacketAchievementData itrs in targets)
				{
					// Keyed by achievement type with false as the starting state; the shown table
					// never repeats a type within one level's list.
					data.levels[itr].objectives.Add(itrs.achievementType,false);
				}
			}
		}
	}
	
	/// <summary>
	/// Empties each level's objectives in place, leaving the levels themselves in data.levels.
	/// </summary>
	private static void ClearLevelsObjectives(GameData data)
	{
		foreach(KeyValuePair<string,GameData.Level> itr in data.levels)
		{
			itr.Value.objectives.Clear();
		}
	}
	
	
	//this is very important code, should be called before start of the game at level intialisation.
	public static void SetupAchievementsBeforeGameForCurrentGameLevel(GameData _data,string _refLevelName)
	{
		// A level absent from data.levels is only logged, not rejected: the reset and target setup
		// below still run using the table alone.
		if(!_data.levels.ContainsKey(_refLevelName))
		{
			Debug.LogError("Level Name " + _refLevelName + " is not present in setupachievements", true);
		}
		
		//clear old achievements for next game
		_data.ClearAchievements();
		
		//set starting bonus to 400 for all the levels
		_data.bonusLevelComplete = 400;
		//let there be some standard bonus for completing any level.
		
		
		//select the current level from the datacontainer; a level with no entry in the table gets no objectives
		AchievementGeneratorDataContainer container = GetAchievementDataConatiner(_refLevelName);
		List<GameData.PacketAchievementData> list = container != null ? container.achievements : new List<GameData.PacketAchievementData>();
		
		// Targets are added in table order after the clear above; for example, level_1002 yields
		// two targets, CompleteLevel then DoKills.
		foreach(GameData.PacketAchievementData data in list)
		{
			_data.AddTargetAchievement(data);
		}
	
	}
	
	public static void getAchievements(GameData data){	
	}
	
	
}
