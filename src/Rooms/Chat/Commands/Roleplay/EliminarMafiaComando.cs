/*
 * Lets a mafia's founder delete the mafia. The in-memory side goes through the client manager's
 * EliminarMafia, and a background thread then removes the database rows. The checks run cooldown
 * first, then membership, then founder.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;
using System.Threading;
using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EliminarMafiaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_eliminar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Eliminar mafia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Holds the mafia id by value for the background thread, so the deletes use the id
            // read before EliminarMafia runs, whatever happens to MiMafia afterwards.
            int Mafia = 0;

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("eliminar_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("eliminar_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["eliminar_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["eliminar_mafia"] + "/15]", 1);
                return;
            }

            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }

            if (Session.GetRoleplay().MiMafia.Fundador != Session.GetHabbo().Id)
            {
                Session.SendWhisper("Solo el creador de la mafia puede eliminarla.", 1);
                return;
            }

            Mafia = Session.GetRoleplay().MiMafia.Id;
            HabboHotel.Roleplay.Juego.Chat(Session, "*elimino la mafia " + Session.GetRoleplay().MiMafia.Nombre + "*", 7);
            PlusEnvironment.GetGame().GetClientManager().EliminarMafia(Session.GetRoleplay().MiMafia.Id);
            // The thread waits 1000 ms and then runs three statements on one query adapter, each
            // with its own @mafia parameter. It deletes the mafia row, then its rows in
            // rol_mafias_puestos, and finally resets every rol_usuarios row pointing at it to
            // id_mafia 0 and id_mafia_puesto 0.
            new Thread(() =>
            {
                Thread.Sleep(1000);
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("DELETE FROM rol_mafias WHERE id = @mafia");
                    dbClient.AddParameter("mafia", Mafia);
                    dbClient.RunQuery();
                    dbClient.SetQuery("DELETE FROM rol_mafias_puestos WHERE mafia_id = @mafia");
                    dbClient.AddParameter("mafia", Mafia);
                    dbClient.RunQuery();
                    dbClient.SetQuery("UPDATE rol_usuarios SET id_mafia = '0', id_mafia_puesto = '0' WHERE id_mafia = @mafia");
                    dbClient.AddParameter("mafia", Mafia);
                    dbClient.RunQuery();
                }
            }).Start();

            // A cooldown of 15 is set once the deletion has been started, not after the thread
            // finishes.
            Session.GetRoleplay().MultiplesColisiones["eliminar_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
