/*
 * Runs the purchase of a plot stored as a row in rol_casas. Compra reads each column through
 * ChequearPropiedadesTerrenos, which returns the value as a string, and rejects the purchase with
 * a whisper when data is missing or a rule fails. On success the seller is paid, either on the
 * live Habbo object when EstadoVendedor reports them online or through a direct UPDATE on users.
 * The buyer then gets an interior room: a new one is created with GuardarSalaTerreno, two items
 * are placed with PonerFurniPort and linked through GuardarPortsTerrenos, or ownership of an
 * existing room passes through CambiarPropietarioSalaInterior. Last, the buyer's credits are
 * lowered and GuardarCompra marks the row sold.
 */
using System;
using System.Data;
using System.Text;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Rooms.AI;
using MySql.Data.MySqlClient;
using Plus.Core.Settings;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using System.Runtime.InteropServices.ComTypes;
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.Rooms.PathFinding;
using System.Timers;
using Plus.HabboHotel.Roleplay;


namespace Plus.Sockets.Entradas
{
    class ComprarTerreno
    {
        /// <summary>
        ///  Sistema de compra de terrenos y casas.
        /// </summary>
        
        /// <summary>
        ///  ###### Compra ######
        /// </summary>

        internal static void Compra(GameClient Usuario, int terrenoId)
        {
            // Every ChequearPropiedadesTerrenos call runs its own SELECT, so one purchase reads
            // the same row many times.
            // An empty string means no row was found, or the column is NULL.
            if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "id") == "")
            {
                Usuario.SendWhisper("Lo sientimos, el terreno seleccionado NO existe actualmente.", 1);
                return;
            }
            int ownerIdTerreno;
            // int.TryParse leaves 0 when owner_id is empty or not numeric, so an ownerless plot
            // gives an owner id of 0.
            int.TryParse(ChequearPropiedadesTerrenos(Usuario, terrenoId, "owner_id"), out ownerIdTerreno);
            // The client looked up here is used only in the branch where EstadoVendedor reports
            // the owner online in the users table.
            GameClient usuarioPropietario = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(ownerIdTerreno);
            int precioTerreno;
            // An empty price would parse to 0, but the check that follows rejects any plot whose
            // price column is empty.
            int.TryParse(ChequearPropiedadesTerrenos(Usuario, terrenoId, "price"), out precioTerreno);

