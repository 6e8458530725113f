/*
 * Exercises four things: how achievement progress is saved and merged back by name on the next
 * start, how due achievements are reported to the platform, how file data merges an incoming body
 * under each version-control rule, and how a button click reaches the game FSM. Manager builds a
 * manager on a StartScene-tagged object from two fixed entities and runs one frame before tests
 * read it. Engine.Reset between builds stands in for a restart, and the data folder stays in place
 * for the next build. Merge wraps an existing body at the default version and applies an incoming
 * 1.0 body under the chosen rule, so each test reads the mutated original.
 */
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementAndFileTests : EngineTest
{
    /// <summary>
    /// A fresh list per call, so a manager that changes its entities never alters the list handed
    /// to the next one. "first" is a hidden one-shot with both identifiers, and "steps" is a step
    /// type with a goal of 3, only a GPG identifier and fireImmediatly set.
    /// </summary>
    static List<DCAchievementEntity> Entities() => new List<DCAchievementEntity> {
        new DCAchievementEntity { achieveName = "first", identifierGC = "gc_first", identifierGPG = "gpg_first", goalStep = 1, isHidden = true },
        new DCAchievementEntity { achieveName = "steps", identifierGPG = "gpg_steps", goalStep = 3, isStepType = true, fireImmediatly = true },
    };

    static DCAchievementManager Manager()
    {
        // Make sets the list before the object wakes, and the single frame lets first-frame
        // startup run before any entity is read.
        DCAchievementManager manager = Make<DCAchievementManager>(m => m.achieveEntity = Entities(), "StartScene");
        Frames(1);
        return manager;
    }

    [Fact]
    public void UnlockAndRevealAreSavedAndMergedByNameNextStart()
    {
        DCAchievementManager manager = Manager();
        // Unlock is addressed by the GC identifier and reveal by the GPG identifier, yet both must
        // land on the same entity "first".
        manager.gameObject.SendMessage("UnlockAchievement", "gc_first");
        manager.gameObject.SendMessage("RevealAchievement", "gpg_first");
        // The second manager can only see isComplete true and isHidden false if the first saved
        // them and the load matched them back by achieveName; "steps" must stay incomplete.
        Engine.Reset();
        manager = Manager();
        DCAchievementEntity first = manager.GetAchieveEntityByName("first");
        Assert.True(first.isComplete);
        Assert.False(first.isHidden);
        Assert.False(manager.GetAchieveEntityByName("steps").isComplete);
    }

    [Fact]
    public void SavedEntriesMissingFromTheListAreDropped()
    {
        // The cached and written file holds only "gone", a name not in Entities, so after loading
        // the list keeps just its two configured entries.
        DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", new List<DCAchievementEntity> {
            new DCAchievementEntity { achieveName = "gone", isComplete = true } }));
        DCFileManager.writeCacheFile("achievement");
        DCAchievementManager manager = Manager();
        Assert.Equal(2, manager.achieveEntity.Count);
        Assert.Null(manager.GetAchieveEntityByName("gone"));
    }

    [Fact]
    public void FireReportsOneShotAndStepAchievementsWhenDue()
    {
        DCAchievementManager manager = Manager();
        DCAchievementEntity first = manager.GetAchieveEntityByName("first"), steps = manager.GetAchieveEntityByName("steps");
        // Both entities are at their goal. The plain call reports only "steps", the immediate one:
        // it logs an increment of 1, its currentStep returns to 0 and it stays incomplete. It logs
        // no unlock for "first".
        first.currentStep = 1;
        steps.currentStep = 3;
        manager.FireAchievement();
        Assert.DoesNotContain("UnlockAchievementById", Log);
        Assert.Contains("PlayGames IncrementAchievementById gpg_steps 1", Log);
        Assert.Equal(0, steps.currentStep);
        Assert.False(steps.isComplete);
        // Passing true also handles "first", which is not immediate: it is unlocked by its GPG
        // identifier, marked complete, and the "achievement" file is written.
        manager.FireAchievement(true);
        Assert.Contains("PlayGames UnlockAchievementById gpg_first", Log);
        Assert.True(first.isComplete);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "achievement")));
    }

    [Fact]
    public void LoginOkLoadsTheLeaderboard()
    {
        // Both components go on one inactive StartScene object so they wake together; three frames
        // give the login and the leaderboard load time to log their results.
        GameObject obj = Inactive("social", "StartScene");
        obj.AddComponent<DCAchievementManager>();
        obj.AddComponent<SocialManager>();
        obj.SetActive(true);
        Frames(3);
        Assert.Contains("OnSocialIsLoginOK : True", Log);
        Assert.Contains("LoadLeaderboard : True", Log);
    }

    /// <summary>
    /// Arguments alternate key, value: Table("a", "old", "b", "old") gives {a: old, b: old}. An odd
    /// count fails on keyValues[i + 1].
    /// </summary>
    static Hashtable Table(params string[] keyValues)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < keyValues.Length; i += 2) table[keyValues[i]] = keyValues[i + 1];
        return table;
    }

    /// <summary>
    /// The existing data starts at version 0.0.0 (the mismatch test checks this), and the incoming
    /// data carries 1.0, so a changed version shows that the merge ran.
    /// </summary>
    static DCFileData Merge(object body, DCFileVersionControlType type, object newBody)
    {
        DCFileData data = new DCFileData("save", body);
        data.versionControl(new DCFileData(new System.Version(1, 0), "save", type, newBody));
        return data;
    }

    [Fact]
    public void HashtableBodiesMergeByTheIncomingRule()
    {
        Hashtable newer = Table("b", "new", "c", "new");
        // Overwrite keeps the very incoming instance. Append adds only missing keys, so b stays
        // old and c arrives. Update removes a, which the incoming table lacks, keeps b's old
        // value, adds c and takes version 1.0.
        Assert.Same(newer, Merge(Table("a", "old"), DCFileVersionControlType.overwrite, newer).fileBody);
        Assert.Equal(Table("a", "old", "b", "old", "c", "new"), Merge(Table("a", "old", "b", "old"), DCFileVersionControlType.append, newer).fileBody);
        DCFileData updated = Merge(Table("a", "old", "b", "old"), DCFileVersionControlType.update, newer);
        Assert.Equal(Table("b", "old", "c", "new"), updated.fileBody);
        Assert.Equal(new System.Version(1, 0), updated.version);
    }

    [Fact]
    public void DictionaryBodiesAppendAndUpdateTheirInnerTables()
    {
        // Dic is rebuilt for each merge because merging mutates it. Append keeps y, adds z and
        // merges x's inner table to {a: old, b: new}. Update drops y, which the incoming
        // dictionary lacks, and applies the update rule inside x, leaving {b: new}.
        Dictionary<string, Hashtable> Dic() => new Dictionary<string, Hashtable> { ["x"] = Table("a", "old"), ["y"] = Table("a", "old") };
        Dictionary<string, Hashtable> newer = new Dictionary<string, Hashtable> { ["x"] = Table("b", "new"), ["z"] = Table("c", "new") };
        Dictionary<string, Hashtable> appended = (Dictionary<string, Hashtable>)Merge(Dic(), DCFileVersionControlType.append, newer).fileBody;
        Assert.Equal(new[] { "x", "y", "z" }, appended.Keys);
        Assert.Equal(Table("a", "old", "b", "new"), appended["x"]);
        Dictionary<string, Hashtable> updated = (Dictionary<string, Hashtable>)Merge(Dic(), DCFileVersionControlType.update, newer).fileBody;
        Assert.Equal(new[] { "x", "z" }, updated.Keys);
        Assert.Equal(Table("b", "new"), updated["x"]);
    }

    [Fact]
    public void MismatchedTypesAndNoControlLeaveDataAndVersionAlone()
    {
        // An incoming Dictionary against a Hashtable body is a type mismatch, and noControl
        // ignores the incoming body; in both cases the body and the 0.0.0 version are untouched.
        DCFileData mismatch = Merge(Table("a", "old"), DCFileVersionControlType.overwrite, new Dictionary<string, Hashtable>());
        DCFileData noControl = Merge(Table("a", "old"), DCFileVersionControlType.noControl, Table("b", "new"));
        foreach (DCFileData data in new[] { mismatch, noControl })
        {
            Assert.Equal(Table("a", "old"), data.fileBody);
            Assert.Equal(new System.Version(0, 0, 0), data.version);
        }
    }

    [Fact]
    public void HashtableBodyOverwritesByDeepCopyAppendsAndUpdates()
    {
        Hashtable newer = Table("b", "new", "c", "new");
        // The rules applied straight to a wrapped Hashtable, in order: append gives a, b old plus
        // c new; update then drops a. Overwrite copies: "d" added to newer afterwards does not
        // appear, unlike the DCFileData overwrite above, which keeps the same instance.
        DCFileBodyHashtable body = new DCFileBodyHashtable(Table("a", "old", "b", "old"));
        body.versionAppend(newer);
        Assert.Equal(Table("a", "old", "b", "old", "c", "new"), body.fileBody);
        body.versionUpdate(newer);
        Assert.Equal(Table("b", "old", "c", "new"), body.fileBody);
        body.versionOverwrite(newer);
        newer["d"] = "later";
        Assert.Equal(Table("b", "new", "c", "new"), body.fileBody);
    }

    [Fact]
    public void ButtonClickSendsItsEventToTheGameFsm()
    {
        // The FSM and GameControl sit on "game"; invoking the button's onClick must send its
        // eventName "START" to that FSM, as the log line shows.
        GameObject game = Inactive("game");
        game.AddComponent<PlayMakerFSM>();
        game.AddComponent<GameControl>();
        game.SetActive(true);
        GameObject obj = Inactive("button");
        Button button = obj.AddComponent<Button>();
        obj.AddComponent<ButtonToMainEvent>().eventName = "START";
        obj.SetActive(true);
        button.onClick.Invoke();
        Assert.Contains("PlayMakerFSM SendEvent START", Log);
    }
}
