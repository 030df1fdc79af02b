using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	static void Log(string s) { File.AppendAllText("/tmp/explore2.txt", s + "\n"); }

	[Fact]
	public void Explore()
	{
		File.WriteAllText("/tmp/explore2.txt", "");
		Driver.StartToMainMenu();
		MGLocalStorage.setInt("didUnlockFirstCar", 1);
		GE_GameSettings.unlockCar("MerxedexBenx");
		GE_GameSettings.numCarsOwned = 1;
		GE_GameSettings.selectedCar = "MerxedexBenx";
		GE_GameSettings.hasPlayedTutorial = true;
		GE_GameSettings.addToTotalDistance(10000);
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddMinutes(-1).ToString());
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		Driver.Frames(60);
		Log(Driver.Screen.GetType().Name);
		Log(Driver.Look());
		Driver.Back(60);
		Log(Driver.Screen.GetType().Name);
		Log(Driver.Look());
		Driver.Drag(540, 600, 540, 1200, 10, 60);
		Log(Driver.Look());
		Log(string.Join("\n", EngineHost.Exceptions));
	}
}
