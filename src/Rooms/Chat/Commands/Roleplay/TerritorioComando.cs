/*
 * Starts or cancels a mafia's capture of the territory tied to the current room. A start needs the
 * player to be free (not arrested, handcuffed or training), off cooldown, in a mafia that does not
 * already own the turf, and positioned as DistanciaItem requires. It then sets the capture fields
 * on the roleplay state and creates a "territorio" timer in AdmTiempos.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class TerritorioComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_territorio"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Capturar territorio para la mafia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetRoleplay().Entrenando)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("territorio"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("territorio", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["territorio"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["territorio"] + "/60]", 1);
                return;
            }

            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }

            Territorio Turf = AdmTerritorios.GetTurf(Room.RoomId);
            if (Turf == null)
            {
                Session.SendWhisper("En esta sala no hay territorios.", 1);
                return;
            }

            if (Turf.MafiaId == Session.GetRoleplay().MiMafia.Id)
            {
                Session.SendWhisper("Tu mafia ya es dueña de este territorio.", 1);
                return;
            }

            // A call while a capture is running cancels it by clearing the flag and
            // TerritorioTiempo, and no cooldown is set. Because starting a capture sets the
            // counter to 60, this branch is reached only once that counter is back to 0.
            if (Session.GetRoleplay().CapturandoTerritorio)
            {
                Session.GetRoleplay().CapturandoTerritorio = false;
                Session.GetRoleplay().TerritorioTiempo = 0;
                return;
            }

            if (Session.GetRoleplay().DistanciaItem(Room, Juego.FurniTerritorio, 0))
            {
                Juego.Chat(Session, "*comenzo a capturar el territorio*", 7);
                Session.GetRoleplay().CapturandoTerritorio = true;
                Session.GetRoleplay().TerritorioTiempo = 5;
                // TerritorioMafia keeps the id of the mafia that owned the turf when the capture
                // started, or 0 if it had none.
                Session.GetRoleplay().TerritorioMafia = Turf.MafiaId;
                Session.GetRoleplay().AdmTiempos.CrearTiempo("territorio", 1000, false);

                // The cooldown of 60 applies only when a capture actually starts; standing in the
                // wrong place leaves it at 0 so the player can retry.
                Session.GetRoleplay().MultiplesColisiones["territorio"] = 60;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
            else
            {
                Session.SendWhisper("No te encuentras en la posicion correcta.", 1);
            }
        }
    }
}
