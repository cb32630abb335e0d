/*
 * Keeps a static catalogue of food and drinks loaded from rol_comida and keyed by item id. It
 * answers lookups by item id, by name, and by name limited to the "Comida" or "Bebida" type.
 * PuedeServir checks whether the square in front of a room user can take a served item.
 * ObComidaServir builds the comma-separated list of names a session may serve. Init must run
 * before the lookups, which only read the shared dictionary and turn any exception into null or
 * false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using System.Text;
using Plus.Database;
using Plus.Database.Interfaces;
using log4net;

namespace Plus.HabboHotel.Roleplay.Comida
{
    internal class AdmComida
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Comida");
        /// <summary>
        /// Keyed by item_id, so the catalogue holds at most one entry per item id.
        /// </summary>
        public static ConcurrentDictionary<int, Comida> ListaComida = new ConcurrentDictionary<int, Comida>();
        public static void Init()
        {
            ListaComida.Clear();
            DataTable Table;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM `rol_comida`");
                Table = dbClient.GetTable();

                if (Table != null)
                {
                    foreach (DataRow Row in Table.Rows)
                    {
                        string Nombre = Row["nombre"].ToString();
                        string Tipo = Convert.ToString(Row["tipo"]);
                        int ItemId = Convert.ToInt32(Row["item_id"]);
                        int Costo = Convert.ToInt32(Row["costo"]);
                        int Vida = Convert.ToInt32(Row["vida"]);
                        int Energia = Convert.ToInt32(Row["energia"]);
                        int Hambre = Convert.ToInt32(Row["hambre"]);
                        string ServirTexto = Row["servir_texto"].ToString();
                        string ComerTexto = Row["comer_texto"].ToString();
                        bool Servida = PlusEnvironment.EnumToBool(Row["servida"].ToString());

                        Comida Comida = new Comida(Nombre, Tipo, ItemId, Costo, Vida, Energia, Hambre, ServirTexto, ComerTexto, Servida);

                        // TryAdd skips a later row with the same item_id, so the first row loaded
                        // for an id is the one kept.
                        ListaComida.TryAdd(ItemId, Comida);
                    }
                }
            }
            log.Info("Cargando " + ListaComida.Count +" comidas y bebibdas.");
        }

        public static Comida ObComida(int itemid)
        {
            try
            {
                Comida NewComida = null;
                // Walks all values instead of using the item-id key, and returns the first entry
                // whose ItemId matches, or null.
                foreach (Comida Comida in ListaComida.Values)
                {
                    if (Comida.ItemId == itemid)
                    {
                        return Comida;
                    }
                }

                return NewComida;
            }
            catch { return null; }
        }

        public static Comida ObBebidasYComida(string Nombre)
        {
            try
            {
                Comida NewComida = null;
                foreach (Comida Comida in ListaComida.Values)
                {
                    // Only the argument is lowercased, so an entry matches only if its stored
                    // Nombre is already lowercase. For example, stored "pan" matches an input of
                    // "Pan", but stored "Pan" matches nothing. A null name throws inside the try
                    // and yields null.
                    if (Comida.Nombre == Nombre.ToLower())
                    {
                        return Comida;
                    }
                }

                return NewComida;
            }
            catch { return null; }
        }

        public static Comida ObComida(string Nombre)
        {
            try
            {
                Comida NewComida = null;
                foreach (Comida Comida in ListaComida.Values)
                {
                    // The type comparison is exact and case-sensitive, so an entry whose Tipo is
                    // "comida" is skipped here.
                    if (Comida.Tipo != "Comida")
                    {
                        continue;
                    }

                    if (Comida.Nombre == Nombre.ToLower())
                    {
                        return Comida;
                    }
                }

                return NewComida;
            }
            catch { return null; }
        }
        public static Comida ObBebida(string Nombre)
        {
            try
            {
                Comida NewComida = null;
                foreach (Comida Comida in ListaComida.Values)
                {
                    // Follows the same rules as the food lookup but keeps only entries whose Tipo
                    // is exactly "Bebida".
                    if (Comida.Tipo != "Bebida")
                    {
                        continue;
                    }

                    if (Comida.Nombre == Nombre.ToLower())
                    {
                        return Comida;
                    }
                }

                return NewComida;
            }
            catch { return null; }
        }
        /// <summary>
        /// Returns true only when a floor item covers the tile in front of the user, that item has
        /// "table" in its item or public name, and no item anchored on that tile resolves to a
        /// catalogue entry. An unknown room or any exception gives false.
        /// </summary>
        public static bool PuedeServir(Rooms.RoomUser User)
        {
            try
            {
                bool Can = false;
                Rooms.Room Room;
                if (!PlusEnvironment.GetGame().GetRoomManager().TryGetRoom(User.RoomId, out Room))
                    return false;

                foreach (Item Item in Room.GetRoomItemHandler().GetFloor)
                {
                    foreach (ThreeDCoord Coord in Item.GetAffectedTiles.Values)
                    {
                        if (User.SquareInFront.X == Coord.X && User.SquareInFront.Y == Coord.Y)
                        {
                            if (Item.Data.ItemName.ToLower().Contains("table") || Item.Data.PublicName.ToLower().Contains("table"))
                            {
                                Can = true;
                                // Leaves the tile loop, and the check below then leaves the item
                                // loop, so the search ends at the first table found.
                                break;
                            }
                        }
                    }

                    if (Can)
                        break;
                }
                
                foreach (Item Item in Room.GetRoomItemHandler().GetFloor)
                {
                    // This pass compares only each item's own X and Y, not every tile it covers.
                    // Any item placed on the front square that resolves through ObComida turns the
                    // answer back to false.
                    if (Item.GetX == User.SquareInFront.X && Item.GetY == User.SquareInFront.Y)
                    {
                        if (ObComida(Item.BaseItem) != null)
                        {
                            Can = false;
                        }
                    }
                }

                return Can;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns an empty string when the session lacks the "Comida" permission. Otherwise each
        /// entry is kept when the session also passes Juego.EmpleoPermiso for its lowercased Tipo.
        /// The kept names are joined with commas, for example "pan,agua" for two entries.
        /// </summary>
        public static string ObComidaServir(GameClient Session)
        {
            if (!Juego.EmpleoPermiso(Session, "Comida")) return "";
            StringBuilder str = new StringBuilder();
            List<Comida> ToLoad = new List<Comida>();

            foreach (Comida Comidas in ListaComida.Values)
            {
                if (!Juego.EmpleoPermiso(Session, Comidas.Tipo.ToLower()))
                {
                    continue;
                }

                if (!ToLoad.Contains(Comidas))
                    ToLoad.Add(Comidas);
            }
            int Counter = 0;
            foreach (Comida Comidas in ToLoad)
            {
                Counter++;

                str.Append(Comidas.Nombre);
                // Adding a comma only while Counter is below the count puts one after every name
                // except the last, so there is no trailing comma.
                if (Counter < ToLoad.Count)
                    str.Append(",");
            }
           ToLoad = null;
            return str.ToString();
        }
    }
    public class Comida
    {
        public string Nombre;
        public string Tipo;
        public int ItemId;
        public int Costo;
        public int Vida;
        public int Energia;
        public int Hambre;
        public string ServirTexto;
        public string ComerTexto;
        public bool Servida;

        /// <summary>
        /// Copies the values as given, with no checks.
        /// </summary>
        public Comida(string Nombre, string Tipo, int ItemId,int Costo, int Vida, int Energia, int Hambre, string ServirTexto,string ComerTexto, bool Servida)
        {
            this.Nombre = Nombre;
            this.Tipo = Tipo;
            this.ItemId = ItemId;
            this.Costo = Costo;
            this.Vida = Vida;
            this.Energia = Energia;
            this.Hambre = Hambre;
            this.ServirTexto = ServirTexto;
            this.ComerTexto = ComerTexto;
            this.Servida = Servida;
        }
    }
}
