/*
 * Sets another online player's VIP level, from 1 to 3, by writing rank_vip in the users table.
 * Malformed arguments, an unknown user or an out-of-range level end the command, and only the last
 * gives a message. After the update the caller announces the change. The target is then
 * disconnected if their Rank is above the new level, and otherwise whispered to reconnect.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VipComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_vip"; }
        }

        public string Parameters
        {
            get { return "%usuario% %puesto%"; }
        }

        public string Description
        {
            get { return "Cambiar puesto VIP de un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A wrong argument count ends the command silently, with no usage message.
            if (Params.Length != 3)
                return;

            string Usuario = Params.Length >= 1 ? Params[1] : "";
            // A non-numeric level returns here, as a wrong argument count does.
            int Nuevo = 1;
            if (Params.Length >= 2 && !int.TryParse(Params[2], out Nuevo))
                return;

            GameClient user = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

            if (user == null || user.GetHabbo() == null)
                return;

            // Levels 1, 2 and 3 pass; 0 or 4 are refused.
            if (Nuevo < 1 || Nuevo > 3)
            {
                Session.SendWhisper("El nuevo puesto debe ser entre 1 y 10.");
                return;
            }

            // Only the database row is written; the target's live session is not updated here,
            // which is why they are disconnected or told to reconnect.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE `users` SET `rank_vip` = @puesto WHERE `id` = @usuarioid");
                dbClient.AddParameter("puesto", Nuevo);
                dbClient.AddParameter("usuarioid", user.GetHabbo().Id);
                dbClient.RunQuery();
            }

            HabboHotel.Roleplay.Juego.Chat(Session, $"*cambio el nivel VIP de {user.GetHabbo().Username}*", 6);
            // The main Rank is compared with the new level: a rank 4 player set to VIP 3 is
            // disconnected, while a rank 1 player set to VIP 2 gets the whisper.
            if (user.GetHabbo().Rank > Nuevo)
            {
                // Desconexion is set before Disconnect(true) is called.
                user.GetRoleplay().Desconexion = true;
                user.Disconnect(true);
            }
            else
            {
                user.SendWhisper("Un STAFF actualizo tu nivel VIP, reinicia para ver los cambios.");
                return;
            }
        }
    }
}
