/*
 * Chat command that opens the client's group-creation window so the player can found a mafia. It
 * first checks a 15-unit cooldown, that the player has no mafia, holds at least 2,500 credits and
 * is at least level 2. No credits are taken here; the window is sent with a single generated
 * RoomData as its room list.
 */
using Plus.Communication.Packets.Outgoing.Groups;
using System.Collections.Generic;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CrearMafiaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_crear"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Crear una nueva mafia."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Creates the "crear_mafia" counter at 0 on first use so the following index read
            // works.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("crear_mafia")) { Session.GetRoleplay().MultiplesColisiones.Add("crear_mafia", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["crear_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["crear_mafia"] + "/15]");
                return;
            }

            if (Session.GetRoleplay().MiMafia != null)
            {
                Session.SendWhisper("Ya eres miembro de una mafia, salte de ella o si eres el dueño eliminala antes de hacer una nueva");
                return;
            }

            // Both conditions must hold: 2,499 credits at level 5 is refused, and so is 3,000
            // credits at level 1.
            if (Session.GetHabbo().Credits < 2500 || Session.GetRoleplay().Nivel < 2)
            {
                Session.SendWhisper("Necesitas $2,500 billetes y ser nivel 2 minimo.");
                return;
            }

            List<RoomData> ListaSalas = new List<RoomData>();

            // The window's room list holds only this one RoomData from GenerateRoomData(1).
            RoomData roomData = PlusEnvironment.GetGame().GetRoomManager().GenerateRoomData(1);
            ListaSalas.Add(roomData);

            Session.SendPacket(new GroupCreationWindowComposer(ListaSalas));

            // The cooldown starts only once the window has been sent; every earlier refusal leaves
            // it untouched.
            Session.GetRoleplay().MultiplesColisiones["crear_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
