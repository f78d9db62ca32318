// Stand-in for the device SDK's answers behind AndroidJavaObject: a native command gets its callback (or a
// list of callbacks, sent in order), and a query its value, from the "sdk" section of the server stand-in's
// reply file. Callbacks reach the SDK listener object on the main thread, as the device's UnitySendMessage
// does. The ad SDK (AdboxManager's calls) starts, and plays each reward video to its end.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace StandIn
{
    public static class DeviceSdk
    {
        // Payment answers unpaid; only a test's own call sets this.
        public static bool PayPaid;
        static JsonNode answers;

        // The Player calls this at start with the reply file.
        public static void Install(string replyFile)
        {
            answers = JsonNode.Parse(File.ReadAllText(replyFile))["sdk"];
            AndroidJavaObject.OnCall = Answer;
        }

        static object Answer(string className, string member, object[] args)
        {
            if (member == "InitAdBox" || member == "OpenRewardVideo")
            {
                string[] calls = member == "InitAdBox" ? new[] { "OnAdboxInitSuccess" }
                    : new[] { "OnRewardedVideoStarted", "OnRewardedVideoCompleted", "OnRewardedVideoClosed" };
                foreach (string call in calls)
                {
                    Host.Post(() => GameObject.Find("AdboxManager")?.SendMessage(call, "{}"));
                }
                return null;
            }
            if (member != "onCallJavaFunction")
            {
                return answers?[member]?.ToString();
            }
            string cmd = (string)JsonNode.Parse((string)args[0])["cmd"];
            string[] replies = cmd == "pay"
                ? new[] { PayPaid ? "{\"cmd\":\"native_pay_success\"}" : "{\"cmd\":\"native_pay_failed\",\"code\":0,\"responseMsg\":\"支付失败\"}" }
                : answers?[cmd] is JsonArray list ? list.Select(c => c.ToJsonString()).ToArray() : new[] { answers?[cmd]?.ToJsonString() };
            foreach (string reply in replies)
            {
                if (reply != null)
                {
                    Host.Post(() => GameObject.Find("TySDKListener")?.SendMessage("onCallScriptFunction", reply));
                }
            }
            return null;
        }
    }
}
