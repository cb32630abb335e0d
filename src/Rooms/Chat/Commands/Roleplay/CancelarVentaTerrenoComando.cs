/*
 * Takes the current room off the property market for its owner. It returns silently unless the
 * caller owns the room and a rol_casas row links that room (insideRoom) to the caller. It then
 * resets price to 100000 and forsale to 0 and confirms with a whisper.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.Database.Interfaces;
using System.Data;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class CancelarVentaTerrenoComando : IChatCommand
    {
        public string PermissionRequired => "comando_casas_cancelar_venta";
        public string Parameters => "";
        public string Description => "Dejar de vender un territorio.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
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
                // nothing is updated.
                if (dRow == null) return;
                // The filter matches the select's, so the update touches the same rows the select
                // just confirmed exist.
                dbClient.SetQuery("UPDATE rol_casas SET price = '100000', forsale = '0' WHERE insideRoom = @idSala AND owner_id = @idUsuario");
                dbClient.AddParameter("idSala", Room.Id);
                dbClient.AddParameter("idUsuario", Session.GetHabbo().Id);
                dbClient.RunQuery();
            }
            Session.SendWhisper("Dejaste de vender tu terreno/casa.");
        }
    }
}
