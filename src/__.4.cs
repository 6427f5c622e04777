/*
 * Drives the title screen. On Start it fills the shared 数据 singleton from XML resources, enables
 * the continue button only when a save file exists, and prints the kingdom unit table. New game
 * resets the 玩家 singleton before the scene script's first-entry setup runs. Continue loads the
 * binary save into 玩家 before the scene script reads it. Returning to the title saves first and
 * then rechecks the file, so the continue button becomes usable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;//二进制序列化格式化程序，存档相关库
using System.IO;//文件
using System.Xml;
public class 首页 : MonoBehaviour
{
    public GameObject 开始游戏按钮;
    public GameObject 继续游戏按钮;
    public GameObject 开始游戏提示文字页面;
    public GameObject 王都页面;
    /// <summary>
    /// Called after 玩家 is prepared, on both the new-game and continue paths.
    /// </summary>
    public 游戏场景 游戏场景脚本;
    /// <summary>
    /// Rewritten by 点击数据库 with one line per unit or skill.
    /// </summary>
    public Text 数据库文本;

    void Start()
    {
        // With multi-touch off, Unity reports only one touch at a time.
        Input.multiTouchEnabled = false;
        初始化首页检查是否存在存档();
        // Data setup must come before 点击数据库(0), which reads the 王国单位 list built here.
        初始化游戏公共数据();
        点击数据库(0);
    }
    public void 点击去首都创建新存档()
    {
        王都页面.SetActive(true);
        // Player state is reset before the scene script's first-entry setup reads it.
        开始新游戏();
        游戏场景脚本.首次进入游戏页面();
    }
    public void 点击继续游戏直接进入王都页面()
    {
        王都页面.SetActive(true);
        // If no save file exists, 玩家 is left as it was and the scene script still reads it.
        读取存档();
        游戏场景脚本.读取存档();
    }
    public void 从游戏页面返回首页()
    {
        // Saving before the existence check means the continue button ends up enabled.
        进行存档();
        初始化首页检查是否存在存档();
        开始游戏提示文字页面.SetActive(false);
        王都页面.SetActive(false); 
    }
    public void 初始化首页检查是否存在存档()
    {
        // The path is persistentDataPath with the fixed name appended directly; the same
        // expression is repeated in load, save and delete, so all four must change together.
        if (File.Exists(Application.persistentDataPath + "WZEMC.txt"))
        {
            继续游戏按钮.GetComponent<Button>().interactable = true;
        }
        else
        {
            继续游戏按钮.GetComponent<Button>().interactable = false;
        }
    }
    //初始化游戏公共数据
    void 初始化游戏公共数据()
    {
        // Each call returns the children of the root 数据 element; in 兵种 each child is one faction
        // group whose own children are unit entries.
        XmlNodeList 兵种list = 读取xml("XML/兵种");
        XmlNodeList 技能list = 读取xml("XML/技能");
        // Every list is created anew here, so a second call replaces earlier data rather than
        // appending to it.
        单例模式<数据>.单例.技能列表 = new List<技能>();
        int 技能总数=技能list.Count;
        for (int i = 0; i < 技能总数; i++)
        {
            单例模式<数据>.单例.技能列表.Add(new 技能(技能list[i]));
            // A skill's id is its position in the XML, e.g. the third skill element gets id 2, so
            // reordering the file changes ids.
            单例模式<数据>.单例.技能列表[i].id=i;
        }
        int 兵种类型数量 = 兵种list.Count;
        int 同派系数量;

        //  小兵
        单例模式<数据>.单例.王国单位 = new List<小兵>();
        单例模式<数据>.单例.恶魔单位 = new List<小兵>();
        单例模式<数据>.单例.中立单位 = new List<小兵>();

        单例模式<数据>.单例.王国单位1 = new List<小兵>();
        单例模式<数据>.单例.王国单位2 = new List<小兵>();
        单例模式<数据>.单例.王国单位3 = new List<小兵>();
        单例模式<数据>.单例.王国单位4 = new List<小兵>();
        单例模式<数据>.单例.王国单位5 = new List<小兵>();
        单例模式<数据>.单例.王国单位6 = new List<小兵>();
        单例模式<数据>.单例.王国单位7 = new List<小兵>();
        单例模式<数据>.单例.王国单位8 = new List<小兵>();

        单例模式<数据>.单例.精英单位 = new List<小兵>();
        单例模式<数据>.单例.特殊单位 = new List<小兵>();
        // Faction comes from the group's position, not its content: index 0 kingdom, 1 demon, 2
        // neutral, 3 special, and index 4 or any later group goes to elite.
        for (int i = 0; i < 兵种类型数量; i++)
        {
            同派系数量 = 兵种list[i].ChildNodes.Count;
            for (int z = 0; z < 同派系数量; z++)
            {
                if (i == 0)//王国
                {
                    // The group index i is also handed to each 小兵 it builds.
                    单例模式<数据>.单例.王国单位.Add(new 小兵(i, 兵种list[i].ChildNodes[z]));
                }
                else if (i == 1)//恶魔
                {
                    单例模式<数据>.单例.恶魔单位.Add(new 小兵(i, 兵种list[i].ChildNodes[z]));
                }
                else if (i == 2)//中立
                {
                    单例模式<数据>.单例.中立单位.Add(new 小兵(i, 兵种list[i].ChildNodes[z]));
                }
                else if (i == 3)//特殊
                {
                    单例模式<数据>.单例.特殊单位.Add(new 小兵(i, 兵种list[i].ChildNodes[z]));
                }
                else//精英
                {
                    单例模式<数据>.单例.精英单位.Add(new 小兵(i, 兵种list[i].ChildNodes[z]));
                }
            }
        }
        // Kingdom units are also bucketed by level, sharing the same objects with 王国单位; levels 1
        // to 7 get their own list, and any other level, such as 8, 0 or 12, falls into 王国单位8.
        foreach (小兵 i in 单例模式<数据>.单例.王国单位)
        {
            if (i.等级 == 1)//王国
            {
                单例模式<数据>.单例.王国单位1.Add(i);
            }
            else if (i.等级 == 2)
            {
                单例模式<数据>.单例.王国单位2.Add(i);
            }
            else if (i.等级 == 3)
            {
                单例模式<数据>.单例.王国单位3.Add(i);
            }
            else if (i.等级 == 4)
            {
                单例模式<数据>.单例.王国单位4.Add(i);
            }
            else if (i.等级 == 5)
            {
                单例模式<数据>.单例.王国单位5.Add(i);
            }
            else if (i.等级 == 6)
            {
                单例模式<数据>.单例.王国单位6.Add(i);
            }
            else if (i.等级 == 7)
            {
                单例模式<数据>.单例.王国单位7.Add(i);
            }
            else
            {
                单例模式<数据>.单例.王国单位8.Add(i);
            }
        }
    }
    //读取xml文件
    public XmlNodeList 读取xml(string path)
    {
        // Resources.Load takes a path under a Resources folder without extension; a missing asset
        // makes the as-cast null and reading .text throws NullReferenceException, as does a
        // document without a 数据 root.
        string xmlStr = (Resources.Load(path) as TextAsset).text;//加载XML文件
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlStr);//读取xml文件
        return xmlDoc.SelectSingleNode("数据").ChildNodes;//获取xml文件中设置的节点信息
    }
    public void 退出游戏()
    {
        Application.Quit();
    }
    public void 特别好用一点就行的一件加群功能()
    {
        Application.OpenURL("mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26jump_from%3Dwebapi%26k%3DGROUP_KEY_PLACEHOLDER");
    }
    //二进制序列化格式化程序，存档相关
    public void 开始新游戏()
    {
        // The team has 50 slots, all null at first; the team page shows null slots as empty
        // backgrounds.
        单例模式<玩家>.单例.队伍 = new 小兵[50];
        单例模式<玩家>.单例.金币 = 1000;
        单例模式<玩家>.单例.食物 = 0;
        单例模式<玩家>.单例.箭矢 = 0;
        单例模式<玩家>.单例.日期 = 0;
        单例模式<玩家>.单例.恶魔之心 = 0;
        单例模式<玩家>.单例.牧师治疗 = true;
        单例模式<玩家>.单例.远程射击 = true;
        单例模式<玩家>.单例.法师施法 = true;
        单例模式<玩家>.单例.所在地图 = 0;//从行军开始
        单例模式<玩家>.单例.外出天数 = 0;
        单例模式<玩家>.单例.所在恶魔城 = "";//引用
        单例模式<玩家>.单例.行军层数 = 0;
        单例模式<玩家>.单例.恶魔城层数 = 0;
        单例模式<玩家>.单例.当前场景敌对队伍 = 0;//用来判断是否获得沉默之书
        单例模式<玩家>.单例.待招募队伍 = new List<小兵>();//战斗胜利后的待招募teamN单位
        单例模式<玩家>.单例.待招募队伍2 = new List<小兵>();//战斗胜利后的待招募teamN单位
        单例模式<玩家>.单例.倍速 = 1;
    }
    public void 读取存档()
    {
        if (File.Exists(Application.persistentDataPath + "WZEMC.txt"))
        {
            // The whole 存档数据 object is deserialized and handed to 玩家.读档; a missing file skips
            // loading without error.
            BinaryFormatter bf = new BinaryFormatter();//定义二进制序列化格式化程序
            using FileStream fileStream = File.Open(Application.persistentDataPath + "WZEMC.txt", FileMode.Open);//打开文件
            存档数据 data = (存档数据)bf.Deserialize(fileStream);//反序列化数据
            单例模式<玩家>.单例.读档(data);
            fileStream.Close();
        }
    }
    public void 进行存档()
    {
        // Snapshots the current 玩家; File.Create overwrites any earlier save.
        存档数据 data = new 存档数据(单例模式<玩家>.单例);
        BinaryFormatter bf = new BinaryFormatter();//定义二进制序列化格式化程序
        FileStream fileStream = File.Create(Application.persistentDataPath + "WZEMC.txt");//创建文件
        bf.Serialize(fileStream, data);//序列化数据
        fileStream.Close();//关闭文件
    }
    public void 删除存档()
    {
        // File.Delete does not throw when the file is absent, and the recheck then disables
        // continue.
        File.Delete(Application.persistentDataPath + "WZEMC.txt");
        初始化首页检查是否存在存档();
    }
    public void 点击数据库(int n)
    {
        // Text is cleared and then appended to: n 0 lists kingdom units, 1 demons, 2 neutral
        // units, and any other value lists skills.
        数据库文本.text = "";
        if (n == 0)
        {
            foreach (小兵 i in 单例模式<数据>.单例.王国单位)
            {
                数据库文本.text += string.Format("{0}： ", i.名称);
                数据库文本.text += string.Format("等级{0} ", i.等级);
                数据库文本.text += string.Format("血量{0} ", i.血量);
                数据库文本.text += string.Format("战斗力{0} ", i.战斗力);
                // Optional stats appear only when positive, so a unit with 0 射击间隔 or 0 蓝量 omits
                // those fields.
                if (i.射击间隔 > 0)
                {
                    数据库文本.text += string.Format("射击间隔{0} ", i.射击间隔);
                }
                if (i.蓝量 > 0)
                {
                    数据库文本.text += string.Format("蓝量{0} ", i.蓝量);
                }
                if (i.蓄魔速度 > 0)
                {
                    数据库文本.text += string.Format("蓄魔速度{0} ", i.蓄魔速度);
                }
                if (i.负重 > 0)
                {
                    数据库文本.text += string.Format("负重{0} ", i.负重);
                }
                // Kingdom lines end with price, while demon and neutral lines end with race.
                数据库文本.text += string.Format("价格{0} \n", i.价格);
            }
        }
        else if (n == 1)
        {
            foreach (小兵 i in 单例模式<数据>.单例.恶魔单位)
            {
                数据库文本.text += string.Format("{0}： ", i.名称);
                数据库文本.text += string.Format("等级{0} ", i.等级);
                数据库文本.text += string.Format("血量{0} ", i.血量);
                数据库文本.text += string.Format("战斗力{0} ", i.战斗力);
                if (i.射击间隔 > 0)
                {
                    数据库文本.text += string.Format("射击间隔{0} ", i.射击间隔);
                }
                if (i.蓝量 > 0)
                {
                    数据库文本.text += string.Format("蓝量{0} ", i.蓝量);
                }
                if (i.蓄魔速度 > 0)
                {
                    数据库文本.text += string.Format("蓄魔速度{0} ", i.蓄魔速度);
                }
                数据库文本.text += string.Format("种族{0} \n", i.种族);
            }
        }
        else if (n == 2)
        {
            foreach (小兵 i in 单例模式<数据>.单例.中立单位)
            {
                数据库文本.text += string.Format("{0}： ", i.名称);
                数据库文本.text += string.Format("等级{0} ", i.等级);
                数据库文本.text += string.Format("血量{0} ", i.血量);
                数据库文本.text += string.Format("战斗力{0} ", i.战斗力);
                if (i.射击间隔 > 0)
                {
                    数据库文本.text += string.Format("射击间隔{0} ", i.射击间隔);
                }
                if (i.蓝量 > 0)
                {
                    数据库文本.text += string.Format("蓝量{0} ", i.蓝量);
                }
                if (i.蓄魔速度 > 0)
                {
                    数据库文本.text += string.Format("蓄魔速度{0} ", i.蓄魔速度);
                }
                数据库文本.text += string.Format("种族{0} \n", i.种族);
            }
        }
        else
        {
            foreach (技能 i in 单例模式<数据>.单例.技能列表)
            {
                数据库文本.text += string.Format("{0}： ", i.名称);
                数据库文本.text += string.Format("等级{0} ", i.等级);
                if (i.战斗力>0)
                {
                    数据库文本.text += string.Format("战斗力{0} ", i.战斗力);
                }
                if (i.回血>0)
                {
                    数据库文本.text += string.Format("回血{0} ", i.回血);
                }
                // 魔法属性 0 prints ice and 1 prints fire; any other value, such as 2 or -1, prints
                // healing.
                if (i.魔法属性==0)
                {
                    数据库文本.text += "冰系魔法 ";
                }
                else if (i.魔法属性==1)
                {
                    数据库文本.text += "火系魔法 ";
                }
                else
                {
                    数据库文本.text += "治疗魔法 ";
                }
                数据库文本.text += string.Format("所需蓝量{0} \n", i.所需蓝量);
            }
        }

    }
}
