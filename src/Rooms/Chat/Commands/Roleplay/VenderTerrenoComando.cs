/*
 * Lists the current room for sale by its owner at a price given as the only argument. It needs a
 * rol_casas row linking this room (insideRoom) to the caller, and it parses the price as an int.
 * It writes the price with forsale = 1, announces the sale in room chat and sends a CNN broadcast
 * naming the room id and name.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.Database.Interfaces;
using System.Data;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class VenderTerrenoComando : IChatCommand
    {
        public string PermissionRequired => "comando_casas_vender";
        public string Parameters => "";
        public string Description => "Vender un territorio.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Params[1] holds the price, as in ":vendercasa 50000".
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :vendercasa %precio%", 0);
                return;
            }
            // Non-owners get no reply.
            if (Room.OwnerId != Session.GetHabbo().Id) return;
            if (Room == null) return;

            DataRow dRow = null;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT Id, roomId, owner_id, insideRoom FROM rol_casas WHERE insideRoom = @idSala AND owner_id = @idUsuario");
                dbClient.AddParameter("idSala", Room.Id);
                dbClient.AddParameter("idUsuario", Session.GetHabbo().Id);
                dRow = dbClient.GetRow();
                // No matching row means this room is not a registered property of the caller, so
                // nothing is listed and no broadcast is sent.
                if (dRow == null) return;
                int costo;
                // Anything int.TryParse rejects, such as "5k" or a value above Int32.MaxValue, is
                // refused with no update. Negative numbers parse and are stored as they are.
                if (int.TryParse(Params[1], out costo))
                {
                    dbClient.SetQuery("UPDATE rol_casas SET price = @costo, forsale = '1' WHERE insideRoom = @idSala AND owner_id = @idUsuario");
                    dbClient.AddParameter("costo", costo);
                    dbClient.AddParameter("idSala", Room.Id);
                    dbClient.AddParameter("idUsuario", Session.GetHabbo().Id);
                    dbClient.RunQuery();
                }
                else
                {
                    Session.SendWhisper("Cantidad invalida.", 0);
                    return;
                }
                Juego.Chat(Session, "*esta vendiendo su terreno/casa por $" + costo + " billetes*", 6);
            }

            // This runs only after a successful update, because every failure path above returns.
            PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, Session.GetHabbo().Username + " esta vendiendo su terreno/casa en la sala [" + Room.Id + "] " + Room.Name + ".");
        }
    }
}
