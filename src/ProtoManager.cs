/*
 * Routes incoming JSON messages to handlers registered per command name. NetProtocols holds the
 * command strings that are compared with a message's "cmd" field. Handlers are added with
 * AddRespDelegate and removed with DelRespDelegate. Deserialize parses raw bytes through
 * JsonResponse, calls each handler registered for that cmd in registration order, then returns the
 * parsed JsonData to JsonDataPool. TryDeserializeJsonData runs the same dispatch on data that is
 * already parsed and hands the response back without pooling it.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using MiniPool;

/// <summary>
/// The values are matched exactly, case included, against a message's "cmd" string, so the value
/// matters here and the constant's name does not.
/// </summary>
public class NetProtocols
{
    public const string ENTRY_GAME = "1";
    public const string TEST = "2";
    public const string VISITOR_LOGIN = "3";

    public const string bind_user = "bind_user";

    public const string bind_user5 = "bind_user5";  // new
    public const string hall_game_list = "hall_game_list";
    public const string user_info5 = "user_info5";  //new
    public const string game_data5 = "game_data5";  // news
    public const string new_user_reward5 = "new_user_reward5";
    public const string user5 = "user5";
    public const string user_level = "user_level";
    public const string hall_gamelist5 = "hall_gamelist5";
    public const string daily_login = "daily_login";
    public const string monthly_sign = "monthly_sign";

    /// <summary>
    /// The name and the value differ here; "game5" is what must appear in "cmd".
    /// </summary>
    public const string gameSvr = "game5";
    public const string notice5 = "notice5";    // new
    public const string hall_activity = "hall_activity";

    public const string exchange5 = "exchange5";
    public const string prod_delivery5 = "prod_delivery5";

    public const string client = "client";
    public const string quick_start = "quick_start";
    public const string cancel_start5 = "cancel_start5";  // new
    public const string game_over = "game_over";

    public const string location = "location";
    public const string room_list = "room_list";
    public const string table_game_start = "table_game_start";
    public const string sit = "sit";
    public const string table_info = "table_info";

    public const string table_call5 = "table_call5";  // new
    public const string table_call = "table_call";
    public const string sevendays_checkin = "sevendays_checkin";
    public const string init_tiles = "init_tiles";
    public const string send_tile = "send_tile";
    public const string ask_absence = "ask_absence";
    public const string notify_absence = "notify_absence";
    public const string absence_end = "absence_end";
    public const string ding_absence = "ding_absence";
    public const string notifyTimeOut = "notifyTimeOut";
    public const string update_notify5 = "update_notify5";  // new
    public const string play = "play";
    public const string chi = "chi";
    public const string ting = "ting";
    public const string peng = "peng";
    public const string gang = "gang";
    public const string win = "win";
    public const string lose = "lose";
    public const string game = "game";
    public const string create_table_ok = "create_table_ok";
    public const string join_custom_table = "join_custom_table";
    public const string gaming_leave_display_budget = "gaming_leave_display_budget";
    public const string table_call_ack = "table_call_ack";
    public const string create_table_dissolution = "create_table_dissolution";
    public const string user_leave_vote = "user_leave_vote";
    public const string detailInfo = "detailInfo";
    public const string round_result = "round_result";
    public const string set_trustee = "set_trustee";
    public const string remove_trustee = "remove_trustee";
    public const string leave = "leave";

    public const string table_event = "table_event";   // new   断线重连数据
    public const string score = "score";               // new   断线重连数据
    public const string todo_tasks = "todo_tasks";     // new
    public const string todo_tasks5 = "todo_tasks5";    // new
    public const string table_chat = "table_chat";      //new
    public const string all_bu_flowers = "all_bu_flowers";  //new
    public const string begin_bu_flower = "begin_bu_flower";    //new
    public const string bu_flower_tiles = "bu_flower_tiles";    //new
    public const string flower_tiles_broadcast = "flower_tiles_broadcast";  //new
    public const string create_table_info5 = "create_table_info5"; //new
    public const string showtips = "showtips"; // new
    public const string detail_change_score = "detail_change_score"; // new
    public const string coin_buy_info = "coin_buy_info"; // new
    public const string store5 = "store5"; // new
    public const string daily_free_give = "daily_free_give"; // new
	


    public const string happybag5 = "happybag5"; // new
    public const string lottery_checkin = "lottery_checkin"; // new

    public const string goto_table5 = "goto_table5"; // new

    public const string logout5 = "logout5"; // new

    public const string item5 = "item5"; // new
    public const string grabGangHuGang = "grabGangHuGang"; // new
    public const string grabGangHu = "grabGangHu"; // new
    public const string notifyGrabGang = "notifyGrabGang"; // new
    public const string guo_hu = "guo_hu"; // new
    public const string show_laizi_tiles = "show_laizi_tiles"; // 显示癞子
    public const string show_start_horse = "show_start_horse"; // 显示跑马
    public const string useMagicDetail = "useMagicDetail";//棒棒糖列表
    public const string banker_first_tile_ext_info = "banker_first_tile_ext_info"; // 庄家第一张牌是否要翻开

    public const string hall_room = "hall_room";
    public const string create_table = "create_table";
    public const string message5 = "message5";
    
    // 活动 //
    public const string haidilaoyue = "haidilaoyue";
    public const string jubaopen = "jubaopen";
    public const string olduser_task = "olduser_task";
    /// <summary>
    /// The name and the value differ; handlers registered under shakeAward receive
    /// "piecewise_reward" messages.
    /// </summary>
    public const string shakeAward = "piecewise_reward";
    
    public const string hall_friend = "hall_friend";
    /// <summary>
    /// The name and the value differ; the matched command is "monthcard".
    /// </summary>
    public const string vipmonthcard = "monthcard";
}

public class NetSendProtoclsDef
{
    /// <summary>
    /// Same value as NetProtocols.ENTRY_GAME.
    /// </summary>
    public const string ENTRY_GAME = "1";
}

public class ProtoManager : Singleton<ProtoManager>,ISocketDataParser
{
    /// <summary>
    /// Handlers receive the base Response; the dispatch methods here always pass a JsonResponse.
    /// </summary>
    public delegate void responseDelegate(Response resp);
    /// <summary>
    /// Maps a command string to its handlers in registration order. Lists are created on first
    /// registration and stay in the map even after they become empty.
    /// </summary>
    Dictionary<string, List<responseDelegate>> mDelegateMapping;

    /// <summary>
    /// When set, Deserialize logs each raw message and each cmd that has no handler.
    /// </summary>
    public bool isLogOpen = false;
    
    public static ProtoManager Instance
    {
        get
        {
            return ProtoManager.instance;
        }
    }

    public override void Dispose()
    {   
    }

    public ProtoManager()
    {
        mDelegateMapping = new Dictionary<string, List<responseDelegate>>();
    }

    /// <summary>
    /// A handler already in the protocol's list, by delegate equality (same method and target), is
    /// ignored, so registering twice still gives one call per message.
    /// </summary>
    public void AddRespDelegate(string protocol, responseDelegate d)
    {
    	List<responseDelegate> responseDelegates;
        if (mDelegateMapping.ContainsKey(protocol))
        {
            responseDelegates = mDelegateMapping[protocol];
            for(int i = 0; i < responseDelegates.Count; i ++)
    		{
    			if(responseDelegates[i] == d)
    			{
    				return;
    			}
    		}
        }
        else
        {
            // Created on the first registration for a protocol.
            responseDelegates = new List<responseDelegate> ();
            mDelegateMapping.Add(protocol, responseDelegates);
        }		
        responseDelegates.Add (d);
    }

    /// <summary>
    /// Unknown protocols and handlers that are not registered are ignored; removing the last
    /// handler leaves an empty list under the key.
    /// </summary>
    public void DelRespDelegate(string protocol, responseDelegate d)
    {
        if (mDelegateMapping.ContainsKey (protocol)) {
            mDelegateMapping[protocol].Remove(d);
        }
    }

    /// <summary>
    /// Dispatches JsonData that is already parsed. Unlike Deserialize it does not push the data
    /// back to the pool, so the caller keeps ownership of the returned response.
    /// </summary>
    public JsonResponse TryDeserializeJsonData(JsonData data)
    {
        string cmd = data["cmd"].ToString().ToString();
        JsonResponse jresp = new JsonResponse();
        jresp.data = data;
        jresp.cmd = cmd;

        if (mDelegateMapping.ContainsKey(cmd))
        {
            // Iterates over a copy, so a handler can add or remove handlers for this cmd during
            // dispatch without breaking the loop; such changes take effect from the next message.
            List<responseDelegate> responseDelegates = new List<responseDelegate>(mDelegateMapping[cmd]);
            for (int i = 0; i < responseDelegates.Count; i++)
            {
                responseDelegates[i].Invoke(jresp);
                
            }
        }
        return jresp;
    }
    
    /// <summary>
    /// The entry point for raw message bytes: parse, dispatch by cmd, then recycle the JsonData.
    /// </summary>
    public void Deserialize(byte[] data) {
        if (isLogOpen)
        {
            string str = GameUtility.toUTF(Encoding.UTF8.GetString(data));	
            Debug.Log("MJ Rsp:" + str);
        }
        
        // JsonResponse.Deserialize fills both data and cmd; GetProtocol then returns that cmd.
        JsonResponse jresp = new JsonResponse();
        jresp.Deserialize(data);
        string protocol = jresp.GetProtocol();
        if (mDelegateMapping.ContainsKey (protocol)) {
            List<responseDelegate> responseDelegates = new List<responseDelegate>(mDelegateMapping[protocol]);
            for (int i = 0; i < responseDelegates.Count; i ++) {
                responseDelegates[i](jresp);
            }
        }
        else
        {
            if (isLogOpen)
            {
                Debug.Log("no register protocol : " + protocol + "!please reg to RegisterResp.");
            }

        }

        // Runs after every handler has returned, so a handler must copy anything it needs from
        // jresp.data rather than keep a reference to it.
        JsonDataPool.Instance.Push(jresp.data);
    }
}
