/*
 * Cancels a taxi the player has requested, clearing the request flag and announcing it in chat. It
 * uses the same per-command cooldown pattern as the other roleplay commands, with the key
 * "parar_taxi" and a counter of 10 armed only after a successful cancel.
 */
using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.Communication.Packets.Outgoing.Notifications;

using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PararTaxiComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_parar_taxi"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Cancelar taxi solicitado."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Seeding the key with 0 lets the indexer read below run on the first use.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("parar_taxi")) { Session.GetRoleplay().MultiplesColisiones.Add("parar_taxi", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["parar_taxi"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["parar_taxi"] + "/10]"); return; }

            // Being arrested, dead, paralysed or handcuffed gets the same reply as having no
            // request, so SolicitandoTaxi stays set in those states.
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto || Session.GetRoleplay().Paralizado || Session.GetRoleplay().Esposado || !Session.GetRoleplay().SolicitandoTaxi)
            {
                Session.SendWhisper("No haz solicitado ningun taxi.");
                return;
            }

			Session.GetRoleplay().SolicitandoTaxi = false;
            Juego.Chat(Session, "*cancelo su taxi*", 4);
            // 10 matches the "/10" shown in the cooldown whisper.
            Session.GetRoleplay().MultiplesColisiones["parar_taxi"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
