// The engine's part of the start: the scene that the editor would hold, the frame loop and the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds a tree of GameObjects under Canvas in code, adds the game's components, and sets the
/// references between them. It then drives the tree through text commands. Begin runs the first
/// frame. Run turns one command line into a tap, a text entry, a wait or a reflective method call,
/// runs one frame and reports. Every report ends with Screen, which compares each visible Text with
/// what the previous call saw, so only changes are printed and the shown map must live on between
/// calls. Find(path) and PathOf use the same "name[k]" paths, so a printed path can be typed back
/// as a tap target.
/// </summary>
public class Game
{
    /// <summary>
    /// Each frame is run with 0.02 seconds of time, so a 等 of one second runs about 50 frames.
    /// </summary>
    public const float FrameSeconds = 0.02f;
    public readonly GameObject Canvas;
    /// <summary>
    /// Set by the Application.quitting handler added in the constructor; Wait and the command loop
    /// in Program both stop on it.
    /// </summary>
    public bool Quit;
    /// <summary>
    /// Maps each Text to the string it had at the last Screen call; Screen replaces the whole map
    /// each time.
    /// </summary>
    Dictionary<Text, string> shown = new Dictionary<Text, string>();

    /// <summary>Builds a fresh scene; the save file goes to dataFolder when one is given.</summary>
    public Game(string dataFolder = null)
    {
        // Static state is reset before anything is built; ATSDKAPI.Reset clears its ready flag,
        // the loaded placements and the listener, so ads need initSDK again after each new Game.
        FrameLoop.Reset();
        ATSDKAPI.Reset();
        // Canvas must exist before BuildScene, since every page is parented to it and Find, Screen
        // and Call search only below it.
        Canvas = new GameObject("Canvas");
        if (dataFolder != null)
        {
            Application.persistentDataPath = dataFolder;
        }
        Application.quitting += () => Quit = true;
        BuildScene();
    }

    /// <summary>The first frame (every Start), then the screen.</summary>
    public string Begin()
    {
        FrameLoop.RunFrame(FrameSeconds);
        return Screen();
    }

    /// <summary>One command, one frame (or the frames of 等), then what changed on the screen.</summary>
    public string Run(string line)
    {
        // With a limit of three parts, everything after the second word stays together, so "输入
        // 王都页面/队伍页面/改名页面/改名输入框 新 名字" types "新 名字".
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A command word with no argument falls through to Call; "点" alone has no dot, so Call
        // answers 未知命令.
        string said = parts.Length == 0 ? "" : parts[0] switch
        {
            "点" when parts.Length > 1 => Tap(parts[1]),
            "输入" when parts.Length > 1 => Type(parts[1], parts.Length > 2 ? parts[2] : ""),
            "等" when parts.Length > 1 => Wait(float.Parse(parts[1], CultureInfo.InvariantCulture)),
            _ => Call(parts[0], parts.Skip(1).ToArray()),
        };
        // 等 has already run its own frames, and an empty line runs none and returns only Screen's
        // changes.
        if (parts.Length > 0 && parts[0] != "等")
        {
            FrameLoop.RunFrame(FrameSeconds);
        }
        return said + Screen();
    }

    public T Find<T>() where T : Component
    {
        return All(Canvas).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>A path below Canvas; "name[k]" is the k-th child of that name.</summary>
    public GameObject Find(string path)
    {
        Transform at = Canvas.transform;
        foreach (string part in path.Split('/'))
        {
            // k stays 0 when the part has no usable index, and int.TryParse leaves it 0 on
            // failure, so "a[x]" is looked up under the whole name "a[x]".
            int k = 0;
            string name = part;
            int open = part.LastIndexOf('[');
            // open > 0 needs at least one character before the bracket; "队伍容器[2]" becomes name
            // 队伍容器 with k 2, the third child of that name.
            if (part.EndsWith("]") && open > 0 && int.TryParse(part[(open + 1)..^1], out k))
            {
                name = part[..open];
            }
            // Only direct children are searched, inactive ones included; a missing step or a k
            // past the last match returns null.
            at = Children(at).Where(c => c.name == name).Skip(k).FirstOrDefault();
            if (at == null)
            {
                return null;
            }
        }
        return at.gameObject;
    }

    string Tap(string path)
    {
        GameObject g = Find(path);
        // Objects that exist but are hidden cannot be tapped, so a button under the inactive 王都页面
        // gives 不在屏幕上.
        if (g == null || !g.activeInHierarchy)
        {
            return "不在屏幕上: " + path + "\n";
        }
        // A button that is not interactable is skipped, but a Toggle or click handler on the same
        // object still runs; one tap can fire all three.
        if (g.GetComponent<Button>() is Button button && button.interactable)
        {
            button.onClick.Invoke();
        }
        if (g.GetComponent<Toggle>() is Toggle toggle)
        {
            toggle.isOn = !toggle.isOn;
        }
        // Click handlers such as 点击队伍队员进入详情 get an empty PointerEventData, which that handler does
        // not read.
        g.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData());
        return "";
    }

