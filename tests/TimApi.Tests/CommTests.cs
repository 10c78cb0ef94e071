/*
 * Drives a SocketCommEndpoint against a raw TcpListener on loopback, acting as the peer by hand,
 * so the bytes on the wire can be checked directly. Connect, receive and disconnect are reported
 * through events raised on other threads, each bridged by a TaskCompletionSource and awaited with
 * a timeout. The test checks the outgoing frame layout, the reassembly of an incoming frame that
 * arrives in two pieces, the disconnect event when the peer closes, and that the endpoint can
 * connect again afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Comm;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Utility;
using Xunit;

namespace TimApi.Tests
{
    // The comm endpoint against a plain loopback peer: framing both ways, a frame split over two reads, a peer that closes.
    public class CommTests
    {
        [Fact]
        public void EndpointExchangesFramesAndReportsAClosedPeer()
        {
            // Clearing the synchronization context makes endpoint events arrive on pool threads,
            // as in Harness.
            SynchronizationContext.SetSynchronizationContext(null);
            MessageHandler.MessageHandlerInit();
            // Port 0 lets the operating system choose a free port, which is read back from
            // LocalEndpoint for the settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var settings = new TerminalSettings();
            settings.ConnectionMode = ConnectionMode.ON_FIX_IP;
            settings.ConnectionIPString = "127.0.0.1";
            settings.ConnectionIPPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            var endpoint = new SocketCommEndpoint(settings);
            var connected = new TaskCompletionSource<bool>();
            var received = new TaskCompletionSource<GalteDexMsgData>();
            var closed = new TaskCompletionSource<bool>();
            endpoint.OnConnected += () => connected.TrySetResult(true);
            endpoint.MessageReceived += data => received.TrySetResult(data);
            endpoint.OnDisconnected += () => closed.TrySetResult(true);

            endpoint.Connect();
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                NetworkStream stream = peer.GetStream();
                Harness.Await(connected);

                endpoint.SendMessage(1, Encoding.ASCII.GetBytes("<a/>"));
                // The expected frame is 13 bytes: the 5-byte "SIXml" tag, 4 header bytes, and the
                // 4 bytes of "<a/>".
                byte[] frame = new byte[13];
                // Read can return fewer bytes than requested, so the loop keeps reading until the
                // whole frame is in.
                for (int read = 0; read < frame.Length; read += stream.Read(frame, read, frame.Length - read)) { }
                Assert.Equal("SIXml", Encoding.ASCII.GetString(frame, 0, 5));
                Assert.Equal(new byte[] { 2, 0, 5, 1 }, new[] { frame[5], frame[6], frame[7], frame[8] });
                Assert.Equal("<a/>", Encoding.ASCII.GetString(frame, 9, 4));

                byte[] answer = Encoding.ASCII.GetBytes("SIXml\u0002\u0000\u000d\u0001<b>split</b>");
                // The first write stops after 7 bytes, in the middle of the header, so the
                // endpoint must join two reads into one message.
                stream.Write(answer, 0, 7);
                // The pause makes it likely that the two parts arrive in separate reads.
                Thread.Sleep(100);
                stream.Write(answer, 7, answer.Length - 7);
                Assert.Equal("<b>split</b>", Encoding.ASCII.GetString(Harness.Await(received).message));
            }

            // Disposing the peer at the end of the using block closes the socket, which must raise
            // OnDisconnected.
            Assert.True(Harness.Await(closed));

            // a message sent while the socket is closed is dropped, and the next connection sends again
            endpoint.SendMessage(1, Encoding.ASCII.GetBytes("<c/>"));
            endpoint.Connect();
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                // A receive timeout makes the read loop fail instead of hanging if no frame
                // arrives.
                peer.ReceiveTimeout = 10000;
                endpoint.SendMessage(1, Encoding.ASCII.GetBytes("<d/>"));
                byte[] frame = new byte[13];
                for (int read = 0; read < frame.Length; read += peer.GetStream().Read(frame, read, frame.Length - read)) { }
                // The first frame on the new connection carries "<d/>", so "<c/>" was not queued
                // ahead of it.
                Assert.Equal("<d/>", Encoding.ASCII.GetString(frame, 9, 4));
            }
            endpoint.Dispose();
            listener.Stop();
        }
    }
}
