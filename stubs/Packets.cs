// Stand-in for the hotel core's outgoing packets. Nothing is encoded: every packet a player
// receives is printed on the console as one readable line (GameClient.SendPacket).
using System.Collections.Generic;
using System.Linq;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;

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

        /// <summary>
        /// Emotion and colour are dropped in this stub; the hotel core writes both into the chat
        /// packet, so the receiver would see the speaker's bubble and gesture.
        /// </summary>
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

        /// <summary>
        /// As with chat, emotion and colour are dropped here, though the hotel core sends them with
        /// the shout.
        /// </summary>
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

    public class FloodControlComposer : ServerPacket
    {
        private readonly int _seconds;

        public FloodControlComposer(int seconds)
        {
            _seconds = seconds;
        }

        public override string ToText(GameClient receiver)
        {
            return "flood: wait " + _seconds + " s";
        }
    }

    public class WhisperComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _message;

        /// <summary>
        /// Emotion and colour are dropped here as well, though the hotel core sends them with the
        /// whisper.
        /// </summary>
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
    public class FlatCreatedComposer : ServerPacket
    {
        private readonly int _id;
        private readonly string _name;

        public FlatCreatedComposer(int id, string name)
        {
            _id = id;
            _name = name;
        }

        public override string ToText(GameClient receiver)
        {
            return "room created: " + _id + " " + _name;
        }
    }

    public class GetGuestRoomResultComposer : ServerPacket
    {
        private readonly RoomData _data;
        private readonly bool _checkEntry;

        /// <summary>
        /// The session and isLoading are ignored in this stub; the hotel core writes isLoading and
        /// checkEntry into the packet along with the room's details, not just its id and name.
        /// </summary>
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
        private readonly string _statusses;

        public UserUpdateComposer(RoomUser user)
        {
            _name = user.GetUsername();
            _x = user.X;
            _y = user.Y;
            _statusses = string.Join(" ", user.Statusses.Keys);
        }

        public override string ToText(GameClient receiver)
        {
            return "moves: " + _name + " to " + _x + "," + _y + (_statusses == "" ? "" : " (" + _statusses + ")");
        }
    }

    public class UserNameChangeComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _name;

        public UserNameChangeComposer(int virtualId, string name)
        {
            _virtualId = virtualId;
            _name = name;
        }

        public override string ToText(GameClient receiver)
        {
            return "name " + NameOf(receiver, _virtualId) + ": " + _name;
        }
    }

    public class CarryObjectComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly int _item;

        public CarryObjectComposer(int virtualId, int item)
        {
            _virtualId = virtualId;
            _item = item;
        }

        public override string ToText(GameClient receiver)
        {
            return "carries " + NameOf(receiver, _virtualId) + ": " + _item;
        }
    }

    public class ObjectAddComposer : ServerPacket
    {
        private readonly Item _item;

        public ObjectAddComposer(Item item)
        {
            _item = item;
        }

        public override string ToText(GameClient receiver)
        {
            return "item " + _item.Id + " placed at " + _item.GetX + "," + _item.GetY;
        }
    }

    public class ObjectRemoveComposer : ServerPacket
    {
        private readonly int _id;

        public ObjectRemoveComposer(int id)
        {
            _id = id;
        }

        public override string ToText(GameClient receiver)
        {
            return "item " + _id + " removed";
        }
    }

    public class UserChangeComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly string _motto;

        /// <summary>
        /// Only the motto is kept and self is ignored in this stub; the hotel core also sends the
        /// user's look, gender and achievement score.
        /// </summary>
        public UserChangeComposer(RoomUser user, bool self)
        {
            _virtualId = user.VirtualId;
            _motto = user.GetClient() == null ? "" : user.GetClient().GetHabbo().Motto;
        }

        public override string ToText(GameClient receiver)
        {
            return "changes " + NameOf(receiver, _virtualId) + ": " + _motto;
        }
    }

    public class ObjectUpdateComposer : ServerPacket
    {
        private readonly int _id;
        private readonly string _state;

        /// <summary>
        /// The userId is ignored in this stub, and only the item's ExtraData is kept; the hotel
        /// core writes that id as the item's owner, together with the item's sprite, position and
        /// rotation.
        /// </summary>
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

namespace Plus.Communication.Packets.Outgoing.Inventory.Purse
{
    public class CreditBalanceComposer : ServerPacket
    {
        private readonly int _credits;

        public CreditBalanceComposer(int credits)
        {
            _credits = credits;
        }

        public override string ToText(GameClient receiver)
        {
            return "credits: " + _credits;
        }
    }

    public class HabboActivityPointNotificationComposer : ServerPacket
    {
        private readonly int _balance;
        private readonly int _change;
        private readonly int _type;

        public HabboActivityPointNotificationComposer(int balance, int change, int type = 0)
        {
            _balance = balance;
            _change = change;
            _type = type;
        }

        public override string ToText(GameClient receiver)
        {
            return "points " + _type + ": " + _balance + " (" + (_change >= 0 ? "+" : "") + _change + ")";
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Inventory.Furni
{
    public class FurniListAddComposer : ServerPacket
    {
        private readonly Item _item;

        public FurniListAddComposer(Item item)
        {
            _item = item;
        }

        public override string ToText(GameClient receiver)
        {
            return "inventory add: item " + _item.Id;
        }
    }

    public class FurniListNotificationComposer : ServerPacket
    {
        private readonly int _id;

        /// <summary>
        /// The type is ignored in this stub, though the hotel core writes it into the notification.
        /// </summary>
        public FurniListNotificationComposer(int id, int type)
        {
            _id = id;
        }

        public override string ToText(GameClient receiver)
        {
            return "inventory new: item " + _id;
        }
    }

    public class FurniListUpdateComposer : ServerPacket
    {
        public override string ToText(GameClient receiver)
        {
            return "inventory update";
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Inventory.Pets
{
    public class PetInventoryComposer : ServerPacket
    {
        private readonly string _pets;

        public PetInventoryComposer(ICollection<Pet> pets)
        {
            _pets = string.Join(", ", pets.Select(p => p.Name));
        }

        public override string ToText(GameClient receiver)
        {
            return "pets: " + _pets;
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Rooms.Avatar
{
    public class AvatarAspectUpdateComposer : ServerPacket
    {
        private readonly string _look;

        /// <summary>
        /// The gender is dropped in this stub; the hotel core sends it together with the look.
        /// </summary>
        public AvatarAspectUpdateComposer(string look, string gender)
        {
            _look = look;
        }

        public override string ToText(GameClient receiver)
        {
            return "look: " + _look;
        }
    }

    public class SleepComposer : ServerPacket
    {
        private readonly string _name;
        private readonly bool _asleep;

        public SleepComposer(RoomUser user, bool asleep)
        {
            _name = user.GetUsername();
            _asleep = asleep;
        }

        public override string ToText(GameClient receiver)
        {
            return (_asleep ? "sleeps: " : "wakes up: ") + _name;
        }
    }

    public class AvatarEffectComposer : ServerPacket
    {
        private readonly int _virtualId;
        private readonly int _effectId;

        public AvatarEffectComposer(int virtualId, int effectId)
        {
            _virtualId = virtualId;
            _effectId = effectId;
        }

        public override string ToText(GameClient receiver)
        {
            return "effect " + NameOf(receiver, _virtualId) + ": " + _effectId;
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Rooms.Notifications
{
    public class RoomNotificationComposer : ServerPacket
    {
        private readonly string _title;
        private readonly string _message;

        /// <summary>
        /// The image, hotel name and hotel link are ignored in this stub; the hotel core sends the
        /// image and the link with the title and message.
        /// </summary>
        public RoomNotificationComposer(string title, string message, string image, string hotelName = "", string hotelUrl = "")
        {
            _title = title;
            _message = message;
        }

        public override string ToText(GameClient receiver)
        {
            return "notification " + _title + ": " + _message;
        }
    }
}

namespace Plus.Communication.Packets.Outgoing.Groups
{
    public class GroupCreationWindowComposer : ServerPacket
    {
        private readonly string _rooms;

        public GroupCreationWindowComposer(List<RoomData> rooms)
        {
            _rooms = string.Join(", ", rooms.Select(r => r.Id + " " + r.Name));
        }

        public override string ToText(GameClient receiver)
        {
            return "group creation, rooms: " + _rooms;
        }
    }
}
