/*
 * Staff command that writes a new rank for an online user into the users table and then
 * disconnects that user. It refuses targets whose rank is at or above the caller's, and new ranks
 * at or above the caller's.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CambiarPuestoComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_cambiar_puesto";
        public string Parameters => "%usuario% %puesto%";
        public string Description => "Cambiar puesto de un usuario.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A wrong argument count returns without any message.
            if (Params.Length != 3) { return; }

            string Usuario = Params.Length >= 1 ? Params[1] : "";
            // A non-numeric rank returns without any message too.
            int Rango = 1;
            if (Params.Length >= 2 && !int.TryParse(Params[2], out Rango)) { return; }

            GameClient TmpClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

            if (TmpClient == null || TmpClient.GetHabbo() == null)
            {
                return;
            }

            // Example: a rank-7 caller can set a rank-3 user to 6 but not to 7, and cannot change
            // a rank-7 user at all.
            if (TmpClient.GetHabbo().Rank >= Session.GetHabbo().Rank || Rango >= Session.GetHabbo().Rank)
            {
                Session.SendWhisper("No puedes cambiar el puesto de este usuario.", 0);
                return;
            }

            // This range check runs after the rank comparison. A value at or above the caller's
            // rank therefore gets the first message instead of this one.
            if (Rango < 1 || Rango > 9)
            {
                Session.SendWhisper("El nuevo puesto debe ser entre 1 y 9.", 0);
                return;
            }


            // Only the database row is updated here; the target's in-memory Rank is left as it
            // was.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE `users` SET `rank` = @puesto WHERE `id` = @usuarioid");
                dbClient.AddParameter("puesto", Rango);
                dbClient.AddParameter("usuarioid", TmpClient.GetHabbo().Id);
                dbClient.RunQuery();
            }

            HabboHotel.Roleplay.Juego.Chat(Session, "*cambio el puesto de " + TmpClient.GetHabbo().Username + "*", 6);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " cambio el puesto de " + TmpClient.GetHabbo().Username, 0, true);
            // The target's roleplay Desconexion flag is set before the connection is closed.
            TmpClient.GetRoleplay().Desconexion = true;
            TmpClient.Disconnect(true);
        }
    }
}
