// Stand-in for the hotel core's sessions. A player logs in from the console by name; what the
// server sends the player is printed there, one line per packet, after the player's name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.GameClients
{
    public partial class GameClient
    {
        private Habbo _habbo;
        private bool _disconnected;

        public GameClient(Habbo habbo)
        {
            _habbo = habbo;
        }

        public Habbo GetHabbo()
        {
            return _habbo;
        }

        // The console the player's packets are printed on; null once the player has left.
        public TextWriter GetConnection()
        {
            return _disconnected ? null : Console.Out;
        }

        public void SendPacket(ServerPacket packet)
        {
            if (_disconnected)
            {
                return;
            }
            Console.WriteLine("[" + _habbo.Username + "] " + packet.ToText(this));
            packet.OnReceived(this);
        }

        public void SendWhisper(string message, int colour = 0)
        {
            Room room = _habbo.CurrentRoom;
            RoomUser user = room == null ? null : room.GetRoomUserManager().GetRoomUserByHabbo(_habbo.Id);
            SendPacket(new WhisperComposer(user == null ? 0 : user.VirtualId, message, 0, colour));
        }

        public void SendNotification(string message)
        {
            SendPacket(new BroadcastMessageAlertComposer(message));
        }

        // Leaves the room, saves the player and the pets of the inventory, and closes the session.
        public void Disconnect(bool log)
        {
            if (_disconnected)
            {
                return;
            }
            OnDisconnect();
            if (_habbo.CurrentRoom != null)
            {
                _habbo.CurrentRoom.GetRoomUserManager().RemoveUserFromRoom(this, false, false);
            }
            _disconnected = true;
            _habbo.Save(false);
            foreach (Pet pet in _habbo.GetInventoryComponent().GetPets())
            {
                pet.Save();
            }
            PlusEnvironment.GetGame().GetClientManager().Remove(this);
        }

        // Where the roleplay half of the class loads the player's state as the session opens.
        partial void OnLogin();

        public void Login()
        {
            OnLogin();
        }

        // Where the roleplay half of the class stores the player's state before the session ends.
        partial void OnDisconnect();
    }

    public partial class GameClientManager
    {
        private readonly ConcurrentDictionary<int, GameClient> _clients = new ConcurrentDictionary<int, GameClient>();

        // Opens a session for the user of that name; an open session is handed back as it is, and
        // an unknown name gives null.
        public GameClient Login(string username)
        {
            GameClient client = GetClientByUsername(username);
            if (client != null)
            {
                return client;
            }
            Habbo habbo = Habbo.Load(username);
            if (habbo == null)
            {
                return null;
            }
            client = new GameClient(habbo);
            client.Login();
            _clients[habbo.Id] = client;
            habbo.Save(true);
            return client;
        }

        public void Remove(GameClient client)
        {
            GameClient removed;
            _clients.TryRemove(client.GetHabbo().Id, out removed);
        }

        public GameClient GetClientByUserID(int userId)
        {
            GameClient client;
            return _clients.TryGetValue(userId, out client) ? client : null;
        }

        public GameClient GetClientByUsername(string username)
        {
            return _clients.Values.FirstOrDefault(c => string.Equals(c.GetHabbo().Username, username, StringComparison.OrdinalIgnoreCase));
        }

        public ICollection<GameClient> GetClients
        {
            get { return _clients.Values; }
        }

        // Sends the packet to every player holding the right, or to everyone when none is named.
        public void SendPacket(ServerPacket packet, string right = "", bool global = true)
        {
            foreach (GameClient client in _clients.Values)
            {
                if (right == "" || client.GetHabbo().GetPermissions().HasRight(right))
                {
                    client.SendPacket(packet);
                }
            }
        }

        // Tells every player holding the right "mod_tool" what a staff member did.
        public void StaffAlert(GameClient session, string message, int exclude = 0, bool withName = false)
        {
            foreach (GameClient client in _clients.Values)
            {
                if (client.GetHabbo().Id != exclude && client.GetHabbo().GetPermissions().HasRight("mod_tool"))
                {
                    client.SendNotification((withName && session != null ? session.GetHabbo().Username + ": " : "") + message);
                }
            }
        }
    }
}
