/*
 * Joins the caller to the event game tied to the current room, chosen by the room description:
 * "1vs1" or "nascar". Execute first turns away arrested players (unless Motin is set) and frozen,
 * handcuffed or dead ones. It then creates the game if it is not running, checks that the player
 * is neither already in that mode nor wanted, and adds them through AdmEventos. The equipped
 * weapon and any taxi request are cleared only after the add returns "OK".
 */
using Plus.HabboHotel.GameClients;
using System;
using Plus.HabboHotel.Roleplay.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ParticiparComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_eventos_participar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Participar en un evento."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Room == null)
                return;

            // An arrested player may still join while Motin is true.
            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Estas arrestado.", 1);
                return;
            }
            else if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
                return;
            }

            else if (Room.Description.Contains("1vs1"))
            {
                // The first participant creates the game on demand for two players, so it starts
                // when the second joins; the check below covers creation failing.
                if (!HabboHotel.Roleplay.Eventos.AdmEventos.RunningGames.ContainsKey(HabboHotel.Roleplay.Eventos.Eventos.UnoVsUno))
                    HabboHotel.Roleplay.Eventos.AdmEventos.CreateGame("unovsuno", 2);

                // This second check catches the case where CreateGame did not leave a running
                // game; the player is then told there is no event.
                if (HabboHotel.Roleplay.Eventos.AdmEventos.RunningGames.ContainsKey(HabboHotel.Roleplay.Eventos.Eventos.UnoVsUno))
                {
                    if (Session.GetRoleplay().Evento != null && Session.GetRoleplay().Evento.GetGameMode() == HabboHotel.Roleplay.Eventos.Eventos.UnoVsUno)
                    {
                        Session.SendWhisper("Ya estas en un evento de 1vs1.", 1);
                        return;
                    }
                    // Wanted (Buscado) players are refused before anything about them changes.
                    if (Session.GetRoleplay().Buscado)
                    {
                        Session.SendWhisper("No puedes participar.", 1);
                        return;
                    }

                    // Working is switched off before the add, so it stays off even if the add
                    // below fails.
                    if (Session.GetRoleplay().Trabajando)
                        Session.GetRoleplay().Trabajando = false;

                    // Any result other than "OK" ends the command here with nothing more said by
                    // this code.
                    if (HabboHotel.Roleplay.Eventos.AdmEventos.AddPlayerToGame(HabboHotel.Roleplay.Eventos.AdmEventos.GetGame(HabboHotel.Roleplay.Eventos.Eventos.UnoVsUno), Session, "", false)
                         != "OK")
                        return;

                    // Clearing these only after a successful add keeps the weapon and taxi request
                    // for players who were refused.
                    if (Session.GetRoleplay().ArmaEquipada != null)
                        Session.GetRoleplay().ArmaEquipada = null;
                    if (Session.GetRoleplay().SolicitandoTaxi)
                        Session.GetRoleplay().SolicitandoTaxi = false;
                }
                else
                    Session.SendWhisper("No hay evento en curso.");
            }
            else if (Room.Description.Contains("nascar"))
            {
                    // Follows the same flow as the 1vs1 branch, with the Nascar mode and 40 passed
                    // to CreateGame.
                    if (!HabboHotel.Roleplay.Eventos.AdmEventos.RunningGames.ContainsKey(HabboHotel.Roleplay.Eventos.Eventos.Nascar))
                        HabboHotel.Roleplay.Eventos.AdmEventos.CreateGame("nascar", 40);

                    if (HabboHotel.Roleplay.Eventos.AdmEventos.RunningGames.ContainsKey(HabboHotel.Roleplay.Eventos.Eventos.Nascar))
                    {
                        if (Session.GetRoleplay().Evento != null && Session.GetRoleplay().Evento.GetGameMode() == HabboHotel.Roleplay.Eventos.Eventos.Nascar)
                        {
                            Session.SendWhisper("Ya estas en un evento de nascar.", 1);
                            return;
                        }
                        if (Session.GetRoleplay().Buscado)
                        {
                            Session.SendWhisper("No puedes participar.", 1);
                            return;
                        }

                        if (Session.GetRoleplay().Trabajando)
                            Session.GetRoleplay().Trabajando = false;

                        if (HabboHotel.Roleplay.Eventos.AdmEventos.AddPlayerToGame(HabboHotel.Roleplay.Eventos.AdmEventos.GetGame(HabboHotel.Roleplay.Eventos.Eventos.Nascar), Session, "", false)
                           != "OK")
                            return;

                        if (Session.GetRoleplay().ArmaEquipada != null)
                            Session.GetRoleplay().ArmaEquipada = null;
                        if (Session.GetRoleplay().SolicitandoTaxi)
                            Session.GetRoleplay().SolicitandoTaxi = false;
                    }
                    else
                        Session.SendWhisper("No hay evento en curso.");
                
            }
            else
                Session.SendWhisper("No hay eventos en esta sala.");
        }
    }
}
