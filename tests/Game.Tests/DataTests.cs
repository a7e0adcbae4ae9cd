using System.IO;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class DataTests
{
	static string RepoRoot()
	{
		string dir = System.AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	static void Append(MapDataArray to, MapDataArray a)
	{
		to.mapDatas.AddRange(a.mapDatas);
		to.mapFootHoldDatas.AddRange(a.mapFootHoldDatas);
		to.mapItemDatas.AddRange(a.mapItemDatas);
		to.mapHurdleDatas.AddRange(a.mapHurdleDatas);
		to.mapSpeedDatas.AddRange(a.mapSpeedDatas);
	}

	// Every map file (normal runs 1..5, attack runs 6..10) loads as Main loads it: the opening map,
	// then getDataAtSpeed(1301) once per 0.1 s until 10000 tiles; the tiles' lists stay in step.
	[Fact]
	public void MapFilesLoadIntoARun()
	{
		Engine.Reset();
		Engine.ResourcesPath = Path.Combine(RepoRoot(), "Resources");
		new GameObject("MapDataStrChamp").AddComponent<MapDataStrChamp>();
		MapDataList list = new GameObject("MapDataList").AddComponent<MapDataList>();

		for (int gameType = 0; gameType < 2; gameType++)
		{
			for (int map = 1; map <= 5; map++)
			{
				Player.GameType = gameType;
				PlayerPrefs.SetInt("mapSelect", map);
				list.setMapDatas();

				MapDataArray run = new MapDataArray();
				Append(run, list.getAllData(MapDataList.TYPE_NORMAL));
				int waits = 0;
				while (run.mapDatas.Count < 10000 && waits <= 30)
				{
					Append(run, list.getDataAtSpeed(1301, MapDataList.TYPE_NORMAL));
					waits++;
				}
				Assert.True(waits <= 25, "map " + (map + 5 * gameType) + " needs " + waits + " waits of 0.1 s");
				Assert.Equal(run.mapDatas.Count, run.mapItemDatas.Count);
				Assert.Equal(run.mapDatas.Count, run.mapHurdleDatas.Count);
				Assert.Equal(run.mapDatas.Count, run.mapFootHoldDatas.Count);
				Assert.NotEmpty(list.getFeverData().mapDatas);
				Assert.NotEmpty(list.getSuperFeverData().mapDatas);
			}
		}
		Player.GameType = 0;

		// The tutorial never refills: it must reach past its END step (distance 23000, 79 a tile).
		Assert.True(list.getTutorialData().mapDatas.Count > 23000 / 79 + 30);
	}
}
