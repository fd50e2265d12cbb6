// Stand-in for the ad service's placement kinds, the first argument of AdvertisingController.InitPlayAds.
public enum TypesAdvertisements
{
    玩家死亡,
    女神死亡,
    终点时间,
    人物解锁
}
