// Stand-in for the hotel core's rooms: a room is a `rooms` row with a plain grid of tiles; it
// holds its users and bots at their tiles, walks them one tile every half second towards their
// goal and gives the bots' AIs their turn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Items.Data.Moodlight;
using Plus.HabboHotel.Items.Data.Toner;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms.AI;

namespace Plus.HabboHotel.Rooms
{
    public class RoomData
    {
        public int Id;
        public string Name;
        public string Description;
        public int OwnerId;
        public int Width;
        public int Height;
        public int DoorX;
        public int DoorY;

        public RoomData(DataRow row)
        {
            Id = Convert.ToInt32(row["id"]);
            Name = row["caption"].ToString();
            Description = row["description"].ToString();
            OwnerId = Convert.ToInt32(row["owner"]);
            Width = Convert.ToInt32(row["width"]);
            Height = Convert.ToInt32(row["height"]);
            DoorX = Convert.ToInt32(row["door_x"]);
            DoorY = Convert.ToInt32(row["door_y"]);
        }
    }

    public class RoomManager
    {
        private readonly ConcurrentDictionary<int, Room> _rooms = new ConcurrentDictionary<int, Room>();

        // The loaded room, or the room read from the database; null when no row has that id.
        public Room LoadRoom(int id)
        {
            Room room;
            if (_rooms.TryGetValue(id, out room))
            {
                return room;
            }
            RoomData data = GenerateRoomData(id);
            if (data == null)
            {
                return null;
            }
            return _rooms.GetOrAdd(id, new Room(data));
        }

        public RoomData GenerateRoomData(int id)
        {
            Room room;
            if (_rooms.TryGetValue(id, out room))
            {
                return room.RoomData;
            }
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rooms WHERE id = @id LIMIT 1");
                dbClient.AddParameter("id", id);
                DataRow row = dbClient.GetRow();
                return row == null ? null : new RoomData(row);
            }
        }

        public int Count
        {
            get { return _rooms.Count; }
        }

