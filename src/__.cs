/*
 * Loads rewarded-video ads for five placement ids at startup. When a button handler runs, it
 * stores which reward is owed in 看广告类型, shows the matching ad and then requests that placement
 * again. One nested listener is created on the first LoadVideo call and registered with
 * ATRewardedVideo. Only its onReward callback acts: it reads 看广告类型 through its back-reference to
 * choose which game state to change. A handler must set 看广告类型 before the reward arrives, because
 * the callback reads whatever value is current at that moment.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;

public class 广告 : MonoBehaviour
{
    /// <summary>
    /// Created lazily by LoadVideo and registered once, so every placement reports to this same
    /// listener.
    /// </summary>
    public ATCallbackListener listen;
    /// <summary>
    /// Chooses the onReward branch: 0 adds gold, 1 refreshes the recruit pool, 2 returns to map 0,
    /// 3 opens the market, 4 starts 蛋糕的招募, and 5 clears part of the team.
    /// </summary>
    public int 看广告类型= 0;
    public 游戏场景 游戏场景脚本;
    public 招募兵种 招募脚本;
    public 提示弹框 提示脚本;
    public 市场交易 市场脚本;
    public string appid = "YOUR_ANYTHINK_APP_ID";///后台变现控制台---首页顶部APPID（Android或iOS）
    public string appkey = "YOUR_ANYTHINK_APP_KEY";//后台变现控制台--首页顶部AppKey（Android或iOS）
                                                                    //初始化广告位id
    public string 给金币 = "YOUR_PLACEMENT_ID_1";
    public string 招募高级兵种 = "YOUR_PLACEMENT_ID_2";
    public string 野外打开商店 = "YOUR_PLACEMENT_ID_3";
    public string 野外回城 = "YOUR_PLACEMENT_ID_4";
    public string 野外招募高级兵种 = "YOUR_PLACEMENT_ID_5";

    void Start()
    {
        // Initialisation runs before the five load requests, so each placement is requested from
        // an initialised SDK.
        ATSDKAPI.initSDK(appid, appkey);
        LoadVideo(给金币);
        LoadVideo(招募高级兵种);
        LoadVideo(野外打开商店);
        LoadVideo(野外回城);
        LoadVideo(野外招募高级兵种);
       
    }

    public void LoadVideo(string id)
    {
        // The null check makes the listener setup run only once; later calls only issue a load
        // request.
        if (listen == null)
        {
            listen = new ATCallbackListener();
            ATRewardedVideo.Instance.setListener(listen);
            // The back-reference the callbacks use to reach 看广告类型 and the scene scripts.
            listen.gg = this;
        }

        // Every load request passes an empty local-info dictionary.
        Dictionary<string, string> localInfo = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd(id, localInfo);
    }

    public class ATCallbackListener : ATRewardedVideoListener
    {
        public 广告 gg;  
        public void onRewardedVideoAdLoaded(string placementId){}

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message){}

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo){ }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo){ }

        public void onRewardedVideoAdPlayFail(string placementId, string code, string message){}

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo){}

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo){ }

        /// <summary>
        /// The branches are separate ifs on one value, so exactly one runs for 0 to 5 and none runs
        /// for any other value.
        /// </summary>
        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            if (gg.看广告类型 == 0)
            {
                单例模式<玩家>.单例.金币 += 10000;
                gg.游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
                gg.提示脚本.提示("金币+10000");
            }
            if (gg.看广告类型 == 1)
            {

                gg.招募脚本.点击招募按钮刷新招募队伍池(3);
                gg.提示脚本.提示("一队高级职业出现在您的面前!");
            }
            if (gg.看广告类型==2)
            {
                gg.提示脚本.gameObject.SetActive(false);
                gg.提示脚本.出征脚本.gameObject.SetActive(false);
                // 恶魔之心 is converted only when the player holds some.
                if (单例模式<玩家>.单例.恶魔之心>0)
                {
                    gg.提示脚本.回王都恶魔之心兑换金币();
                }
                单例模式<玩家>.单例.所在地图 = 0;
                gg.游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
                gg.提示脚本.提示("您通过不可思议的力量回到了王城!");
            }
            if (gg.看广告类型 == 3)
            {
                gg.市场脚本.点开市场(1);
            }
            if (gg.看广告类型 == 4)
            {
                gg.招募脚本.蛋糕的招募(1);
            }
            if (gg.看广告类型 == 5)
            {
                // The number of iterations is 30% of 队伍人数, rounded down. For example, 17 members
                // give FloorToInt(5.1) = 5.
                int 死亡数量 = Mathf.FloorToInt(单例模式<玩家>.单例.队伍人数 * 0.3f);
                gg.提示脚本.失败弹层.SetActive(false);
                gg.提示脚本.战场脚本.gameObject.SetActive(false);
                for (int i = 0; i < 死亡数量; i++)
                {
                    单例模式<玩家>.单例.队伍[Random.Range(0, 50)] = null;
                }
                gg.提示脚本.提示("您的大部分队员被救了回来!");
                gg.游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
            }
        }
    }

    public void 点击给金币() { 
        看广告类型 = 0;
        // The ad is shown first, and then the same placement is reloaded, so a fresh request is
        // queued for the next press.
        ATRewardedVideo.Instance.showAd(给金币);
        LoadVideo(给金币);
    }

    public void 点击招募高级兵()
    {
        看广告类型 = 1;
        ATRewardedVideo.Instance.showAd(招募高级兵种);
        LoadVideo(招募高级兵种);
    }

    public void 点击野外回城()
    {
        看广告类型 = 2;
        ATRewardedVideo.Instance.showAd(野外回城);
        LoadVideo(野外回城);
    }

    public void 点击野外点开商店()
    {
        看广告类型 = 3;
        ATRewardedVideo.Instance.showAd(野外打开商店);
        LoadVideo(野外打开商店);
    }

    public void 点击野外招募高级兵()
    {
        看广告类型 = 4;
        ATRewardedVideo.Instance.showAd(野外招募高级兵种);
        LoadVideo(野外招募高级兵种);
    }

    public void 点击救助大部分队员()
    {
        看广告类型 = 5;
        // This handler shows the 给金币 placement, so onReward tells it apart from 点击给金币 only through
        // 看广告类型 = 5.
        ATRewardedVideo.Instance.showAd(给金币);
        LoadVideo(给金币);
    }

}
