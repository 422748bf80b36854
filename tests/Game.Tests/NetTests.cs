/*
 * Drives the client's request path into its failure branches and checks that each failed request
 * comes back to the HAND_SHAKE_NATIVE listener as the same dto, flagged native and dropped from
 * the event manager. Each test builds a ClientScope, sets its cfg, registers the listener and
 * sends. Where the failure is reported asynchronously, the test pumps FixedUpdate until the
 * listener fires. The last test shows DispatchToMainThread holding a call made from another thread
 * until FixedUpdate runs it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Xunit;

// The request path's error branches (HTTPClientManager, YxClient.NetUnable) and the main-thread queue of the EventManager.
public class NetTests
{
    /// <summary>
    /// Binding port 0 lets the OS pick an unused loopback port; the listener is stopped at once, so
    /// nothing answers on the returned port.
    /// </summary>
    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void NoServerListeningEndsInNetUnableForTheDto()
    {
        using (ClientScope scope = new ClientScope())
        {
            // No server listens at this address, so the request fails rather than getting a reply.
            string url = "http://127.0.0.1:" + FreePort() + "/";
            scope.cfg.httpServer = url;
            scope.cfg.handShakeServer = url + "handshake";
            BaseDto native = null;
            bool ui = false;
            scope.client.AddEventListener(YxEventType.HAND_SHAKE_NATIVE, p => native = (BaseDto)p);
            HandShakeDto dto = new HandShakeDto();
            dto.uiCallback = d => ui = true;

            scope.client.HandShake(dto);
            // The failure is not reported inside HandShake; it only reaches the listener through a
            // later FixedUpdate.
            Assert.Null(native);
            // The game pumps the client in Global.FixedNetUpdate; here the test does.
            for (int i = 0; i < 1000 && native == null; i++)
            {
                // The loop allows up to 1000 pumps of 10 ms, about ten seconds, and ends as soon
                // as the listener has fired.
                scope.client.FixedUpdate();
                Thread.Sleep(10);
            }

            Assert.Same(dto, native);
            Assert.True(dto.IsNative);
            Assert.True(ui);
            // The send table still holds the msg and req_id that HandShake wrote, so the failed
            // dto can be matched to its request.
            Assert.Equal("handshake", dto.GetSend<string>("msg"));
            Assert.Equal(dto.requestId, dto.GetSend<long>("req_id"));
            // A null result shows the pending entry for this requestId was removed once the
            // failure was handled.
            Assert.Null(scope.client.eventManager.GetDto(dto.requestId));
        }
    }

    [Fact]
    public void NoServerInTheSettingsFailsAtOnce()
    {
        using (ClientScope scope = new ClientScope())
        {
            // An empty server address makes HandShake fail synchronously, with no FixedUpdate
            // needed before the checks.
            scope.cfg.httpServer = string.Empty;
            BaseDto native = null;
            scope.client.AddEventListener(YxEventType.HAND_SHAKE_NATIVE, p => native = (BaseDto)p);
            HandShakeDto dto = new HandShakeDto();

            scope.client.HandShake(dto);

            Assert.False(scope.client.ClientNetAble);
            Assert.Same(dto, native);
            Assert.True(dto.IsNative);
        }
    }

    [Fact]
    public void SocketRequestWithoutConnectionGoesToTheActionAsNative()
    {
        using (ClientScope scope = new ClientScope())
        {
            BaseDto native = null;
            scope.client.AddEventListener(YxEventType.HAND_SHAKE_NATIVE, p => native = (BaseDto)p);
            BaseDto dto = new BaseDto();
            dto.msg = "handshake";
            dto.cmd = "1";

            // With no socket connected, SendSocket hands the dto straight to the native event
            // during the call.
            scope.client.SendSocket(dto);

            Assert.Same(dto, native);
            Assert.True(dto.IsNative);
            Assert.Null(scope.client.eventManager.GetDto(dto.requestId));
        }
    }

    [Fact]
    public void CallFromANetThreadRunsOnTheMainThreadInFixedUpdate()
    {
        using (ClientScope scope = new ClientScope())
        {
            int mainThread = Environment.CurrentManagedThreadId;
            int ranOn = 0;
            object got = null;

            // The callback records its argument and the id of the thread it runs on.
            Thread net = new Thread(() => scope.client.DispatchToMainThread(p => { got = p; ranOn = Environment.CurrentManagedThreadId; }, "reply"));
            net.Start();
            // Join ensures the queueing has finished before the checks.
            net.Join();
            // The call did not run on the net thread; it waits in the queue.
            Assert.Null(got);
            scope.client.FixedUpdate();

            Assert.Equal("reply", got);
            // Only FixedUpdate, called here on the test thread, ran the queued call.
            Assert.Equal(mainThread, ranOn);
        }
    }
}
