/*
 * Handles :golpear, which attacks a named online player or, when no online player has that name, a
 * bot in the current room. A chain of checks can end the command early. They cover the attacker's
 * state (arrest, freeze, handcuffs, death, reloading, energy), the room description, both sides'
 * jobs, immunity, staff duty and event membership. When they pass, the command text is stored in
 * the attacker's Combate field. The work then goes to the handler that AdmCombate.TipoCombate
 * returns for "golpe": ExecuteBot for bots, Execute for players.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Combate;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class GolpearComando : IChatCommand
    {
        public string PermissionRequired => "comando_combate_golpear";

        public string Parameters => "%objetivo%";

        public string Description => "Golpear a un usuario a golpes o con un arma.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :golpear %usuario%");
                return;
            }

            // The lookup runs before any checks, and its result may be null; the bot fallback is
            // reached only after the attacker's own checks pass.
            GameClient Client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);


            // An arrested player can still hit while Motin is set.
            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Estas arrestado.");
                return;
            }

            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            // Hitting needs a room description that contains "golpes" and not "zonasegura"; the
            // prison room and an active Motin bypass this. For example, a description of "golpes
            // zonasegura" blocks hitting anywhere but the prison.
            if ((!Room.Description.Contains("golpes") || Room.Description.Contains("zonasegura")) && Session.GetHabbo().CurrentRoomId != Juego.SalaPrision && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Los golpes están desactivados en esta sala.");
                return;
            }

            // Both of these returns are silent: the attacker is reloading, or the attacker is on
            // shift in one of the four jobs paramedico, transito, basura or bomberos.
            if (Session.GetRoleplay().Recargando || ((Juego.EmpleoPermiso(Session, "paramedico") || Juego.EmpleoPermiso(Session, "transito") || Juego.EmpleoPermiso(Session, "basura") || Juego.EmpleoPermiso(Session, "bomberos")) && Session.GetRoleplay().Trabajando)) return;
            // This one tests the target's job together with the attacker's Trabajando flag.
            if ((Juego.EmpleoPermiso(Client, "paramedico") || Juego.EmpleoPermiso(Client, "transito") || Juego.EmpleoPermiso(Client, "basura") || Juego.EmpleoPermiso(Client, "bomberos")) && Session.GetRoleplay().Trabajando) return;

            // An attack needs at least 10 Energia.
            if (Session.GetRoleplay().Energia < 10)
            {
                Session.SendWhisper("No tienes energia para golpear.");
                return;
            }

            if (Room == null)
            {
                Session.SendWhisper("En esta sala no se puede golpear.", 0);
                return;
            }

            if (Client == null)
            {
                // With no online player by that name, the name is tried as a bot in this room.
                RoomUser Bot = Room.GetRoomUserManager().GetBotByName(Params[1]);

                if (Bot != null)
                {
                    if (Bot.RoomId != Room.Id)
                    {
                        Session.SendWhisper("No se encontro el usuario.");
                        return;
                    }

                    // Combate records the last :golpear text, including on most of the not-found
                    // paths below.
                    Session.GetRoleplay().Combate = ":golpear " + Params[1];

                    AdmCombate.TipoCombate("golpe").ExecuteBot(Session, Room, Bot);
                }
                else
                {
                    Session.GetRoleplay().Combate = ":golpear " + Params[1];
                    Session.SendWhisper("No se encontro el usuario.");
                }

                return;
            }

            if (Client.GetHabbo() == null || Client.GetRoleplay() == null)
            {
                Session.GetRoleplay().Combate = ":golpear " + Params[1];
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            // The target must be a user in this room; a player who is online elsewhere is reported
            // as not found.
            RoomUser Usuario = Room.GetRoomUserManager().GetRoomUserByHabbo(Client.GetHabbo().Username);

            if (Usuario == null)
            {
                Session.GetRoleplay().Combate = ":golpear " + Params[1];
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            // Staff or ambassadors on duty cannot be hit; unlike the neighbouring checks, this
            // path leaves Combate unchanged.
            if (Client.GetRoleplay().StaffLaborando || Client.GetRoleplay().EmbajadorLaborando)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            if (Client.GetRoleplay().Inmunidad)
            {
                Session.GetRoleplay().Combate = ":golpear " + Params[1];
                Session.SendWhisper("El usuario tiene inmunidad.");
                return;
            }

            if (Session.GetRoleplay().Inmunidad)
            {
                Session.GetRoleplay().Combate = ":golpear " + Params[1];
                Session.SendWhisper("Tienes inmunidad.");
                return;
            }

            // A matching IP or machine id is treated as the same person, so two players who share
            // either value cannot hit each other.
            if (Session.GetHabbo().IPUser == Client.GetHabbo().IPUser || Session.GetHabbo().MachineId == Client.GetHabbo().MachineId)
            {
                Session.SendWhisper("No puedes golpearte a ti mismo.");
                return;
            }

            // When the attacker is in an event, the target must be in one with the same game mode.
            // An attacker who is not in an event can hit anyone, including event players.
            if (Session.GetRoleplay().Evento != null)
            {
                if (Client.GetRoleplay().Evento == null)
                {
                    Session.SendWhisper("Esta persona no esta en un evento/juego.", 0);
                    return;
                }

                if (Session.GetRoleplay().Evento.GetGameMode() != Client.GetRoleplay().Evento.GetGameMode())
                {
                    Session.SendWhisper("Esta persona no esta en el mismo evento/juego que tu.", 0);
                    return;
                }
            }

            Session.GetRoleplay().Combate = ":golpear " + Params[1];

            AdmCombate.TipoCombate("golpe").Execute(Session, Client, Room);
        }
    }
}
