using System.Text;
using System;
using UnityEngine;

public class CollectInfoEvent
{

    public enum EventType
    {
        //高级礼包购买
        Purchase_Activities_package,
        //签到
        SignIn,
        //黄金转盘
        Purchase_Gold_Turnplate,
        //新手大礼包购买
        Purchase_NewPlayer_package,
        //购买奥特佳族大礼包				
        Purchase_AoteJiaZu_package,
        //购买在线大礼包												
        Purchase_Online_package,
        //购买黄金大礼包
        Purchase_Golden_package,
        //购买钻石大礼包
        Purchase_Jewel_package,
        //升级{角色}属性
       Upgrade_aoteman,
        //一键满级{角色}
         OneKeyFullLevel_aoteman,
        //level（8）抢下一个级别
         Level_,
        //购买光符文{内容}
         Purchase_light_,
        //购买金币{内容}
         Purchase_Gold_,
        //购买钻石{内容}
        Purchase_Jewel_,
        //购买{包月金币双倍}
               Purchase_DoubleCoin_forever,
        //购买{体力}
        Purchase_Strength,
        
        //使用{大法师,磁铁光芒,保护罩}
        UseMustKill,
        UseMagnet,
        Purchase_ProtectShield,
        //购买{原地复活}
                Purchase_Reborn,

                Pay_Success,
                Pay_Fail,
               SpecialEventUseItem,



                //宽征礼包购买弹出
                KuiZeng_ClickBuy,

                //宽征礼包关闭小X按钮
                KuiZeng_Close,

                //秘藏礼包购买弹出
                MiZang_ClickBuy,

                //秘藏礼包关闭小X按钮
                MiZang_Close,


    }

    private static CollectInfoEvent _instance;
    public static CollectInfoEvent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CollectInfoEvent();
                if (ajc == null)
                {
                    ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                }
                if (ajo == null)
                {
                    ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            return _instance;
        }
    }

    private static AndroidJavaClass ajc;
    private static AndroidJavaObject ajo;

    public CollectInfoEvent()
    {
    }

    private static bool Is_Umeng_Event = true;
    private static bool Is_Youshu_Event = true;

    public static void SendEventWithCount(EventType eventType, string count, params string[] event_params)
    {
        SendEvent(eventType.ToString() + count, event_params);
    }

    public static void SendEvent(EventType eventType, params string[] event_params)
    {
        SendEvent(eventType.ToString(), event_params);
    }
    
    private static void SendEvent(string eventName, params string[] event_params)
    {
#if UNITY_ANDROID
        
        try
        {
            
            if (ajc == null)
            {
                ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            if (ajo == null)
            {
                ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
            }


            StringBuilder eventKey_Values = new StringBuilder();

            if (event_params != null && event_params.Length > 0)
            {

                for (int i = 0; i < event_params.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        eventKey_Values.Append(event_params[i]).Append ("-").Append(event_params[i+1]);
                    }
                    else
                    {
                        if (i != event_params.Length - 1)
                        {
                            eventKey_Values.Append("|");
                        }
                    }
                }                
            }
            else
            {
                eventKey_Values.Append(string.Empty);
            }

            //友盟计费SDK统计
            if (Is_Umeng_Event)
            {
                Debug.Log("Umeng - SendEvent : " + eventName + " eventKey_Value : " + eventKey_Values.ToString());
                ajo.Call("SendEvent", eventName, eventKey_Values.ToString());
            }

            //有数SDK统计
            if (Is_Youshu_Event)
            {
                ajo.Call("SendEvent", new object[] { eventName });
            }

            
        }
        catch 
        {
            
        }
#endif


    }

    public void RecordLevel(string type,string levelName)
    {
        Debug.Log("RecordLevel");
        try
        {
            ajo.Call("RecordLevel", new object[] { type, levelName });
        }
        catch
        {
            
        }
    }

    //充值
    public void pay(double money, double coin, int source)
    {
        Debug.Log("pay");
        try
        {
            ajo.Call("pay", new object[] { money, coin, source });

        }
        catch (Exception)
        {

        }
    }

    //充值
    public void pay(double money, string item, int number, double price, int source)
    {
        Debug.Log("pay");
        try
        {
            ajo.Call("pay", new object[] { money, item, number, price, source });

        }
        catch (Exception)
        {

        }
    }

    //用虚拟币购买道具
    public void buy(string item, int number, double price)
    {
        Debug.Log("buy");
        try
        {
            ajo.Call("buy", new object[] { item, number, price });

        }
        catch (Exception)
        {

        }
    }

    //消费的道具
    public void use(string item, int number, double price)
    {
        Debug.Log("use");
        try
        {
            ajo.Call("use", new object[] { item, number, price });

        }
        catch (Exception)
        {

        }
    }


    //奖励
    public void bonus(double coin, int trigger)
    {
        Debug.Log("bonus");
        try
        {
            ajo.Call("bonus", new object[] { coin, trigger });

        }
        catch (Exception)
        {

        }
    }

    //奖励
    public void bonus(string item, int num, double price, int trigger)
    {
        Debug.Log("bonus");
        try
        {
            ajo.Call("bonus", new object[] { item, num, price, trigger });

        }
        catch (Exception)
        {

        }
    }
}