    string Type(string path, string text)
    {
        InputField field = Find(path)?.GetComponent<InputField>();
        if (field == null)
        {
            return "没有输入框: " + path + "\n";
        }
        field.text = text;
        return "";
    }

    string Wait(float seconds)
    {
        // Stops early once Quit is set; "等 0.1" runs about five frames, with the float sum
        // deciding the last one.
        for (float t = 0; t < seconds && !Quit; t += FrameSeconds)
        {
            FrameLoop.RunFrame(FrameSeconds);
        }
        return "";
    }

    string Call(string command, string[] args)
    {
        string[] names = command.Split('.');
        // The command has the form "类型.方法". The target is the first component under Canvas,
        // inactive included, whose runtime type name equals 类型 exactly, so a subclass of 小兵战斗 is
        // found only by its own name.
        Component target = names.Length != 2 ? null : All(Canvas).SelectMany(g => g.components).FirstOrDefault(c => c.GetType().Name == names[0]);
        MethodInfo method = target?.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // The argument count must match the parameter count exactly; optional parameters are not
        // filled in.
        if (method == null || method.GetParameters().Length != args.Length)
        {
            return "未知命令: " + command + "\n";
        }
        // Every argument is parsed as an int. An int parameter takes it directly, and any other
        // type is built through its one-int constructor, so an argument of 7 for a 地图队伍 parameter
        // becomes new 地图队伍(7).
        object[] values = method.GetParameters().Zip(args, (p, a) => p.ParameterType == typeof(int) ? int.Parse(a) : Activator.CreateInstance(p.ParameterType, int.Parse(a))).ToArray();
        method.Invoke(target, values);
        return "";
    }

