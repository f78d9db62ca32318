using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using LitJson;
using LNet;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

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

        // Whether the login screen the start showed (job 1) had its login button, kept for its test
        // (later tests may leave and rebuild that screen).
        public static bool LoginButtonShown;

        // Runs frames until done, for at most 5 seconds.
        public static void Frames(Func<bool> done, [CallerArgumentExpression(nameof(done))] string what = null)
        {
            for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(2))
            {
                Assert.True(clock.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
                Host.Frame(1 / 60f);
            }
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

        public void Accept()
        {
            var accept = listener.AcceptTcpClientAsync();
            Booted.Frames(() => accept.IsCompleted);
            client = accept.Result;
        }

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

        public void Dispose()
        {
            SocketGate.Instance.Close();
            Host.Frame(1 / 60f);
            client?.Dispose();
            listener.Stop();
        }
    }
}