        // A new room of the caller's, with the default grid and its door at the corner.
        public RoomData CreateRoom(GameClient session, string name, string description, string model, int category, int maxUsers, int tradeSettings,
            string wallpaper, string floor, string landscape, int wallThickness, int floorThickness)
        {
            // Model, category, maximum users, trade settings, decorations and thicknesses are
            // ignored in this stub; the hotel core stores them with the new row. Here width,
            // height and door take the table's defaults.
            int id;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT INTO rooms (caption, description, owner) VALUES (@caption, @description, @owner)");
                dbClient.AddParameter("caption", name);
                dbClient.AddParameter("description", description);
                dbClient.AddParameter("owner", session.GetHabbo().Id);
                id = (int)dbClient.InsertQuery();
            }
            return GenerateRoomData(id);
        }

        public bool TryGetRoom(int id, out Room room)
        {
            return _rooms.TryGetValue(id, out room);
        }

        // The loaded rooms.
        public List<Room> GetRooms()
        {
            return _rooms.Values.ToList();
        }
    }

    public class Room
    {
        public RoomData RoomData;
        public MoodlightData MoodlightData;
        public TonerData TonerData = new TonerData();
        private readonly Gamemap _gameMap;
        private readonly RoomItemHandling _itemHandler;
        private readonly RoomUserManager _userManager;
        private readonly Timer _cycle;

        public Room(RoomData data)
        {
            RoomData = data;
            _gameMap = new Gamemap(this);
            _itemHandler = new RoomItemHandling(this);
            _userManager = new RoomUserManager(this);
            _userManager.LoadBots();
            foreach (Pet pet in Pet.Load("room_id", data.Id))
            {
                _userManager.DeployPet(pet);
            }
            _cycle = new Timer(state =>
            {
                _userManager.OnCycle();
                _itemHandler.OnCycle();
            }, null, 500, 500);
        }

        public int Id
        {
            get { return RoomData.Id; }
        }

        public int RoomId
        {
            get { return RoomData.Id; }
        }

        public string Name
        {
            get { return RoomData.Name; }
        }

        public string Description
        {
            get { return RoomData.Description; }
        }

        public int OwnerId
        {
            get { return RoomData.OwnerId; }
        }

        public Gamemap GetGameMap()
        {
            return _gameMap;
        }

        public RoomItemHandling GetRoomItemHandler()
        {
            return _itemHandler;
        }

        public RoomUserManager GetRoomUserManager()
        {
            return _userManager;
        }

        // Sends the packet to every player in the room.
        public void SendPacket(ServerPacket packet, bool withRightsOnly = false)
        {
            // withRightsOnly is ignored in this stub, so everyone in the room gets the packet;
            // when it is set, the hotel core sends the packet only to users with rights.
            foreach (RoomUser user in _userManager.GetRoomUsers())
            {
                if (!user.IsBot && user.GetClient() != null)
                {
                    user.GetClient().SendPacket(packet);
                }
            }
        }
    }

    public partial class Gamemap
    {
        private readonly Room _room;

        public Gamemap(Room room)
        {
            _room = room;
        }

        public static bool TilesTouching(int x1, int y1, int x2, int y2)
        {
            return Math.Abs(x1 - x2) <= 1 && Math.Abs(y1 - y2) <= 1;
        }

        public bool ValidTile(int x, int y)
        {
            return x >= 0 && y >= 0 && x < _room.RoomData.Width && y < _room.RoomData.Height;
        }

        public bool SquareHasUsers(int x, int y)
        {
            return _room.GetRoomUserManager().GetRoomUsers().Any(u => u.X == x && u.Y == y);
        }

        // Who stands where is read from the users themselves, so there is no tile index to move.
        public void UpdateUserMovement(Point from, Point to, RoomUser user)
        {
        }

        // The floor item that reaches highest on the tile.
        public bool GetHighestItemForSquare(Point square, out Item highest)
        {
            highest = _room.GetRoomItemHandler().GetFloor.Where(i => i.GetX == square.X && i.GetY == square.Y).OrderByDescending(i => i.TotalHeight).FirstOrDefault();
            return highest != null;
        }

        // Every tile of the grid can be walked on.
        public Point getRandomWalkableSquare()
        {
            return new Point(Random.Shared.Next(_room.RoomData.Width), Random.Shared.Next(_room.RoomData.Height));
        }
    }

    public class RoomUserManager
    {
        private readonly Room _room;
        private readonly ConcurrentDictionary<int, RoomUser> _users = new ConcurrentDictionary<int, RoomUser>();
        private int _nextVirtualId;

        public RoomUserManager(Room room)
        {
            _room = room;
        }

        // The player enters at the door; the player is shown the room and the others see the
        // player come in. A player in another room leaves it first.
        public RoomUser AddUser(GameClient client)
        {
            if (client.GetHabbo().CurrentRoom != null)
            {
                client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveUserFromRoom(client, false, false);
            }
            RoomUser user = new RoomUser(client.GetHabbo().Id, _room, Interlocked.Increment(ref _nextVirtualId));
            user.X = _room.RoomData.DoorX;
            user.Y = _room.RoomData.DoorY;
            _users[user.VirtualId] = user;
            client.GetHabbo().CurrentRoom = _room;
            UpdateUserCount();
            client.SendPacket(new RoomReadyComposer(_room));
            foreach (RoomUser other in GetRoomUsers())
            {
                if (other != user && !other.IsBot && other.GetClient() != null)
                {
                    other.GetClient().SendPacket(new UsersComposer(user));
                }
                if (other.BotAI != null)
                {
                    other.BotAI.OnUserEnterRoom(user);
                }
            }
            return user;
        }

        // Puts the bot in the room at its tile; its AI, if it has one, is tied to it by BotAI.Init.
        public RoomUser DeployBot(RoomBot bot)
        {
            RoomUser user = new RoomUser(0, _room, Interlocked.Increment(ref _nextVirtualId));
            user.IsBot = true;
            user.BotData = bot;
            user.X = bot.X;
            user.Y = bot.Y;
            _users[user.VirtualId] = user;
            _room.SendPacket(new UsersComposer(user));
            return user;
        }

        // The room's bots of `bots` whose ai_type names an AI in Consola.Bots, each with its AI.
        public void LoadBots()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT id, name, ai_type, x, y FROM bots WHERE room_id = @room");
                dbClient.AddParameter("room", _room.Id);
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    Func<int, BotAI> ai;
                    if (Consola.Bots.TryGetValue(row["ai_type"].ToString().ToLower(), out ai))
                    {
                        RoomUser user = DeployBot(new RoomBot { Id = Convert.ToInt32(row["id"]), Name = row["name"].ToString(), X = Convert.ToInt32(row["x"]), Y = Convert.ToInt32(row["y"]) });
                        ai(user.VirtualId).Init(user, _room);
                    }
                }
            }
        }

        // Puts the pet in the room at its tile, as a bot of its name moved by the pet AI.
        public RoomUser DeployPet(Pet pet)
        {
            RoomUser user = DeployBot(new RoomBot { Id = pet.PetId, Name = pet.Name, X = pet.X, Y = pet.Y });
            user.IsPet = true;
            user.PetData = pet;
            pet.RoomId = _room.Id;
            pet.PlacedInRoom = true;
            new PetBot().Init(user, _room);
            return user;
        }

        public void RemoveUserFromRoom(GameClient client, bool notifyClient, bool notifyKick)
        {
            // notifyClient and notifyKick are ignored in this stub, so the player gets no closing
            // or kick message; the hotel core sends these when the flags are set.
            RoomUser user = GetRoomUserByHabbo(client.GetHabbo().Id);
            if (user == null)
            {
                return;
            }
            RoomUser removed;
            _users.TryRemove(user.VirtualId, out removed);
            client.GetHabbo().CurrentRoom = null;
            UpdateUserCount();
            _room.SendPacket(new UserRemoveComposer(user));
            foreach (RoomUser bot in GetRoomUsers())
            {
                if (bot.BotAI != null)
                {
                    bot.BotAI.OnUserLeaveRoom(client);
                }
            }
        }

        public void RemoveBot(int virtualId, bool InGame)
        {
            RoomUser bot;
            if (_users.TryRemove(virtualId, out bot))
            {
                if (bot.BotAI != null)
                {
                    bot.BotAI.OnSelfLeaveRoom(false);
                }
                _room.SendPacket(new UserRemoveComposer(bot));
            }
        }

        private void UpdateUserCount()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rooms SET users_now = @count WHERE id = @id");
                dbClient.AddParameter("count", _users.Values.Count(u => !u.IsBot));
                dbClient.AddParameter("id", _room.Id);
                dbClient.RunQuery();
            }
        }

        public RoomUser GetRoomUserByHabbo(int id)
        {
            return _users.Values.FirstOrDefault(u => !u.IsBot && u.HabboId == id);
        }

        public RoomUser GetRoomUserByHabbo(string name)
        {
            return _users.Values.FirstOrDefault(u => !u.IsBot && string.Equals(u.GetUsername(), name, StringComparison.OrdinalIgnoreCase));
        }

        // The players of that rank or higher.
        public List<RoomUser> GetRoomUserByRank(int rank)
        {
            return GetRoomUsers().Where(u => !u.IsBot && u.GetClient() != null && u.GetClient().GetHabbo().Rank >= rank).ToList();
        }

        // Bots and pets alike.
        public RoomUser GetBotByName(string name)
        {
            return _users.Values.FirstOrDefault(u => u.IsBot && string.Equals(u.GetUsername(), name, StringComparison.OrdinalIgnoreCase));
        }

        public RoomUser GetPetByName(string name)
        {
            return _users.Values.FirstOrDefault(u => u.IsPet && string.Equals(u.PetData.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public RoomUser GetRoomUserByVirtualId(int virtualId)
        {
            RoomUser user;
            return _users.TryGetValue(virtualId, out user) ? user : null;
        }

        // A copy, so users can leave while a caller goes through it.
        public List<RoomUser> GetRoomUsers()
        {
            return _users.Values.OrderBy(u => u.VirtualId).ToList();
        }

        // Each walking user takes its step, each bot's AI its turn; users that changed are shown
        // to the room.
        public void OnCycle()
        {
            foreach (RoomUser user in GetRoomUsers())
            {
                if (user.BotAI != null)
                {
                    user.BotAI.OnTimerTick();
                }
                if (user.IsWalking)
                {
                    user.Step();
                }
                if (user.UpdateNeeded)
                {
                    user.UpdateNeeded = false;
                    _room.SendPacket(new UserUpdateComposer(user));
                }
            }
        }
    }

    public partial class RoomUser
    {
        public int VirtualId;
        public int HabboId;
        public int RoomId;
        public int X;
        public int Y;
        public double Z;
        public int RotBody;
        public int RotHead;
        public bool CanWalk = true;
        public bool Frozen;
        public bool Freezed;
        public bool IsWalking;
        // Set, the next MoveTo puts the user on the tile at once.
        public bool TeleportEnabled;
        public bool RidingHorse;
        public bool SetStep;
        public bool FastWalking;
        public bool SuperFastWalking;
        public bool UpdateNeeded;
        public bool isLying;
        public bool isSitting;
        // The stand-in has no idle timer, so users never fall asleep.
        public bool IsAsleep;
        public bool IsBot;
        public bool IsPet;
        public RoomBot BotData;
        public BotAI BotAI;
        public Pet PetData;
        // The bubble of the user's last line.
        public int LastBubble;
        public Dictionary<string, string> Statusses = new Dictionary<string, string>();
        public int GoalX;
        public int GoalY;

        private readonly Room _room;

        public RoomUser(int habboId, Room room, int virtualId)
        {
            HabboId = habboId;
            RoomId = room.Id;
            VirtualId = virtualId;
            _room = room;
        }

        public int UserId
        {
            get { return HabboId; }
        }

        public GameClient GetClient()
        {
            return IsBot ? null : PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(HabboId);
        }

        public string GetUsername()
        {
            if (IsBot)
            {
                return BotData.Name;
            }
            GameClient client = GetClient();
            return client == null ? "" : client.GetHabbo().Username;
        }

        public Point Coordinate
        {
            get { return new Point(X, Y); }
        }

        // The tile the user faces.
        public Point SquareInFront
        {
            get
            {
                int dx = RotBody >= 1 && RotBody <= 3 ? 1 : RotBody >= 5 && RotBody <= 7 ? -1 : 0;
                int dy = RotBody == 7 || RotBody <= 1 ? -1 : RotBody >= 3 && RotBody <= 5 ? 1 : 0;
                return new Point(X + dx, Y + dy);
            }
        }

        public void MoveTo(Point point)
        {
            MoveTo(point.X, point.Y);
        }

        // Sets the goal; a frozen user, or one that can't walk, stays where it is.
        public void MoveTo(int x, int y)
        {
            if (Frozen || !CanWalk || !_room.GetGameMap().ValidTile(x, y))
            {
                return;
            }
            if (TeleportEnabled)
            {
                X = GoalX = x;
                Y = GoalY = y;
                IsWalking = false;
                UpdateNeeded = true;
                return;
            }
            GoalX = x;
            GoalY = y;
            IsWalking = X != x || Y != y;
        }

        // Turns the head, and the body too unless headOnly.
        public void SetRot(int rotation, bool headOnly)
        {
            RotHead = rotation;
            if (!headOnly)
            {
                RotBody = rotation;
            }
            UpdateNeeded = true;
        }

        // One step towards the goal; fast walkers take two, or three.
        public void Step()
        {
            for (int i = SuperFastWalking ? 3 : FastWalking ? 2 : 1; i > 0 && IsWalking; i--)
            {
                if (Frozen || !CanWalk)
                {
                    IsWalking = false;
                    return;
                }
                // Each step moves one tile, straight or diagonally, towards the goal, passing
                // through users and items; the hotel core instead follows a path found around
                // blocked tiles. From (2,2) to (5,3) the steps go to (3,3), then (4,3), then
                // (5,3).
                int dx = Math.Sign(GoalX - X);
                int dy = Math.Sign(GoalY - Y);
                X += dx;
                Y += dy;
                RotBody = RotHead = Rotation(dx, dy);
                IsWalking = X != GoalX || Y != GoalY;
                OnStep(X - dx, Y - dy);
            }
            // A finished walk drops the moving status, as the hotel's walking does.
            if (!IsWalking)
            {
                Statusses.Remove("mv");
            }
            UpdateNeeded = true;
        }

        // Each step is told to the roleplay: the player an officer anchors takes the tile the
        // officer left, and a step onto the lake water starts the lake timer.
        private void OnStep(int fromX, int fromY)
        {
            Rol roleplay = GetClient() == null ? null : GetClient().GetRoleplay();
            if (roleplay == null)
            {
                return;
            }
            RoomUser anchored = roleplay.AnclajeTrabajo ? _room.GetRoomUserManager().GetRoomUserByHabbo(roleplay.AncladoUsuarioId) : null;
            if (anchored != null)
            {
                anchored.X = fromX;
                anchored.Y = fromY;
                anchored.UpdateNeeded = true;
            }
            if (_room.GetRoomItemHandler().GetFloor.Any(i => i.BaseItem == 3530 && i.GetX == X && i.GetY == Y))
            {
                roleplay.Lago = true;
                roleplay.AdmTiempos.CrearTiempo("lago", 1000);
            }
        }

        public void ClearMovement(bool update)
        {
            IsWalking = false;
            GoalX = X;
            GoalY = Y;
            if (update)
            {
                UpdateNeeded = true;
            }
        }

        public void UnlockWalking()
        {
            CanWalk = true;
        }

        public void RemoveStatus(string key)
        {
            if (Statusses.Remove(key))
            {
                UpdateNeeded = true;
            }
        }

        public void ApplyEffect(int effectId)
        {
            if (GetClient() != null)
            {
                GetClient().GetHabbo().Effects().CurrentEffect = effectId;
            }
            _room.SendPacket(new AvatarEffectComposer(VirtualId, effectId));
        }

        public void CarryItem(int item)
        {
            _room.SendPacket(new CarryObjectComposer(VirtualId, item));
        }

        private static int Rotation(int dx, int dy)
        {
            if (dx == 0)
            {
                return dy < 0 ? 0 : 4;
            }
            if (dx > 0)
            {
                return dy < 0 ? 1 : dy == 0 ? 2 : 3;
            }
            return dy > 0 ? 5 : dy == 0 ? 6 : 7;
        }

        public void Chat(string message, bool shout, int colour)
        {
            OnChat(colour, message, shout);
        }

        // Says the line, through the word filter, to everyone in the room; the bots' AIs hear a
        // player's line.
        public void OnChat(int colour, string message, bool shout)
        {
            LastBubble = colour;
            message = PlusEnvironment.GetGame().GetChatManager().GetFilter().CheckMessage(message);
            if (shout)
            {
                _room.SendPacket(new ShoutComposer(VirtualId, message, 0, colour));
            }
            else
            {
                _room.SendPacket(new ChatComposer(VirtualId, message, 0, colour));
            }
            if (IsBot)
            {
                return;
            }
            foreach (RoomUser bot in _room.GetRoomUserManager().GetRoomUsers())
            {
                if (bot.BotAI != null)
                {
                    if (shout)
                    {
                        bot.BotAI.OnUserShout(this, message);
                    }
                    else
                    {
                        bot.BotAI.OnUserSay(this, message);
                    }
                }
            }
        }
    }
}
