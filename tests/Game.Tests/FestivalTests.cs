/*
 * Drives two festival screens end to end against the test server. Each test logs in, opens a panel
 * through ApplicationFacade and waits frames for the UI. It then clicks transforms, takes the
 * client's requests with server.NextOf and answers them with server.Send. The booking test checks
 * the save_data request and how its reply marks the booked mode. The New Year tests feed a
 * happybag5 sign reply and check what the panel builds from it, the reward claim it sends and the
 * request chain from the 2v2 tab into a room. Each test destroys the panels it opened before it
 * ends.
 */
namespace Game.Tests
{
    // The booking screen and the New Year panel, opened as their buttons open them.
    [Collection("Program")]
    public class FestivalTests
    {
        [Fact]
        public void BookingAModeSendsItsAppointmentAndShowsTheSuccessTip()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.CreateUIHandle("UIYuYue", null, UIManager.UIOpenAction.DestorySameLayer, false);
            // GetUI returns null until the panel has been built, so frames are pumped until it
            // exists before any child is looked up.
            Booted.Frames(() => UIManager.GetUI<UIYuYue>() != null);
            Transform booking = UIManager.GetUI<UIYuYue>().transform.Find("canvasRoot_Top/Root/Booking");
            Transform first = booking.Find("VContent_1").GetChild(0);
            // Exactly two mode entries are expected; the test works only with the first, index 0.
            Assert.Equal(2, booking.Find("VContent_1").childCount);

            // The first mode's details, then its book button: the saved appointments mark index 0.
            Booted.Click(first.Find("di_Booking_Btn"));
            Assert.Equal("贵阳捉鸡", booking.Find("M_Booking_Details/Tx_Name").GetComponent<LGui.LGuiText>().Text);
            Booted.Click(booking.Find("M_Booking_Details/btn_Book_2"));
            // The book click writes a client/save_data request whose appointment array holds one
            // flag per mode, so booking the first of two modes gives [1,0].
            JsonData save = server.NextOf("client", "save_data");
            Assert.Equal(("Yuyue", "[1,0]"), (save["save_type"].ToString(), save["datas"]["appointment"].ToJson()));

            // The reply carries the personal flags and the global counts. The success tip and the
            // first mode's booked state appear only after it has been handled.
            server.Send("""{"cmd":"client","result":{"action":"save_data","ok":1,"save_type":"Yuyue","personalAppointment":[1,0],"globalAppointment":[121,85]}}""");
            Booted.Frames(() => booking.Find("M_Tips_Book_Success").gameObject.activeSelf);
            Assert.True(first.Find("btn_Booked").gameObject.activeSelf);
            // The first mode's count text is read after the reply, whose global count for that
            // mode is 121.
            Assert.Equal("1121", first.Find("Booked_Num").GetComponent<LGui.LGuiText>().Text);
            UIManager.DestroyUI(UIYuYue.Name, true);
        }

        [Fact]
        public void NewYearPanelSignsInAndShowsTheFestivalActivities()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.CreateUIHandle(UINewYearActivityPanel.Name, null, UIManager.UIOpenAction.DestorySameLayer, false);
            // Opening the panel sends happybag5/sign by itself; the test takes that request and
            // answers with four activities.
            server.NextOf("happybag5", "sign");
            // Each taskList row starts with the task id and the item id, as the claim check below
            // shows. Among the sign-in rows, only the first, [51,108001,1,1,0], has non-zero third
            // and fourth fields, and it is the day shown as claimable.
            server.Send("""
                {"cmd":"happybag5","result":{"action":"sign","activitys":[
                 {"name":"活动签到","desc":"","activityType":5,"IsNew":1,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59",
                  "taskList":[[51,108001,1,1,0],[52,108002,0,0,0],[53,108003,0,0,0],[54,108004,0,0,0],[55,108005,0,0,0],[56,108006,0,0,0],[57,108007,0,0,0]]},
                 {"name":"每日任务","desc":"","activityType":6,"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[61,108011,2,0,0]]},
                 {"name":"邀请有礼","desc":"","activityType":7,"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[71,108021,0,0,0]]},
                 {"name":"快乐2v2","desc":"","activityType":8,"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[81,108031,0,0,0]]}]}}
                """);
            Transform panel = UIManager.GetUI<UINewYearActivityPanel>().transform.Find("canvasRoot_Top/Root/Yuanxiao");
            var time = panel.Find("Tx_shijian").GetComponent<LGui.LGuiText>();
            // The time text shows only the date parts of startTime and endTime. Waiting on it is
            // how the test knows the reply has been applied.
            Booted.Frames(() => time.Text == "活动时间: 2026-01-01 到 2026-12-31");

