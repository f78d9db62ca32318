global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Net;
global using System.Net.Sockets;
global using System.Text;
global using System.Threading;
global using LitJson;
global using LNet;
global using PureMVC.Interfaces;
global using PureMVC.Patterns.Mediator;
global using PureMVC.Patterns.Observer;
global using UnityEngine;
global using Xunit;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

// The tests share the program's singletons (facade, proxies, socket gate): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The program started as the Player starts it: the device SDK's answers from the example reply file,
    // GameLaunch on the first scene, frames until the login scene.
    public class Booted
    {
        public Booted()
        {
            StandIn.DeviceSdk.Install(Path.Combine(AppContext.BaseDirectory, "replies.json"));
            new GameObject("GameStart").AddComponent<GameLaunch>();
            SceneManager.FirstSceneLoaded();
            Frames(() => SceneMgr.Instance.CurrentSceneName == SceneName.Login);
            Frames(() => UIManager.GetUI<LoginUI>() != null);
            LoginButtonShown = UIManager.GetUI<LoginUI>().transform.Find("canvasRoot_Top/Root/Login_Anim/loginBtn") != null;
        }

        // A server message as its SvrCmd gets it.
        public static Notification Reply(string json) => new Notification("", new JsonResponse { data = JsonMapper.ToObject(json) });

        // Whether the login screen the start showed had its login button, kept for its test
        // (later tests may leave and rebuild that screen).
        public static bool LoginButtonShown;

        // Runs frames until done, for at most 20 seconds (a slow machine starts slowly).
        public static void Frames(Func<bool> done, [CallerArgumentExpression(nameof(done))] string what = null)
        {
            for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(2))
            {
                Assert.True(clock.ElapsedMilliseconds < 20000, "timed out waiting for " + what);
                Host.Frame(1 / 60f);
            }
        }

        // Runs frames until this scene is loaded.
        // A tap on the widget at t, as the event system hands it on.
        public static void Click(Transform t) => t.GetComponent<LGui.LGuiBase>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

        public static void Loaded(SceneName scene) => Frames(() => SceneMgr.Instance.CurrentSceneName == scene && SceneMgr.Instance.State == SceneMgr.SceneState.Loaded);

        // Quits the game as the hall's quit does, back to the login scene.
        public static void QuitToLogin()
        {
            ApplicationFacade.Instance.SendNotification("QuitGame");
            Loaded(SceneName.Login);
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<Booted> { }

    // The game server's end of one connection, on a free port of 127.0.0.1.
    sealed class ServerSide : IDisposable
    {
        const int Seed = 0x1a2b;
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient client;

        public ServerSide()
        {
            // A previous session's close starts reconnects; they are dropped as a logout drops them.
            MonoSingleton<ReconnectHelper>.Instance.Dispose();
            listener.Start();
        }
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        // Reconnects dropped and the last session's socket let close, so that the next connects afresh.
        public static void Closed()
        {
            MonoSingleton<ReconnectHelper>.Instance.Dispose();
            Booted.Frames(() => !SocketGate.Instance.IsConnecting && !SocketGate.Instance.IsConnected);
        }

        // A logged-in guest session on its own server end, its requests read up to bind_user5
        // (JsonRequest sends nothing before it).
        public static ServerSide LoggedIn()
        {
            Closed();
            var server = new ServerSide();
            server.Login();
            server.SendSeed();
            Assert.Equal("bind_user5", server.Next()["cmd"].ToString());
            return server;
        }

        // A new player's game data, as game_data5 follows the bind: it takes the session into the hall. More fields may follow.
        public void SendNewPlayerGameData(string more = "") => Send("""{"cmd":"game_data5","result":{"svrTime":1767225600,"clientDatas":{},"gdata":{"chip":50000,"diamond":20,"coupon":0,"exp":0,"createTime":"2026-01-01 00:00:00","createTimeTS":1767225600,"vipInfo":{"level":0,"name":"VIP0","exp":0,"expCurrent":0,"expNext":100},"lvlId":1,"playGameCount":{"201":0,"202":0,"203":0,"207":0,"282":0,"7216":0,"7220":0},"firstPay":0,"groupId":"","avatar":[],"tableSkin":[],"backgroundSkin":[]""" + more + "}}}");

        // The device SDK's answer to a guest login with this end's port, as SDKMediator gets it; its connection accepted.
        public void Login()
        {
            TalnotiaSDK.Instance.onCallScriptFunction(
                $$$"""{"cmd":"native_login_success","responseData":"{\"userId\":10001,\"authorCode\":\"code1\",\"userName\":\"Guest10001\",\"token\":\"tok\",\"tcpsrv\":{\"ip\":\"127.0.0.1\",\"port\":{{{Port}}},\"wsport\":0}}"}""");
            Accept();
        }

        public void Accept()
        {
            var accept = listener.AcceptTcpClientAsync();
            Booted.Frames(() => accept.IsCompleted);
            client = accept.Result;
        }

        // Resets the connection from the server's end, as a network drop does.
        public void Drop() => client.Client.Close(0);

        public void SendSeed() => client.GetStream().Write(Encoding.ASCII.GetBytes(Seed.ToString("x4")));
        public void Send(string json) => client.GetStream().Write(LNetTests.ServerFrame(Seed, json));

        // The next request the client sent; frames run while it is awaited.
        public JsonData Next()
        {
            Booted.Frames(() => client.Available >= 4);
            byte[] head = new byte[4];
            client.GetStream().ReadExactly(head);
            int len = Convert.ToInt32(Encoding.ASCII.GetString(head), 16);
            byte[] body = new byte[len];
            client.GetStream().ReadExactly(body);
            FTCode.ftcode(Seed + len, 0, ref body, len);
            return JsonMapper.ToObject(Encoding.UTF8.GetString(body));
        }

        // The params of the next request of this cmd and action, skipping the others.
        public JsonData NextOf(string cmd, string action)
        {
            for (JsonData r = Next(); ; r = Next())
                if (r["cmd"].ToString() == cmd && r["params"]["action"]?.ToString() == action) return r["params"];
        }

        public void Dispose()
        {
            SocketGate.Instance.Close();
            Host.Frame(1 / 60f);
            client?.Dispose();
            listener.Stop();
        }
    }

    // Registered on the program's facade, it keeps the notifications of these names it hears.
    sealed class Heard : Mediator
    {
        readonly string[] names;
        public readonly List<INotification> Notes = new List<INotification>();
        public Heard(params string[] names) : base("Heard") { this.names = names; ApplicationFacade.Instance.RegisterMediator(this); }
        public override string[] ListNotificationInterests() => names;
        public override void HandleNotification(INotification n) => Notes.Add(n);
    }
}
