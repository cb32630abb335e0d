/*
 * Starts a treadmill training session that raises the defence stat, or stops one already running.
 * Execute checks the gym room, the working flag and the shared per-command cooldown first, and
 * only then toggles training. A new session sets the training flags on the roleplay profile, shows
 * the avatar as walking, registers a timer named "entrenamiento" and arms a 40-step cooldown.
 */
using System;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.Communication.Packets.Outgoing.Notifications;

using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CorrerComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_gimnasio_correr"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a correr."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().CurrentRoomId != Juego.SalaGimnasio) { Session.SendWhisper("Debes estar en el gimnasio para comenzar a correr."); return; }
            if (Session.GetRoleplay().Trabajando) { Session.SendWhisper("No puedes hacer esto mientras trabajas."); return; }

            // The key is seeded with 0 so the indexer read on the next line always finds it; a
            // counter above zero means the command is still cooling down.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("entrenar")) { Session.GetRoleplay().MultiplesColisiones.Add("entrenar", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["entrenar"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["entrenar"] + "/40]"); return; }

            // Because the cooldown check comes first, stopping a running session is only possible
            // once the counter is back to zero; stopping arms no new cooldown and sends no chat
            // line.
            if (Session.GetRoleplay().Entrenando)
            {
                Session.GetRoleplay().Entrenando = false;
                return;
            }

            if (!Session.GetRoleplay().DistanciaItem(Room, 9048, 0)) { Session.SendWhisper("Debes estar mas cerca de la maquina de correr para comenzar a entrenar."); return; }

            // The defence cap depends on VIP rank: below VIP 2 the limit is level 10, otherwise
            // 15, so a VIP 2 player at level 12 passes both checks while a level 15 player never
            // does.
            if (Session.GetRoleplay().DefensaNivel >= 10 && Session.GetHabbo().VIPRank < 2) { Session.SendWhisper("Ya tienes el nivel maximo de defensa consigue la membresia VIP para aumentar el nivel maximo."); return; }
            else if(Session.GetRoleplay().DefensaNivel >= 15) { Session.SendWhisper("Ya tienes el nivel maximo de defensa permitido en el juego."); return; }
            
            Juego.Chat(Session, "*comenzo a correr*", 11);
            Session.GetRoleplay().Entrenando = true;
            Session.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Defensa;
            Session.GetRoleplay().EntrenamientoTiempo = 1;
            Session.GetHabbo().GetRoomUser().IsWalking = true;
            // The "mv" status uses the current tile as its target, and any comma in Z's text is
            // turned into a period so the coordinate always uses a dot as decimal separator.
            Session.GetHabbo().GetRoomUser().Statusses.Add("mv", Session.GetHabbo().GetRoomUser().X + "," + Session.GetHabbo().GetRoomUser().Y + "," + Session.GetHabbo().GetRoomUser().Z.ToString().Replace(',', '.'));
            Session.GetRoleplay().AdmTiempos.CrearTiempo("entrenamiento", 1000);
            // 40 matches the "/40" denominator shown in the cooldown whisper above.
            Session.GetRoleplay().MultiplesColisiones["entrenar"] = 40;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
