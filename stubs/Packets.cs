// Stand-in for the hotel core's outgoing packets. Nothing is encoded: every packet a player
// receives is printed on the console as one readable line (GameClient.SendPacket).
using System.Linq;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;

namespace Plus.Communication.Packets.Outgoing
{
    public abstract class ServerPacket
    {
        // The line the receiving player sees.
        public abstract string ToText(GameClient receiver);

        // What the player's client does on receiving the packet; most packets are only shown.
        public virtual void OnReceived(GameClient receiver)
        {
        }

        // The name of a user of the receiver's room, found by its virtual id.
        protected static string NameOf(GameClient receiver, int virtualId)
        {
            Room room = receiver.GetHabbo().CurrentRoom;
            RoomUser user = room == null ? null : room.GetRoomUserManager().GetRoomUserByVirtualId(virtualId);
            return user == null ? "#" + virtualId : user.GetUsername();
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Rooms.Chat
{
    public class ChatComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _message;

        public ChatComposer(int virtualId, string message, int emotion, int colour)
        {
            _virtualId = virtualId;
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            return "chat " + NameOf(receiver, _virtualId) + ": " + _message;
        }
    }

    public class ShoutComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _message;

        public ShoutComposer(int virtualId, string message, int emotion, int colour)
        {
            _virtualId = virtualId;
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            return "shout " + NameOf(receiver, _virtualId) + ": " + _message;
        }
    }

    public class WhisperComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _message;

        public WhisperComposer(int virtualId, string message, int emotion, int colour)
        {
            _virtualId = virtualId;
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            Room room = receiver.GetHabbo().CurrentRoom;
            RoomUser own = room == null ? null : room.GetRoomUserManager().GetRoomUserByHabbo(receiver.GetHabbo().Id);
            if (own == null || own.VirtualId == _virtualId)
            {
                return "whisper: " + _message;
            }
            return "whisper " + NameOf(receiver, _virtualId) + ": " + _message;
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Notifications
{
    public class MOTDNotificationComposer : ServerPacket
    {
        private readonly string _message;

        public MOTDNotificationComposer(string message)
        {
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            return "motd:\n" + _message;
        }
    }

    public class BroadcastMessageAlertComposer : ServerPacket
    {
        private readonly string _message;

        public BroadcastMessageAlertComposer(string message)
        {
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            return "alert: " + _message;
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Navigator
{
    public class GetGuestRoomResultComposer : ServerPacket
    {
        private readonly RoomData _data;
        private readonly bool _checkEntry;

        public GetGuestRoomResultComposer(GameClient session, RoomData data, bool isLoading, bool checkEntry)
        {
            _data = data;
            _checkEntry = checkEntry;
        }

        public override string ToText(GameClient receiver)
        {
            return (_checkEntry ? "forward: " : "room info: ") + _data.Id + " " + _data.Name;
        }

        // With checkEntry the client is sent on to the room and walks in, as a player's client does.
        public override void OnReceived(GameClient receiver)
        {
            if (_checkEntry)
            {
                PlusEnvironment.GetGame().GetRoomManager().LoadRoom(_data.Id).GetRoomUserManager().AddUser(receiver);
            }
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Rooms.Engine
{
    public class RoomReadyComposer : ServerPacket
    {
        private readonly Room _room;

        public RoomReadyComposer(Room room)
        {
            _room = room;
        }

        public override string ToText(GameClient receiver)
        {
            return "room: " + _room.Id + " " + _room.Name + " (" + string.Join(", ", _room.GetRoomUserManager().GetRoomUsers().Select(u => u.GetUsername())) + ")";
        }
    }

    public class UsersComposer : ServerPacket
    {
        private readonly RoomUser _user;

        public UsersComposer(RoomUser user)
        {
            _user = user;
        }

        public override string ToText(GameClient receiver)
        {
            return "enters: " + _user.GetUsername() + " at " + _user.X + "," + _user.Y;
        }
    }

    public class UserRemoveComposer : ServerPacket
    {
        private readonly string _name;

        public UserRemoveComposer(RoomUser user)
        {
            _name = user.GetUsername();
        }

        public override string ToText(GameClient receiver)
        {
            return "leaves: " + _name;
        }
    }

    public class UserUpdateComposer : ServerPacket
    {
        private readonly string _name;
        private readonly int _x;
        private readonly int _y;

        public UserUpdateComposer(RoomUser user)
        {
            _name = user.GetUsername();
            _x = user.X;
            _y = user.Y;
        }

        public override string ToText(GameClient receiver)
        {
            return "moves: " + _name + " to " + _x + "," + _y;
        }
    }

    public class ObjectUpdateComposer : ServerPacket
    {
        private readonly int _id;
        private readonly string _state;

        public ObjectUpdateComposer(Item item, int userId)
        {
            _id = item.Id;
            _state = item.ExtraData;
        }

        public override string ToText(GameClient receiver)
        {
            return "item " + _id + " state: " + _state;
        }
    }
}
