// Stand-in for the game's server: a small program on 127.0.0.1 that answers the client's HTTP requests and its socket (park, street, chat).
// Settings: the HTTP port and the socket port, as command-line arguments `--http-port N --socket-port N`
// or the environment variables GAME_SERVER_HTTP_PORT and GAME_SERVER_SOCKET_PORT (arguments win);
// defaults 18080 and 18081, the addresses that the game's settings (xml/lan/cn/cfg) name; the
// environment variable GAME_SERVER_STAR_5 "0" offers no rating button (the handshake's star_5).
// Start: `dotnet run --project stubs/GameServer` (stops on Ctrl+C or SIGTERM).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultHttpPort = 18080;
        public const int DefaultSocketPort = 18081;

        public static int Main(string[] args)
        {
            int httpPort = ReadPort(args, "--http-port", "GAME_SERVER_HTTP_PORT", DefaultHttpPort);
            int socketPort = ReadPort(args, "--socket-port", "GAME_SERVER_SOCKET_PORT", DefaultSocketPort);

            Server server = new Server();
            server.Start(httpPort, socketPort);
            Console.WriteLine("[Program.Main] game server on http://127.0.0.1:" + httpPort + "/ and socket 127.0.0.1:" + socketPort);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using (System.Runtime.InteropServices.PosixSignalRegistration.Create(System.Runtime.InteropServices.PosixSignal.SIGTERM, ctx =>
            {
                ctx.Cancel = true;
                stop.Set();
            }))
            {
                stop.WaitOne();
            }
            server.Stop();
            return 0;
        }

        private static int ReadPort(string[] args, string name, string envName, int dft)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    return int.Parse(args[i + 1]);
                }
            }
            string env = Environment.GetEnvironmentVariable(envName);
            if (!string.IsNullOrEmpty(env))
            {
                return int.Parse(env);
            }
            return dft;
        }
    }
}