    /// <summary>Each active Text that changed or came into view since the last look, as "path: text".</summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        Dictionary<Text, string> now = new Dictionary<Text, string>();
        // The walk is pre-order, so lines come out parents first, in child order.
        foreach (GameObject g in All(Canvas).Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            if (text != null)
            {
                now[text] = text.text;
                // A Text missing from shown counts as "", so a newly visible empty Text prints
                // nothing. A Text that was hidden and shows again is printed even if unchanged,
                // because the hide dropped it from shown.
                if (text.text != (shown.TryGetValue(text, out string old) ? old : ""))
                {
                    sb.Append(PathOf(g.transform)).Append(": ").Append(text.text).Append('\n');
                }
            }
        }
        shown = now;
        return sb.ToString();
    }

    string PathOf(Transform t)
    {
        if (t == Canvas.transform)
        {
            return "";
        }
        // k counts earlier siblings with the same name, so the first child of a name gets no index
        // and the second gets [1], matching Find.
        int k = Children(t.parent).TakeWhile(c => c != t).Count(c => c.name == t.name);
        string part = k > 0 ? t.name + "[" + k + "]" : t.name;
        // t must lie below Canvas; a direct child of Canvas gets no leading slash.
        return t.parent == Canvas.transform ? part : PathOf(t.parent) + "/" + part;
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            yield return t.GetChild(i);
        }
    }

    static IEnumerable<GameObject> All(GameObject g)
    {
        yield return g;
        foreach (Transform c in Children(g.transform))
        {
            foreach (GameObject d in All(c.gameObject))
            {
                yield return d;
            }
        }
    }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Node(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Tappable(string name, GameObject parent, UnityAction onClick)
    {
        GameObject g = Node(name, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static void Sized(GameObject g, float width, float height)
    {
        ((RectTransform)g.transform).sizeDelta = new Vector2(width, height);
    }

    /// <summary>
    /// These field assignments take the place of references set in an editor. The prefab templates
    /// come first, then the pages, then the links between components. Lambdas capture locals such
    /// as 开始提示, so a button can hide its own page.
    /// </summary>
    void BuildScene()
    {
        // Prefab templates sit under an inactive holder outside the canvas, so they never run.
        GameObject prefabs = new GameObject("预制体");
        prefabs.SetActive(false);
        GameObject 小兵位置 = Node("小兵位置", prefabs);
        // This prefab is named 队伍兵种 like the team-slot prefab, so its clones are named
        // "队伍兵种(Clone)", the name 小兵战斗 looks for to tell an occupied slot.
        GameObject 小兵单位 = Label("队伍兵种", prefabs).gameObject;
        // The 160 by 40 size sets the area where 血量变化 scatters skull marks: from -80 to 80 across
        // and from -20 to 20 down.
        Sized(小兵单位, 160, 40);
        GameObject 受死字体 = Label("受死字体", prefabs, "☠").gameObject;
        GameObject 伤害文字 = Label("伤害文字", prefabs).gameObject;
        GameObject 队伍位置 = Node("队伍位置", prefabs);
        队伍位置.AddComponent<Image>();
        GameObject 队伍兵种 = Label("队伍兵种", prefabs).gameObject;
        GameObject 待招募兵种 = Node("待招募兵种", prefabs);
        Label("兵种名称", 待招募兵种);
        Label("兵种价格", 待招募兵种);
        Tappable("按钮", Node("招募按钮", 待招募兵种), () => { });
        GameObject 伤字 = Label("伤字", prefabs, "伤").gameObject;

        GameObject 首页对象 = Node("首页", Canvas);
        首页 home = 首页对象.AddComponent<首页>();
        // The capital page starts hidden, so its buttons cannot be tapped until something shows
        // it.
        GameObject 王都 = Node("王都页面", Canvas, false);
        游戏场景 scene = 王都.AddComponent<游戏场景>();
        GameObject 开始提示 = Node("开始游戏提示文字页面", Canvas, false);
        广告 ads = Node("广告", Canvas).AddComponent<广告>();
        GameObject 黑条对象 = Node("黑条", Canvas);
        黑条对象.AddComponent<Button>();
        黑条对象.AddComponent<黑条>();

        home.开始游戏按钮 = Tappable("开始游戏按钮", 首页对象, home.点击去首都创建新存档);
        home.继续游戏按钮 = Tappable("继续游戏按钮", 首页对象, home.点击继续游戏直接进入王都页面);
        Tappable("删除存档按钮", 首页对象, home.删除存档);
        Tappable("退出游戏按钮", 首页对象, home.退出游戏);
        Tappable("加群按钮", 首页对象, home.特别好用一点就行的一件加群功能);
        for (int i = 0; i < 4; i++)
        {
            // A copy is made on each pass; without it the lambdas would share i and all see 4
            // after the loop.
            int n = i;
            Tappable("数据库按钮" + i, 首页对象, () => home.点击数据库(n));
        }
        home.数据库文本 = Label("数据库文本", 首页对象);
        home.开始游戏提示文字页面 = 开始提示;
        home.王都页面 = 王都;
        home.游戏场景脚本 = scene;
        Label("提示", 开始提示, "招募士兵，组建队伍，讨伐恶魔!");
        Tappable("知道了", 开始提示, () => 开始提示.SetActive(false));

        scene.开始游戏提示文字页面 = 开始提示;
        scene.财产文本 = Label("财产文本", 王都);
        Tappable("返回首页", 王都, home.从游戏页面返回首页);

        GameObject 出征对象 = Node("出征", 王都, false);
        出征 field = 出征对象.AddComponent<出征>();
        scene.出征脚本 = field;

        GameObject 招募页面 = Node("招募页面", 王都, false);
        招募兵种 recruit = 招募页面.AddComponent<招募兵种>();
        recruit.游戏场景脚本 = scene;
        recruit.玩家队伍容器 = Node("玩家队伍容器", 招募页面).transform;
        recruit.招募队伍容器 = Node("招募队伍容器", 招募页面).transform;
        recruit.招募队伍容器2 = Node("招募队伍容器2", 招募页面).transform;
        recruit.队伍位置 = 队伍位置;
        recruit.队伍兵种 = 队伍兵种;
        recruit.待招募兵种 = 待招募兵种;
        recruit.按钮1 = Tappable("按钮1", 招募页面, () => recruit.点击招募按钮刷新招募队伍池(0)).GetComponent<Button>();
        recruit.按钮2 = Tappable("按钮2", 招募页面, () => recruit.点击招募按钮刷新招募队伍池(1)).GetComponent<Button>();
        recruit.按钮3 = Tappable("按钮3", 招募页面, () => recruit.点击招募按钮刷新招募队伍池(2)).GetComponent<Button>();
        recruit.按钮4 = Tappable("按钮4", 招募页面, ads.点击招募高级兵).GetComponent<Button>();
        Tappable("返回", 招募页面, recruit.回首都页面);
        Tappable("招募", 王都, recruit.进入招募页面);

        field.蛋糕按钮 = Tappable("蛋糕按钮", 出征对象, () => recruit.蛋糕的招募(0));
        Tappable("野外回城", 出征对象, ads.点击野外回城);
        Tappable("野外商店", 出征对象, ads.点击野外点开商店);
        Tappable("野外招募高级兵", 出征对象, ads.点击野外招募高级兵);

        GameObject 队伍页面对象 = Node("队伍页面", 王都, false);
        队伍页面 team = 队伍页面对象.AddComponent<队伍页面>();
        team.队伍容器 = Node("队伍容器", 队伍页面对象).transform;
        team.队伍位置 = 队伍位置;
        team.队伍兵种 = 队伍兵种;
        team.伤字 = 伤字;
        team.游戏场景脚本 = scene;
        team.高亮 = new Sprite { name = "高亮" };
        team.默认 = new Sprite { name = "默认" };
        team.队员详情面板 = Node("队员详情面板", 队伍页面对象, false);
        GameObject 详情 = Node("队员详情", team.队员详情面板);
        Label("队员名称", 详情);
        Label("队员属性", 详情);
        Tappable("改名按钮", team.队员详情面板, team.点击修改名称按钮);
        team.改名页面 = Node("改名页面", 队伍页面对象, false);
        team.改名输入框 = Node("改名输入框", team.改名页面).AddComponent<InputField>();
        Tappable("确定", team.改名页面, team.确定改名);
        Tappable("返回", 队伍页面对象, team.返回首都页面);
        Tappable("队伍", 王都, team.进入队伍页面);

        GameObject 战场对象 = Node("战场", 王都, false);
        战场脚本 battle = 战场对象.AddComponent<战场脚本>();
        battle.游戏场景脚本 = scene;
        battle.战斗队伍容器 = Node("战斗队伍容器", 战场对象).transform;
        battle.小兵位置 = 小兵位置;
        battle.小兵单位 = 小兵单位;
        battle.受死字体 = 受死字体;
        battle.伤害文字 = 伤害文字;
        battle.牧师开关 = Node("牧师开关", 战场对象).AddComponent<Toggle>();
        battle.远程开关 = Node("远程开关", 战场对象).AddComponent<Toggle>();
        battle.法师开关 = Node("法师开关", 战场对象).AddComponent<Toggle>();
        battle.牧师蓝量文本 = Label("牧师蓝量文本", 战场对象);
        battle.箭矢文本 = Label("箭矢文本", 战场对象);
        battle.魔法师蓝量文本 = Label("魔法师蓝量文本", 战场对象);
        // The label sits under the speed button, so its path ends in 倍速按钮/倍速文本.
        battle.倍速文本 = Label("倍速文本", Tappable("倍速按钮", 战场对象, battle.点击倍速));
        Tappable("巨龙", 王都, battle.生成巨龙战场);

        GameObject 市场对象 = Node("市场", 王都, false);
        市场交易 market = 市场对象.AddComponent<市场交易>();
        market.游戏场景脚本 = scene;
        Tappable("购买箭矢", 市场对象, market.购买箭矢);
        Tappable("返回", 市场对象, () => 市场对象.SetActive(false));

        // The dialog node starts active, while its message label 提示文字 is put under 王都页面 instead
        // and stays hidden until 提示 shows it.
        GameObject 提示弹框对象 = Node("提示弹框", 王都);
        提示弹框 dialogs = 提示弹框对象.AddComponent<提示弹框>();
        dialogs.出征脚本 = field;
        dialogs.战场脚本 = battle;
        dialogs.胜利弹层 = Node("胜利弹层", 提示弹框对象, false);
        dialogs.胜利文字 = Label("胜利文字", dialogs.胜利弹层);
        Tappable("确定", dialogs.胜利弹层, () => { dialogs.胜利弹层.SetActive(false); 战场对象.SetActive(false); });
        dialogs.失败弹层 = Node("失败弹层", 提示弹框对象, false);
        Label("失败文字", dialogs.失败弹层, "战斗失败!");
        Tappable("救助", dialogs.失败弹层, ads.点击救助大部分队员);
        Tappable("确定", dialogs.失败弹层, () => { dialogs.失败弹层.SetActive(false); 战场对象.SetActive(false); });
        dialogs.提示文字 = Label("提示文字", 王都, "", false);
        // One 提示弹框 is shared by recruiting, battle, market and ads.
        recruit.提示框 = dialogs;
        battle.提示框 = dialogs;
        market.提示框 = dialogs;

        ads.游戏场景脚本 = scene;
        ads.招募脚本 = recruit;
        ads.提示脚本 = dialogs;
        ads.市场脚本 = market;
        Tappable("看广告得金币", 王都, ads.点击给金币);
    }
}
