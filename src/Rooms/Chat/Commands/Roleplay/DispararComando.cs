/*
 * Validates a shoot command and hands it to the weapon combat handler,
 * AdmCombate.TipoCombate("arma"), for either a player or a bot. The checks run in a fixed order:
 * argument count, equipped weapon, the caller's own state and the room's description keywords come
 * first. Job restrictions follow, then target lookup, immunity, shared connection and event rules.
 * Several failing paths still record ":disparar <name>" in the caller's Combate field, and the
 * same string is written just before either hand-off.
 */
#region

using System;
using log4net;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Combate;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class DispararComando : IChatCommand
    {
        public string PermissionRequired => "comando_combate_disparar";

        public string Parameters => "%objetivo%";

        public string Description => "Disparar el arma equiada a un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :disparar %usuario%");
                return;
            }

            var client =
                PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);

            if (Session.GetRoleplay().ArmaEquipada == null)
            {
                Session.SendWhisper("No tienes una arma equipada.");
                return;
            }

            // Weapons named cana or supercana are refused by this command even when equipped.
            if (Session.GetRoleplay().ArmaEquipada.Arma == "cana" ||
                Session.GetRoleplay().ArmaEquipada.Arma == "supercana")
            {
                Session.SendWhisper("Imposible hacer esto.");
                return;
            }

            // An arrested caller may go on only while their own Motin flag is set.
            if (Session.GetRoleplay().Arrestado && Session.GetRoleplay().Motin == false)
            {
                Session.SendWhisper("Estas arrestado.");
                return;
            }

            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado ||
                Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            // Rooms allow guns when their description contains armas. A description with prision
            // but not armas allows them only on the riot path checked below, and any other room
            // refuses.
            if (!Room.Description.Contains("armas"))
            {
                if (Room.Description.Contains("prision"))
                {
                    if (Session.GetRoleplay().Arrestado == false)
                    {
                        Session.SendWhisper("En esta sala no se pueden usar armas.");
                        return;
                    }

                    // && binds tighter than ||, and the caller is arrested at this point, so
                    // passing needs both the global Juego.Motin and the caller's own Motin flag.
                    // Example: Juego.Motin true and own Motin false gives false || true, so the
                    // shot is refused.
                    if (Session.GetRoleplay().Arrestado && Juego.Motin == false ||
                        Session.GetRoleplay().Motin == false)
                    {
                        Session.SendWhisper("En esta sala no se pueden usar armas.");
                        return;
                    }
                }
                else
                {
                    Session.SendWhisper("En esta sala no se pueden usar armas.");
                    return;
                }
            }

            // Reloading callers stop here with no message, as do working callers who hold a
            // paramedico, transito, basura or bomberos job permission.
            if (Session.GetRoleplay().Recargando
                || (Juego.EmpleoPermiso(Session, "paramedico")
                    || Juego.EmpleoPermiso(Session, "transito")
                    || Juego.EmpleoPermiso(Session, "basura")
                    || Juego.EmpleoPermiso(Session, "bomberos"))
                && Session.GetRoleplay().Trabajando)
                return;

            // Also returns silently when the target holds one of those four job permissions while
            // the caller is working.
            if ((Juego.EmpleoPermiso(client, "paramedico")
                 || Juego.EmpleoPermiso(client, "transito")
                 || Juego.EmpleoPermiso(client, "basura")
                 || Juego.EmpleoPermiso(client, "bomberos"))
                && Session.GetRoleplay().Trabajando)
                return;

            if (Room == null)
            {
                Session.SendWhisper("En esta sala no se puede golpear.", 0);
                return;
            }

            // With no online player by that name, the argument is tried as a bot name in this
            // room; a bot found there goes to ExecuteBot instead of Execute.
            if (client == null)
            {
                var targetBot = Room.GetRoomUserManager().GetBotByName(Params[1]);
                if (targetBot != null)
                {
                    if (targetBot.RoomId != Room.Id)
                    {
                        Session.SendWhisper("No se encontro el usuario.");
                        return;
                    }

                    Session.GetRoleplay().Combate = ":disparar " + Params[1];
                    AdmCombate.TipoCombate("arma").ExecuteBot(Session, Room, targetBot);
                    return;
                }

                Session.GetRoleplay().Combate = ":disparar " + Params[1];
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            if (client.GetHabbo() == null || client.GetRoleplay() == null)
            {
                Session.GetRoleplay().Combate = ":disparar " + Params[1];
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            // The target must also be present in this room as a room user, looked up by username.
            var targetUser =
                Room.GetRoomUserManager().GetRoomUserByHabbo(client.GetHabbo().Username);

            if (targetUser == null)
            {
                Session.GetRoleplay().Combate = ":disparar " + Params[1];
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }

            if (client.GetRoleplay().StaffLaborando || client.GetRoleplay().EmbajadorLaborando)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            if (client.GetRoleplay().Inmunidad)
            {
                Session.GetRoleplay().Combate = ":disparar " + Params[1];
                Session.SendWhisper("El usuario tiene inmunidad.");
                return;
            }

            if (Session.GetRoleplay().Inmunidad)
            {
                Session.GetRoleplay().Combate = ":disparar " + Params[1];
                Session.SendWhisper("Tienes inmunidad.");
                return;
            }

            // A matching IP or machine id counts as shooting yourself, so two accounts sharing a
            // connection or machine cannot fight each other.
            if (Session.GetHabbo().IPUser == client.GetHabbo().IPUser ||
                Session.GetHabbo().MachineId == client.GetHabbo().MachineId)
            {
                Session.SendWhisper("No puedes dispararte a ti mismo.");
                return;
            }

            // Inside an event, guns are allowed only in the SoloQueueGuns mode, and the target
            // must be in an event with the same mode.
            if (Session.GetRoleplay().Evento != null)
            {
                if (Session.GetRoleplay().Evento.GetGameMode() !=
                    Plus.HabboHotel.Roleplay.Eventos.Eventos.SoloQueueGuns)
                {
                    Session.SendWhisper("No puedes usar armas en este evento.", 0);
                    return;
                }

                if (client.GetRoleplay().Evento == null)
                {
                    Session.SendWhisper("Esta persona no esta en un evento/juego.", 0);
                    return;
                }

                if (Session.GetRoleplay().Evento.GetGameMode() !=
                    client.GetRoleplay().Evento.GetGameMode())
                {
                    Session.SendWhisper("Esta persona no esta en el mismo evento/juego que tu.", 0);
                    return;
                }
            }

            Session.GetRoleplay().Combate = ":disparar " + Params[1];
            AdmCombate.TipoCombate("arma").Execute(Session, client, Room);
        }
    }
}
