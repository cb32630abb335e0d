// Stand-in for the hotel core's furniture: definitions from the `furniture` table, floor items
// from `items`, kept by the room they stand in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items.Interactor;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Items
{
    public enum InteractionType
    {
        DEFAULT,
        MOODLIGHT,
        AUTOMOVIL,
        LETRERO,
        CAJERO,
        MINA,
        TRAGAMONEDAS,
        CAJAS,
        ENERGIA,
        PIEDRA,
        CULTIVO,
        AVION,
        BASURA,
        OBJETO_ROBADO,
        CAMION
    }

    public class ItemData
    {
        public int Id;
        public int SpriteId;
        public string ItemName;
        public string PublicName;
        public double Height;
        public int Modes;
        public InteractionType InteractionType;
    }

    public class ItemDataManager
    {
        private readonly Dictionary<int, ItemData> _items = new Dictionary<int, ItemData>();

        public void Init()
        {
            _items.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM furniture");
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    InteractionType type;
                    Enum.TryParse(row["interaction_type"].ToString(), true, out type);
                    _items[Convert.ToInt32(row["id"])] = new ItemData
                    {
                        Id = Convert.ToInt32(row["id"]),
                        SpriteId = Convert.ToInt32(row["sprite_id"]),
                        ItemName = row["item_name"].ToString(),
                        PublicName = row["public_name"].ToString(),
                        Height = Convert.ToDouble(row["stack_height"]),
                        Modes = Convert.ToInt32(row["interaction_modes_count"]),
                        InteractionType = type
                    };
                }
            }
        }

        public bool GetItem(int id, out ItemData item)
        {
            return _items.TryGetValue(id, out item);
        }
    }

    public static partial class ItemFactory
    {
        // A new item of that definition in the player's inventory.
        public static Item CreateSingleItem(ItemData data, Habbo habbo, string extraData, string displayFlags, int groupId = 0, int limitedNumber = 0, int limitedStack = 0)
        {
            int id;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // displayFlags is not used here, and the group and limited numbers reach only the
                // Item constructor, so the core's stored group and limited-edition data are never
                // written.
                dbClient.SetQuery("INSERT INTO items (user_id, base_item, room_id, extra_data) VALUES (@user, @base, 0, @extra)");
                dbClient.AddParameter("user", habbo.Id);
                dbClient.AddParameter("base", data.Id);
                dbClient.AddParameter("extra", extraData);
                id = (int)dbClient.InsertQuery();
            }
            return new Item(id, 0, data.Id, extraData, 0, 0, 0, 0, habbo.Id, groupId, limitedNumber, limitedStack, "", null);
        }
    }

    public class Item
    {
        public int Id;
        public int BaseItem;
        public string ExtraData;
        public int RoomId;
        public int Rotation;
        public int UserID;
        // Set, the room shows the item's state once UpdateCounter cycles have passed.
        public bool UpdateNeeded;
        public int UpdateCounter;
        private int _x;
        private int _y;
        private double _z;
        private Room _room;

        /// <summary>
        /// The group, limited numbers and wall coordinate are dropped here, so no item carries
        /// them, where the core's item keeps each of them.
        /// </summary>
        public Item(int Id, int RoomId, int BaseItem, string ExtraData, int X, int Y, double Z, int Rot, int Userid, int Group, int limitedNumber, int limitedStack, string wallCoord, Room room)
        {
            this.Id = Id;
            this.RoomId = RoomId;
            this.BaseItem = BaseItem;
            this.ExtraData = ExtraData;
            this.Rotation = Rot;
            this.UserID = Userid;
            _x = X;
            _y = Y;
            _z = Z;
            _room = room;
        }

        public int GetX
        {
            get { return _x; }
        }

        public int GetY
        {
            get { return _y; }
        }

        public double GetZ
        {
            get { return _z; }
        }

        // Where the item's top is.
        public double TotalHeight
        {
            // Only the definition's single stack height is added, whereas the core picks among a
            // definition's adjustable heights by the item's ExtraData state.
            get { return _z + GetBaseItem().Height; }
        }

        public ItemData Data
        {
            get { return GetBaseItem(); }
        }

        // What a double click, placing or picking up does, by the definition's interaction type.
        public IFurniInteractor Interactor
        {
            get
            {
                IFurniInteractor interactor;
                return GetBaseItem() != null && Consola.Interactores.TryGetValue(GetBaseItem().InteractionType, out interactor) ? interactor : null;
            }
        }

        // Every item covers its own tile.
        public Dictionary<int, ThreeDCoord> GetAffectedTiles
        {
            // The definition's width and length are not read, so larger furniture covers only its
            // base tile here, unlike the core, which spreads it over its footprint by rotation.
            get { return new Dictionary<int, ThreeDCoord> { { 0, new ThreeDCoord(_x, _y, 0) } }; }
        }

        // Puts the item on a tile of a room.
        public void Place(Room room, int x, int y, double z, int rot)
        {
            _room = room;
            RoomId = room.Id;
            _x = x;
            _y = y;
            _z = z;
            Rotation = rot;
        }

        public ItemData GetBaseItem()
        {
            ItemData data;
            PlusEnvironment.GetGame().GetItemManager().GetItem(BaseItem, out data);
            return data;
        }

        public Room GetRoom()
        {
            return _room ?? PlusEnvironment.GetGame().GetRoomManager().LoadRoom(RoomId);
        }

        // The tile the item faces.
        public Point SquareInFront
        {
            get
            {
                switch (Rotation)
                {
                    case 2: return new Point(_x + 1, _y);
                    case 4: return new Point(_x, _y + 1);
                    case 6: return new Point(_x - 1, _y);
                    default: return new Point(_x, _y - 1);
                }
            }
        }

        public void RequestUpdate(int cycles, bool setUpdate)
        {
            UpdateCounter = cycles;
            if (setUpdate)
            {
                UpdateNeeded = true;
            }
        }

        public void UpdateState()
        {
            UpdateState(true, true);
        }

        // Shows the item's present state to its room.
        public void ProcessUpdates()
        {
            // The core's ProcessUpdates runs the timed behaviour of each interaction type here,
            // but this stub only sends the present state to the room.
            UpdateState(false, true);
        }

        // Stores the state and shows it to the room.
        public void UpdateState(bool inDb, bool inRoom)
        {
            if (inDb)
            {
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("UPDATE items SET extra_data = @data WHERE id = @id");
                    dbClient.AddParameter("data", ExtraData);
                    dbClient.AddParameter("id", Id);
                    dbClient.RunQuery();
                }
            }
            if (inRoom && GetRoom() != null)
            {
                GetRoom().SendPacket(new ObjectUpdateComposer(this, GetRoom().OwnerId));
            }
        }
    }

    // The floor items of one room.
    public class RoomItemHandling
    {
        private readonly Room _room;
        private readonly ConcurrentDictionary<int, Item> _floorItems = new ConcurrentDictionary<int, Item>();

        public RoomItemHandling(Room room)
        {
            _room = room;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM items WHERE room_id = @room");
                dbClient.AddParameter("room", room.Id);
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    Item item = new Item(Convert.ToInt32(row["id"]), room.Id, Convert.ToInt32(row["base_item"]), row["extra_data"].ToString(), Convert.ToInt32(row["x"]), Convert.ToInt32(row["y"]), Convert.ToDouble(row["z"]), Convert.ToInt32(row["rot"]), Convert.ToInt32(row["user_id"]), 0, 0, 0, "", room);
                    _floorItems[item.Id] = item;
                }
            }
        }

        public ICollection<Item> GetFloor
        {
            get { return _floorItems.Values; }
        }

        // The stand-in has no wall items.
        public ICollection<Item> GetWallAndFloor
        {
            get { return _floorItems.Values; }
        }

        // Items due for an update count down one cycle; when due, their state is shown.
        public void OnCycle()
        {
            foreach (Item item in _floorItems.Values)
            {
                if (!item.UpdateNeeded)
                {
                    continue;
                }
                if (item.UpdateCounter > 0)
                {
                    item.UpdateCounter--;
                }
                else
                {
                    item.UpdateNeeded = false;
                    item.ProcessUpdates();
                }
            }
        }

        public Item GetItem(int id)
        {
            Item item;
            return _floorItems.TryGetValue(id, out item) ? item : null;
        }

        // Places the item on the tile and stores where it stands.
        public bool SetFloorItem(GameClient session, Item item, int x, int y, int rot, bool newItem, bool onRoller, bool sendMessage, bool updateRoomUserStatuses, double height)
        {
            // This stub makes no tile, height or stacking check, so the item always lands where
            // asked at the given height; onRoller, sendMessage and updateRoomUserStatuses are
            // ignored and true is always returned, whereas the core refuses blocked tiles.
            item.Place(_room, x, y, height, rot);
            _floorItems[item.Id] = item;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE items SET room_id = @room, x = @x, y = @y, z = @z, rot = @rot WHERE id = @id");
                dbClient.AddParameter("room", _room.Id);
                dbClient.AddParameter("x", x);
                dbClient.AddParameter("y", y);
                dbClient.AddParameter("z", height);
                dbClient.AddParameter("rot", rot);
                dbClient.AddParameter("id", item.Id);
                dbClient.RunQuery();
            }
            _room.SendPacket(new ObjectAddComposer(item));
            if (newItem && item.Interactor != null)
            {
                item.Interactor.OnPlace(session, item);
            }
            return true;
        }

        public void RemoveFurniture(GameClient session, int id, bool wasPicked = true)
        {
            Item item;
            if (_floorItems.TryRemove(id, out item))
            {
                _room.SendPacket(new ObjectRemoveComposer(id));
                // A picked-up item leaves the room in the database as well.
                if (wasPicked)
                {
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("UPDATE items SET room_id = 0 WHERE id = @id");
                        dbClient.AddParameter("id", id);
                        dbClient.RunQuery();
                    }
                }
                if (item.Interactor != null)
                {
                    item.Interactor.OnRemove(session, item);
                }
            }
        }
    }
}

namespace Plus.HabboHotel.Items.Interactor
{
    public interface IFurniInteractor
    {
        void OnPlace(GameClient Session, Item Item);
        void OnRemove(GameClient Session, Item Item);
        void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights);
        void OnWiredTrigger(Item Item);
    }
}
