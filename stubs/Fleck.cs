// Stand-in for the Fleck websocket library (not served here): only the members
// src/Plus/Sockets/WebSockets.cs uses, on System.Net.WebSockets.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Fleck
{
    public interface IWebSocketConnectionInfo
    {
        Guid Id { get; }
        string Path { get; }
    }

    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        IWebSocketConnectionInfo ConnectionInfo { get; }
        Task Send(string message);
        void Close();
    }

    public class WebSocketServer
    {
        private readonly Uri location;
        private TcpListener listener;

        public WebSocketServer(string location)
        {
            this.location = new Uri(location);
        }

        /// <summary>
        /// This stub offers no way to stop listening, unlike Fleck's server, which is disposable
        /// and closes its listener on Dispose.
        /// </summary>
        public void Start(Action<IWebSocketConnection> config)
        {
            string host = location.DnsSafeHost;
            IPAddress address = IPAddress.TryParse(host, out IPAddress parsed) ? parsed : Dns.GetHostAddresses(host)[0];
            listener = new TcpListener(address, location.Port);
            listener.Start();
            _ = Task.Run(() => AcceptLoop(config));
        }

        private async Task AcceptLoop(Action<IWebSocketConnection> config)
        {
            while (true)
            {
                try
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    client.NoDelay = true;
                    _ = Task.Run(() => Serve(client, config));
                }
                catch (SocketException)
                {
                }
            }
        }

        private static async Task Serve(TcpClient client, Action<IWebSocketConnection> config)
        {
            Connection connection = null;
            try
            {
                string path = await Handshake(client.GetStream());
                WebSocket socket = WebSocket.CreateFromStream(client.GetStream(), true, null, TimeSpan.FromSeconds(30));
                connection = new Connection(client, socket, path);
                config(connection);
                // OnOpen may block (the caller sleeps in it), so it gets a thread of its own; this connection's messages wait for it.
                await Task.Factory.StartNew(() => connection.OnOpen(), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                byte[] buffer = new byte[4096];
                MemoryStream message = new MemoryStream();
                while (socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseSent)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        if (result.MessageType == WebSocketMessageType.Text)
                        {
                            // Binary messages are dropped here without any call, where Fleck hands
                            // them to OnBinary.
                            connection.OnMessage(Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length));
                        }
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception)
            {
            }
            connection?.Close();
            client.Dispose();
        }

        // Reads the HTTP upgrade request and answers it with the RFC 6455 handshake; returns the request path.
        private static async Task<string> Handshake(NetworkStream stream)
        {
            using CancellationTokenSource timeout = new CancellationTokenSource(10000);
            byte[] buffer = new byte[16384];
            int length = 0;
            while (length < 4 || buffer[length - 4] != '\r' || buffer[length - 3] != '\n' || buffer[length - 2] != '\r' || buffer[length - 1] != '\n')
            {
                if (length == buffer.Length || await stream.ReadAsync(buffer.AsMemory(length, 1), timeout.Token) == 0)
                {
                    throw new InvalidDataException("Incomplete HTTP request.");
                }
                length++;
            }
            string[] lines = Encoding.ASCII.GetString(buffer, 0, length).Split("\r\n");
            string[] requestLine = lines[0].Split(' ');
            string key = Array.Find(lines, line => line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))?.Substring(18).Trim();
            // Sec-WebSocket-Version, Origin and subprotocols are not checked and any non-RFC 6455
            // request gets 400 here, whereas Fleck also answers older draft handshakes and
            // negotiates subprotocols.
            if (requestLine.Length != 3 || requestLine[0] != "GET" || string.IsNullOrEmpty(key))
            {
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nConnection: close\r\nContent-Length: 0\r\n\r\n"), timeout.Token);
                throw new InvalidDataException("Not a websocket upgrade request.");
            }
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            string response = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(response), timeout.Token);
            return requestLine[1];
        }

        private class Connection(TcpClient client, WebSocket socket, string path) : IWebSocketConnection, IWebSocketConnectionInfo
        {
            private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
            private int closed;

            public Action OnOpen { get; set; } = () => { };
            public Action OnClose { get; set; } = () => { };
            public Action<string> OnMessage { get; set; } = message => { };
            public IWebSocketConnectionInfo ConnectionInfo => this;
            public Guid Id { get; } = Guid.NewGuid();
            public string Path { get; } = path;

            public async Task Send(string message)
            {
                // A failed send aborts the socket, so the receive loop ends and fires OnClose.
                await sendLock.WaitAsync();
                try
                {
                    await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (Exception)
                {
                }
                finally
                {
                    sendLock.Release();
                }
            }

            public void Close()
            {
                if (Interlocked.Exchange(ref closed, 1) == 1)
                {
                    return;
                }
                if ((socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseReceived) && sendLock.Wait(1000))
                {
                    try
                    {
                        socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        sendLock.Release();
                    }
                }
                // The receive loop drops the TCP connection once the peer answers; this is the fallback if it never does.
                Task.Delay(2000).ContinueWith(task => client.Dispose());
                try
                {
                    OnClose();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
