// Stand-in for the hotel core's users: a Habbo is the `users` row of a logged-in player, with
// its effects, inventory, rights and stats; it is written back when the player leaves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Permissions;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Users.Effects;
using Plus.HabboHotel.Users.Inventory;
using Plus.HabboHotel.Users.Permissions;

namespace Plus.HabboHotel.Users
{
    public partial class Habbo
    {
        public int Id;
        public string Username;
        public int Rank;
        public int VIPRank;
        public string Motto;
        public string Look;
        public string Gender;
        public int Credits;
        public int Duckets;
        public int Diamonds;
        public int GOTWPoints;
        public int HomeRoom;
        // Unix seconds.
        public double AccountCreated;
        public string IPUser;
        public string MachineId;
        public bool IgnorePublicWhispers;

        public Room CurrentRoom;
        public bool IsTeleporting;

        private PermissionComponent _permissions;
        private EffectsComponent _effects;
        private InventoryComponent _inventory;
        private HabboStats _stats = new HabboStats();

        public bool InRoom
        {
            get { return CurrentRoom != null; }
        }

        public int CurrentRoomId
        {
            get { return CurrentRoom == null ? 0 : CurrentRoom.Id; }
        }

        public static Habbo Load(string username)
        {
            DataRow row;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM users WHERE username = @username LIMIT 1");
                dbClient.AddParameter("username", username);
                row = dbClient.GetRow();
            }
            if (row == null)
            {
                return null;
            }
            Habbo habbo = new Habbo();
            habbo.Id = Convert.ToInt32(row["id"]);
            habbo.Username = row["username"].ToString();
            habbo.Rank = Convert.ToInt32(row["rank"]);
            habbo.VIPRank = Convert.ToInt32(row["rank_vip"]);
            habbo.Motto = row["motto"].ToString();
            habbo.Look = row["look"].ToString();
            habbo.Gender = row["gender"].ToString();
            habbo.Credits = Convert.ToInt32(row["credits"]);
            habbo.Duckets = Convert.ToInt32(row["duckets"]);
            habbo.Diamonds = Convert.ToInt32(row["diamonds"]);
            habbo.GOTWPoints = Convert.ToInt32(row["gotw_points"]);
            habbo.HomeRoom = Convert.ToInt32(row["home_room"]);
            habbo.AccountCreated = Convert.ToDouble(row["account_created"]);
            // The console has no network: each player's session counts as its own machine, at its
            // own address.
            habbo.IPUser = "consola:" + habbo.Username;
            habbo.MachineId = "consola:" + habbo.Username;
            habbo._permissions = new PermissionComponent(habbo);
            habbo._effects = new EffectsComponent(habbo);
            habbo._inventory = new InventoryComponent(habbo);
            return habbo;
        }

        public PermissionComponent GetPermissions()
        {
            return _permissions;
        }

        public EffectsComponent Effects()
        {
            return _effects;
        }

        public InventoryComponent GetInventoryComponent()
        {
            return _inventory;
        }

        public HabboStats GetStats()
        {
            return _stats;
        }

        // Writes the player's purse, look and motto back, with the online flag.
        public void Save(bool online)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE users SET online = @online, last_online = @now, credits = @credits, duckets = @duckets, diamonds = @diamonds, gotw_points = @gotw, look = @look, motto = @motto WHERE id = @id");
                dbClient.AddParameter("online", PlusEnvironment.BoolToEnum(online));
                dbClient.AddParameter("now", PlusEnvironment.GetUnixTimestamp());
                dbClient.AddParameter("credits", Credits);
                dbClient.AddParameter("duckets", Duckets);
                dbClient.AddParameter("diamonds", Diamonds);
                dbClient.AddParameter("gotw", GOTWPoints);
                dbClient.AddParameter("look", Look);
                dbClient.AddParameter("motto", Motto);
                dbClient.AddParameter("id", Id);
                dbClient.RunQuery();
            }
        }
    }
}

namespace Plus.HabboHotel.Users
{
    public class HabboStats
    {
        public int AchievementPoints;
    }
}

namespace Plus.HabboHotel.Users.Effects
{
    // The effect the player wears, shown to the room.
    public class EffectsComponent
    {
        private readonly Habbo _habbo;
        public int CurrentEffect;

        public EffectsComponent(Habbo habbo)
        {
            _habbo = habbo;
        }

        public void ApplyEffect(int effectId)
        {
            CurrentEffect = effectId;
            RoomUser user = _habbo.CurrentRoom == null ? null : _habbo.CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(_habbo.Id);
            if (user != null)
            {
                user.ApplyEffect(effectId);
            }
        }
    }
}

namespace Plus.HabboHotel.Users.Inventory
{
    // The furniture and pets the player holds outside the rooms.
    public class InventoryComponent
    {
        private readonly Habbo _habbo;
        private readonly ConcurrentDictionary<int, Item> _items = new ConcurrentDictionary<int, Item>();
        private readonly ConcurrentDictionary<int, Pet> _pets = new ConcurrentDictionary<int, Pet>();

        public InventoryComponent(Habbo habbo)
        {
            _habbo = habbo;
            foreach (Pet pet in Pet.Load("user_id", habbo.Id))
            {
                if (!pet.PlacedInRoom)
                {
                    _pets[pet.PetId] = pet;
                }
            }
        }

        public void TryAddItem(Item item)
        {
            _items[item.Id] = item;
        }

        public void TryAddPet(Pet pet)
        {
            _pets[pet.PetId] = pet;
        }

        public bool TryGetPet(int id, out Pet pet)
        {
            return _pets.TryGetValue(id, out pet);
        }

        public ICollection<Pet> GetPets()
        {
            return _pets.Values;
        }

        // Reads the player's items back from the database and shows the new list.
        public void UpdateItems(bool fromDatabase)
        {
            if (fromDatabase)
            {
                _items.Clear();
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT * FROM items WHERE user_id = @id AND room_id = 0");
                    dbClient.AddParameter("id", _habbo.Id);
                    foreach (DataRow row in dbClient.GetTable().Rows)
                    {
                        Item item = new Item(Convert.ToInt32(row["id"]), 0, Convert.ToInt32(row["base_item"]), row["extra_data"].ToString(), 0, 0, 0, 0, _habbo.Id, 0, 0, 0, "", null);
                        _items[item.Id] = item;
                    }
                }
            }
            GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(_habbo.Id);
            if (client != null)
            {
                client.SendPacket(new FurniListUpdateComposer());
            }
        }
    }
}

namespace Plus.HabboHotel.Users.Permissions
{
    // A player holds a right when a grant names it for the player's rank or one below, and for
    // the player's VIP level or one below.
    public class PermissionComponent
    {
        private readonly Habbo _habbo;

        public PermissionComponent(Habbo habbo)
        {
            _habbo = habbo;
        }

        public bool HasRight(string right)
        {
            return PermissionManager.Commands.Any(p => p.Command == right && p.GroupId <= _habbo.Rank && p.SubscriptionId <= _habbo.VIPRank);
        }
    }
}

namespace Plus.HabboHotel.Permissions
{
    // The grants of `permissions_commands`, read at start.
    static class PermissionManager
    {
        public static List<PermissionCommand> Commands = new List<PermissionCommand>();

        public static void Init()
        {
            Commands.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT command, group_id, subscription_id FROM permissions_commands");
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    Commands.Add(new PermissionCommand(row["command"].ToString(), Convert.ToInt32(row["group_id"]), Convert.ToInt32(row["subscription_id"])));
                }
            }
        }
    }
}
