/*
 * Shared harness for the test classes: the constructor seeds Random and begins a Game, and helpers
 * start new games, build units, run frames until a condition holds and find components on the
 * battle board.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh scene of the start, with its save file in a folder of its own.</summary>
public abstract class Play : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly Game game;
    protected readonly string started;

    protected Play()
    {
        // Seeded before the Game begins, so rolls drawn through UnityEngine.Random repeat from run
        // to run.
        UnityEngine.Random.InitState(7);
        game = new Game(folder);
        started = game.Begin();
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected static 玩家 wj => 单例模式<玩家>.单例;
    protected string Run(string line) => game.Run(line);
    protected T Get<T>() where T : Component => game.Find<T>();
    protected GameObject At(string path) => game.Find(path);
    protected string Shown(string path) => At(path).GetComponent<UnityEngine.UI.Text>().text;

    protected static 小兵 Unit(string 名称)
    {
        数据 d = 数据.单例;
        return new 小兵(d.王国单位.Concat(d.恶魔单位).Concat(d.中立单位).First(x => x.名称 == 名称));
    }

    /// <summary>
    /// A copy of the first demon unit with 100 health and no strength.
    /// </summary>
    protected static 小兵 Dummy() => new 小兵(数据.单例.恶魔单位[0]) { 血量 = 100, 血量上限 = 100, 战斗力 = 0 };

    protected void NewGame(params 小兵[] team)
    {
        Run("首页.点击去首都创建新存档");
        // Team slot i goes to wj.队伍[i], so null entries leave gaps, and CopyTo throws if the array
        // is longer than the team.
        team.CopyTo(wj.队伍, 0);
    }

    /// <summary>A new game with this team (by slot) against these enemies, the battle begun.</summary>
    protected 战场脚本 Fight(小兵[] team, params 小兵[] enemies)
    {
        NewGame(team);
        战场脚本 battle = Get<战场脚本>();
        battle.进入战场(new 地图队伍(2) { 队伍 = enemies });
        return battle;
    }

    protected bool Until(Func<bool> done, float seconds = 30)
    {
        // Steps Game.FrameSeconds per frame for at most the given simulated seconds, then checks
        // done once more.
        for (float t = 0; t < seconds && !done(); t += Game.FrameSeconds)
        {
            FrameLoop.RunFrame(Game.FrameSeconds);
        }
        return done();
    }

    protected static IEnumerable<T> Under<T>(Transform t)
    {
        // Depth-first: a child's components come before those of its descendants.
        foreach (Transform c in t)
        {
            foreach (T x in c.gameObject.components.OfType<T>())
            {
                yield return x;
            }
            foreach (T x in Under<T>(c))
            {
                yield return x;
            }
        }
    }

    protected IEnumerable<T> OnBoard<T>() => Under<T>(Get<战场脚本>().战斗队伍容器);

    /// <summary>
    /// First throws when the unit has no fighter on the board.
    /// </summary>
    protected 小兵战斗 Fighter(小兵 xb) => OnBoard<小兵战斗>().First(f => f.xb == xb);
}
