// The start: does the engine's part for the start scene and its ad test panel.
// Each line on standard input is the panel button to click in the next frame; an empty line just runs a frame.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

const float frameTime = 1f / 30;
Screen.width = 1280;
Screen.height = 720;
Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-scripts-example");
Directory.CreateDirectory(Application.persistentDataPath);

// Built inactive, its inspector fields set, then activated, as the engine loads a scene.
GameObject startScene = new GameObject("StartScene") { tag = "StartScene" };
startScene.SetActive(false);
startScene.AddComponent<SettingData>();
startScene.AddComponent<AudioProvider>().audioData = new[] {
    new DCAudioData { name = "bgm", clip = AudioClip.Create("bgm", 44100 * 2, 1, 44100, false) },
    new DCAudioData { name = "click", clip = AudioClip.Create("click", 4410, 1, 44100, false), volume = 0.5f },
};
startScene.AddComponent<AdManager>();
startScene.AddComponent<AdTestButton>();
startScene.AddComponent<DCAchievementManager>().achieveEntity = new List<DCAchievementEntity> {
    new DCAchievementEntity { achieveName = "firstPlay", identifierGC = "gc_first_play", identifierGPG = "gpg_first_play", goalStep = 1 },
    new DCAchievementEntity { achieveName = "tenPlays", identifierGC = "gc_ten_plays", identifierGPG = "gpg_ten_plays", goalStep = 10, isStepType = true },
};
startScene.AddComponent<SocialManager>();
startScene.AddComponent<GameObjectProvider>();
startScene.SetActive(true);
GameObject uiAnchor = new GameObject("UIAnchor") { tag = "UIAnchor" };
uiAnchor.AddComponent<RectTransform>();
GameObject jobInterview = new GameObject("jobInterview");
jobInterview.AddComponent<RectTransform>();

int frame = 0;
void Frame(string click)
{
    if (!string.IsNullOrEmpty(click)) GUI.Click(click);
    Engine.Step(frameTime);
    Console.WriteLine("frame " + ++frame + (string.IsNullOrEmpty(click) ? "" : " [" + click + "]") + ": " + string.Join(" | ", GUI.labels));
}

Frame(null);
for (string line; (line = Console.ReadLine()) != null;) Frame(line);
foreach (GameObject obj in new[] { startScene, uiAnchor, jobInterview }) UnityEngine.Object.Destroy(obj);
Frame(null);
