/*
 * Exercises the socket layer's framing and scrambling on their own. LNSocketMsg connects to a
 * loopback TcpListener, and the test writes frames the way the game server does. It then reads
 * what Received collected through OnRecvData. ServerFrame builds one server frame: compressed,
 * scrambled, then prefixed with its length. The other two tests call Security and FTCode directly
 * to check that a wrong seed fails to decode and that the array and pointer overloads agree.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Game.Tests
{
    public class LNetTests
    {
        /// <summary>
        /// A no-op Gate, so LNSocketMsg runs with nothing updated or dispatched.
        /// </summary>
        class TestGate : Gate
        {
            public override void Update() { }
            public override void OnDispatcher(MsgData msgData) { }
        }

        class Received : ISocketMsgDeal
        {
            /// <summary>
            /// A blocking queue: OnRecvData adds packets as they arrive while Next waits for them.
            /// </summary>
            readonly BlockingCollection<(uint id, byte[] data)> packets = new BlockingCollection<(uint, byte[])>();
            public void OnConnect(Gate gate) { }
            public void OnClose(Gate gate, ENetError netError, string eMsg) { }
            public void OnRecvData(Gate gate, uint msgId, byte[] msg) => packets.Add((msgId, msg));
            public (uint id, byte[] data) Next()
            {
                // Waits at most 5000 ms, then fails with "no packet" instead of hanging.
                Assert.True(packets.TryTake(out var p, 5000), "no packet");
                return p;
            }
        }

        // What the game server sends: the body compressed, scrambled with seed + body length, after its length in 4 hex digits.
        internal static byte[] ServerFrame(int seed, string json)
        {
            byte[] body = new Security(seed).Encrypt(Common.ZlibCompress.CompressBytesAddOne(Encoding.UTF8.GetBytes(json)));
            // The four header bytes hold the body length as lowercase hex; a 300-byte body, for
            // example, gives 012c.
            byte[] frame = new byte[4 + body.Length];
            Encoding.ASCII.GetBytes(body.Length.ToString("x4")).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            return frame;
        }

        [Fact]
        public void SocketFramesRoundTripThroughSeedFramingAndScrambling()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var deal = new Received();
            var socket = new LNSocketMsg(new TestGate(), deal);
            socket.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
            using TcpClient server = listener.AcceptTcpClient();
            NetworkStream stream = server.GetStream();

            // The first write is the seed as four ASCII hex characters. The socket reports it as
            // OnFirstMsg, and every frame after it uses 0x1a2b as its seed.
            stream.Write(Encoding.ASCII.GetBytes("1a2b"));
            Assert.Equal((uint)MsgType.OnFirstMsg, deal.Next().id);

            // A packet that arrives in two reads is put back together.
            byte[] frame = ServerFrame(0x1a2b, "{\"cmd\":\"user_info5\"}");
            // Seven bytes are the four header bytes plus three body bytes; the pause keeps the
            // rest in a separate write.
            stream.Write(frame, 0, 7);
            Thread.Sleep(100);
            stream.Write(frame, 7, frame.Length - 7);
            var packet = deal.Next();
            Assert.Equal((uint)MsgType.Others, packet.id);
            Assert.Equal("{\"cmd\":\"user_info5\"}", Encoding.UTF8.GetString(packet.data));

            // Two packets in one read come out as two.
            byte[] two = ServerFrame(0x1a2b, "{\"cmd\":\"a\"}");
            byte[] second = ServerFrame(0x1a2b, "{\"cmd\":\"game_data5\"}");
            // Two frames are joined into one buffer so they go out in a single write.
            Array.Resize(ref two, two.Length + second.Length);
            second.CopyTo(two, two.Length - second.Length);
            stream.Write(two);
            Assert.Equal("{\"cmd\":\"a\"}", Encoding.UTF8.GetString(deal.Next().data));
            Assert.Equal("{\"cmd\":\"game_data5\"}", Encoding.UTF8.GetString(deal.Next().data));

            // A request goes out as its length in 4 hex digits and the body scrambled with seed + length.
            socket.Request(Encoding.UTF8.GetBytes("{\"cmd\":\"bind_user5\"}"));
            byte[] head = new byte[4];
            stream.ReadExactly(head);
            // The header parses as hex. This 20-byte body gives 0014 and len 20, so it is
            // unscrambled with seed 0x1a2b + 20.
            int len = Convert.ToInt32(Encoding.ASCII.GetString(head), 16);
            byte[] body = new byte[len];
            stream.ReadExactly(body);
            FTCode.ftcode(0x1a2b + len, 0, ref body, len);
            Assert.Equal("{\"cmd\":\"bind_user5\"}", Encoding.UTF8.GetString(body));

            socket.Close(ENetError.ClientClose);
            listener.Stop();
        }

        [Fact]
        public void APacketScrambledWithAnotherSeedDoesNotDecode()
        {
            byte[] plain = Encoding.UTF8.GetBytes("{\"cmd\":\"game_data5\",\"result\":{}}");
            byte[] packet = new Security(100).Encrypt(Common.ZlibCompress.CompressBytesAddOne(plain));
            // Decodes a clone so packet keeps its encrypted bytes for the wrong-seed attempt.
            Assert.Equal(plain, new Security(100).Decode((byte[])packet.Clone(), packet.Length));

            byte[] wrong = null;
            // A wrong seed may throw InvalidDataException, leaving wrong null, or return other
            // bytes; both cases fail the comparison.
            try { wrong = new Security(101).Decode(packet, packet.Length); }
            catch (InvalidDataException) { }
            Assert.NotEqual(plain, wrong);
        }

        [Fact]
        public void ArrayAndPointerFormsScrambleAlike()
        {
            byte[] a = Encoding.UTF8.GetBytes("{\"cmd\":\"user5\"}");
            byte[] b = (byte[])a.Clone();
            FTCode.ftcode(4660, 1, ref a, a.Length);
            // Pinned so the address stays valid for the pointer overload; the handle is freed
            // right after the call.
            GCHandle h = GCHandle.Alloc(b, GCHandleType.Pinned);
            FTCode.ftcode(4660, 1, h.AddrOfPinnedObject(), b.Length);
            h.Free();
            Assert.Equal(a, b);
            // Checks that the output differs from the input, so overloads that both left the bytes
            // unchanged would not pass.
            Assert.NotEqual(Encoding.UTF8.GetBytes("{\"cmd\":\"user5\"}"), a);
        }
    }
}