            // The signed-in first day is claimable; claiming it asks for that task's reward.
            Transform day1 = panel.Find("Qiandao/gift_parent").GetChild(0).GetChild(0);
            Assert.True(day1.Find("Libao_c").gameObject.activeSelf);
            Booted.Click(day1.Find("Libao_c/Libaodi2"));
            JsonData claim = server.NextOf("happybag5", "getreward");
            // The getreward request names the first row's task id 51 and item id 108001.
            Assert.Equal((51, 108001), ((int)claim["taskId"], (int)claim["itemId"]));

            // The 快乐2v2 tab's button asks where the player sits; sitting nowhere, it enters the 2v2 room.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
            // The tab is picked by its label text, so its position in VContent_2 does not matter.
            Transform tab = panel.Find("VContent_2").Cast<Transform>().First(t => t.Find("btn_PitchOn/Tx_PitchOn").GetComponent<LGui.LGuiText>().Text == "快乐2v2");
            Booted.Click(tab.Find("btn_PitchOn"));
            Booted.Click(panel.Find("Xueliu2v2/btn_get"));
            // The 2v2 button first sends user5/loc. An empty locs list means the player sits
            // nowhere, and the client goes on to ask for the room list.
            server.NextOf("user5", "loc");
            server.Send("""{"cmd":"user5","result":{"action":"loc","locs":[]}}""");
            // room_list is matched with no action. It is answered with one 2v2_room row whose
            // first field, 2013001000, is also the recommendRoomId.
            server.NextOf("room_list", null);
            server.Send("""
                {"cmd":"room_list","result":{"play_mode":"xueliu","recommendRoomId":2013001000,"2v2_room":[
                [2013001000,4,"新手场",0,0,{"extType":"","extInfo":"","rankScenceBase":1,"min_coin":1000,"max_coin":30000,"base_chip":100,"service_fee":10,"nameDesc":"2v2"}]]}}
                """);
            // The chain ends in a hall_room/enter request for the 2v2_room type; after checking
            // it, the test closes Room2v2UI and the panel.
            Assert.Equal("2v2_room", server.NextOf("hall_room", "enter")["roomType"].ToString());
            UIManager.DestroyUI("Room2v2UI");
            UIManager.DestroyUI(UINewYearActivityPanel.Name);
        }

        // Without a sign-in activity the panel still fills the others: the daily task lists its task.
        [Fact]
        public void NewYearPanelWithoutSignInStillShowsTheDailyTasks()
        {
            using var server = ServerSide.LoggedIn();
            ApplicationFacade.Instance.CreateUIHandle(UINewYearActivityPanel.Name, null, UIManager.UIOpenAction.DestorySameLayer, false);
            server.NextOf("happybag5", "sign");
            server.Send("""
                {"cmd":"happybag5","result":{"action":"sign","activitys":[
                 {"name":"每日任务","desc":"","activityType":6,"IsNew":0,"IsHot":0,"startTime":"2026-01-01 00:00:00","endTime":"2026-12-31 23:59:59","taskList":[[61,108011,0,0,0]]}]}}
                """);
            Transform panel = UIManager.GetUI<UINewYearActivityPanel>().transform.Find("canvasRoot_Top/Root/Yuanxiao");
            // The search includes inactive children, and the destroy sits in finally, so a
            // timed-out wait still closes the panel.
            try { Booted.Frames(() => panel.GetComponentsInChildren<Transform>(true).Any(t => t.name == "M_XinnianRenwu_0")); }
            finally { UIManager.DestroyUI(UINewYearActivityPanel.Name); }
        }
    }
}