            if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "item_id") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "roomId") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "StartX") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "StartY") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "EndX") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "EndY") == "" ||
                ChequearPropiedadesTerrenos(Usuario, terrenoId, "price") == "")
            {
                Usuario.SendWhisper("Lo sientimos, el terreno seleccionado contiene un error actualmente", 1);
            }
            else if (Usuario.GetHabbo().CurrentRoom.Id != Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "roomId")))
            {
                Usuario.SendWhisper("Lo sientimos, el terreno seleccionado NO ha sido encontrado en la sala en que estas.", 1);
            }
            else if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "enable") == "0")
            {
                Usuario.SendWhisper("Lo sientimos, el terreno seleccionado está a la desactivado.", 1);
            }
            else if (ownerIdTerreno == Usuario.GetHabbo().Id)
            {
                Usuario.SendWhisper("Lo sientimos, NO puedes comprar tu propio terreno.", 1);
            }
            else if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "forsale") == "0")
            {
                Usuario.SendWhisper("Lo sientimos, el terreno seleccionado NO está a la venta.", 1);
            }
            else if (Usuario.GetHabbo().Credits < precioTerreno)
            {
                Usuario.SendWhisper("Lo sientimos, NO tienes dinero suficiente para comprar este terreno.", 1);
            }
            else
            {
                // Whether the seller counts as online comes from the users.online column, not from
                // the client manager. When it is 1, the credits go to the live Habbo and are
                // pushed with ActualizarCreditos; otherwise the database row is incremented
                // directly.
                if (EstadoVendedor(ownerIdTerreno))
                {
                    usuarioPropietario.GetHabbo().Credits = usuarioPropietario.GetHabbo().Credits + precioTerreno;
                    usuarioPropietario.GetRoleplay().ActualizarCreditos();
                    usuarioPropietario.SendNotification("¡Buena venta!<br><br> Tu terreno #" + terrenoId + " se ha vendido correctamente por $" + precioTerreno);
                }
                else
                {
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("UPDATE users SET credits = credits + @precioCompra WHERE id = @vendedorID");
                        dbClient.AddParameter("precioCompra", precioTerreno);
                        dbClient.AddParameter("vendedorID", ownerIdTerreno);
                        dbClient.RunQuery();
                    }
                }
                StringBuilder mensaje = new StringBuilder();

                Juego.Chat(Usuario, "*compro el terreno #" + terrenoId + " por $" + precioTerreno + " con éxito*", 6);

                // The string "0" in insideRoom means the plot has no interior room yet, so one is
                // created for the buyer.
                if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "insideRoom") == "0")
                {
                    // --------------------
                    // SALA
                    string Nombre = "[Interior Casa] Número #" + terrenoId;
                    string Description = "Propiedad de: " + Usuario.GetHabbo().Username;
                    string Model = "model_casas";
                    int Category = 33;
                    int MaxUsers = 20;
                    int TradeState = 0; // No trading.

                    // The buyer is passed as the creator, and the room name and description are
                    // built from the plot id and the buyer's username.
                    RoomData TempRoom = PlusEnvironment.GetGame().GetRoomManager().CreateRoom(Usuario, Nombre, Description, Model, Category, MaxUsers, TradeState, "0.0", "0.0", "0.0", 0, 0);

                    // TempRoom is used again below, under the same null check.
                    if (TempRoom != null)
                    {
                        Usuario.SendPacket(new Communication.Packets.Outgoing.Navigator.FlatCreatedComposer(TempRoom.Id, Nombre));
                        // Writing the new room id into insideRoom makes later reads of that column
                        // return this id instead of "0".
                        GuardarSalaTerreno(TempRoom.Id, terrenoId);
                    }

                    // --------------------
                    // PORTEROS PARA CASA
                    int UltimoFurni = UltimoFurniId() + 1;
                    int UltimoFurni2 = UltimoFurniId() + 2;
                    int BadgeOuter = 1100;

                    // The first item goes to the rounded-up midpoint of the plot. For example,
                    // StartX 10 and EndX 15 give 25 / 2 = 12.5, which rounds up to x = 13; y is
                    // worked out the same way.
                    double RangoMedidaX = Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "EndX")) + Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "StartX"));
                    int x = Convert.ToInt32(Math.Ceiling((RangoMedidaX / 2)));
                    double RangoMedidaY = Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "EndY")) + Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "StartY"));
                    int y = Convert.ToInt32(Math.Ceiling((RangoMedidaY / 2)));
                    int x2 = 19;
                    int y2 = 20;

                    if (TempRoom != null)
                    {
                        // The first item is placed in the buyer's current room at the plot
                        // midpoint with rotation 2, and the second in the new room at the fixed
                        // x2, y2 with rotation 0.
                        PonerFurniPort(Usuario, UltimoFurni, BadgeOuter, 0, x, y, 0.00, 2, false, Usuario.GetHabbo().CurrentRoom.Id, true, "''", true);
                        PonerFurniPort(Usuario, UltimoFurni2, BadgeOuter, 0, x2, y2, 0.00, 0, false, TempRoom.Id, true, "''", true);

                        // The two item ids are stored as a linked pair only when both items were
                        // placed.
                        GuardarPortsTerrenos(UltimoFurni, UltimoFurni2);
                    }
                }

                // Because GuardarSalaTerreno has already stored the new room id, this check also
                // passes right after a room is created, and the buyer is written again as that
                // room's owner.
                if (ChequearPropiedadesTerrenos(Usuario, terrenoId, "insideRoom") != "0")
                    CambiarPropietarioSalaInterior(Usuario, Convert.ToInt32(ChequearPropiedadesTerrenos(Usuario, terrenoId, "insideRoom")));

                // The buyer is charged only after the seller has been paid and the room work is
                // done.
                Usuario.GetHabbo().Credits -= precioTerreno;
                Usuario.GetRoleplay().ActualizarCreditos();

                // Setting forsale to '0' means a second attempt on the same plot stops at the
                // forsale check.
                GuardarCompra(Usuario, terrenoId);
                Usuario.SendNotification("¡Felicitaciones!<br><br> Haz comprado el terreno #" + terrenoId + " con éxito, ahora puedes disfrutar de tu nuevo espacio.");
            }
        }

        // ####################################################

        internal static void GuardarCompra(GameClient Usuario, int terrenoId)
        {
            // The plot row's owner_id becomes the buyer and forsale becomes '0' in a single
            // UPDATE.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_casas SET owner_id	= @usuarioId, forsale = '0' WHERE id = @casaID");
                dbClient.AddParameter("usuarioId", Usuario.GetHabbo().Id);
                dbClient.AddParameter("casaID", terrenoId);
                dbClient.RunQuery();
            }
        }

        internal static void GuardarSalaTerreno(int salaID, int terrenoId)
        {
            // Stores the interior room id on the plot row; Compra calls this only when CreateRoom
            // returned a room.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_casas SET insideRoom = @salaID WHERE id = @casaID");
                dbClient.AddParameter("salaID", salaID);
                dbClient.AddParameter("casaID", terrenoId);
                dbClient.RunQuery();
            }
        }


        public static Item PonerFurniPort(GameClient Session, int PortId, int BaseId, int GroupId, int X, int Y, double Z, int Rot, bool FromInventory, int roomid, bool ToDB = true, string ExtraData = "''", bool Coordenadas = true)
        {
            // Inserts an items row with an explicit id and user_id 1, then builds a matching Item
            // in memory and places it on the floor of the room loaded for roomid. Coordenadas
            // selects whether x, y, z and rot are written to the row. ExtraData has its single
            // quotes trimmed before it is stored, so the default "''" is stored as an empty
            // string.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The room loaded here is the one given by roomid, which can differ from the
                // caller's current room; it receives the placed item.
                Room room = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(roomid);
                if (Coordenadas)
                {
                    dbClient.SetQuery("INSERT INTO items (id, user_id,base_item,room_id,extra_data,x,y,z,rot) VALUES (@portId, 1, @baseId, @roomId, @extraData, @x, @y, @z, @rot)");
                    dbClient.AddParameter("portId", PortId);
                    dbClient.AddParameter("baseId", BaseId);
                    dbClient.AddParameter("roomId", roomid);
                    dbClient.AddParameter("extraData", ExtraData.Trim('\''));
                    dbClient.AddParameter("x", X);
                    dbClient.AddParameter("y", Y);
                    dbClient.AddParameter("z", Z);
                    dbClient.AddParameter("rot", Rot);
                    dbClient.RunQuery();
                }
                else
                {
                    dbClient.SetQuery("INSERT INTO items (id, user_id,base_item,room_id,extra_data) VALUES (@portId, 1, @baseId, @roomId, @extraData)");
                    dbClient.AddParameter("portId", PortId);
                    dbClient.AddParameter("baseId", BaseId);
                    dbClient.AddParameter("roomId", roomid);
                    dbClient.AddParameter("extraData", ExtraData.Trim('\''));
                    dbClient.RunQuery();
                }

                Item TempItem = new Item(PortId, room.RoomId, BaseId, ExtraData, X, Y, Z, Rot, 1, GroupId, 0, 0, "", null);
                if (TempItem != null)
                    room.GetRoomItemHandler().SetFloorItem(Session, TempItem, X, Y, Rot, true, false, true, false, Z);

                // UpdateState and ProcessUpdates run after the item is on the floor.
                TempItem.UpdateState();
                TempItem.ProcessUpdates();

                return TempItem;
            }
        }

        internal static void GuardarPortsTerrenos(int PortId1, int PortId2)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Two rows are inserted, one in each direction, so either item can find its
                // partner as tele_one_id.
                dbClient.SetQuery("INSERT INTO room_items_tele_links (tele_one_id, tele_two_id) VALUES (@PortId1, @PortId2), (@PortId2, @PortId1)");
                dbClient.AddParameter("PortId1", PortId1);
                dbClient.AddParameter("PortId2", PortId2);
                dbClient.RunQuery();
            }
        }

        internal static void CambiarPropietarioSalaInterior(GameClient Usuario, int salaID)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Sets the buyer as owner of the existing interior room, by id, in the rooms
                // table.
                dbClient.SetQuery("UPDATE rooms SET owner = @ownerID WHERE id = @salaID");
                dbClient.AddParameter("ownerID", Usuario.GetHabbo().Id);
                dbClient.AddParameter("salaID", salaID);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        ///  ###### Comprobar Propiedades Terreno ######
        /// </summary>

        internal static string ChequearPropiedadesTerrenos(GameClient Usuario, int terrenoId, string columna)
        {
            // Runs a full SELECT on the plot row and returns the requested column as a string. The
            // loop returns on its first pass, so only the first row is read, and no row leaves the
            // empty default. A name that is not a column of rol_casas makes the DataRow indexer
            // throw.
            string respuesta = "";
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_casas WHERE id = @casaID");
                dbClient.AddParameter("casaID", terrenoId);
                dbClient.RunQuery();
                DataTable Table = dbClient.GetTable();

                foreach (DataRow Rows in Table.Rows)
                {
                    if (Rows[columna] != DBNull.Value)
                        return respuesta = Convert.ToString(Rows[columna]);
                    else
                        return respuesta = "";
                }
            }
            return respuesta;
        }

        internal static bool EstadoVendedor(int Vendedor)
        {
            // Returns true only when a users row exists and its online column converts to 1; a
            // missing row or any other online value gives false.
            bool respuesta = false;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM users WHERE id = @vendedorId");
                dbClient.AddParameter("vendedorId", Vendedor);
                dbClient.RunQuery();
                DataTable Table = dbClient.GetTable();
                foreach (DataRow row in Table.Rows)
                {
                    if (row["id"] == DBNull.Value)
                        return respuesta = false;
                    else if (Convert.ToInt32(row["online"]) == 1)
                        return respuesta = true;
                    else
                        return respuesta = false;
                }
            }
            return respuesta;
        }

        internal static int UltimoFurniId()
        {
            // Returns the highest id in items, or 0 when that id is NULL; Compra adds 1 and 2 to
            // it to build new item ids.
            int respuesta = 0;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM items ORDER BY id DESC LIMIT 1");
                dbClient.RunQuery();
                DataRow Row = dbClient.GetRow();
                if (Row["id"] != DBNull.Value)
                    return respuesta = Convert.ToInt32(Row["id"]);
            }
            return respuesta;
        }
    }
}
