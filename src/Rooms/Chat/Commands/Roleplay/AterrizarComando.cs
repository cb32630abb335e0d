/*
 * Lets a player who is flying land their equipped plane in a room whose description mentions a
 * hangar or a plane. The command checks the room, then the player's state, then that they are
 * flying, and then a per-player cooldown kept in MultiplesColisiones under "aterrizar". Landing
 * records the plane in Hangar, clears the flight state and removes the avatar effect.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AterrizarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_aviones_aterrizar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Aterrizar avion."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The room check is a plain substring test on the description, so either word anywhere
            // in it is enough.
            if (!Room.Description.Contains("hangar") && !Room.Description.Contains("avion"))
            {
                Session.SendWhisper("En esta sala no se puede estacionar.", 1);
            }
            else if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 0);
            }
            else if (!Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado == null)
            {
                Session.SendWhisper("No estas volando.", 1);
            }
            else
            {
                #region Cooldown
                // The cooldown entry is created at zero the first time, so a first landing always
                // passes; any value above zero refuses and shows it over the maximum of 15.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("aterrizar")) { Session.GetRoleplay().MultiplesColisiones.Add("aterrizar", 0); }

                if (Session.GetRoleplay().MultiplesColisiones["aterrizar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["aterrizar"] + "/15]", 1);
                    return;
                }
                #endregion

                // Hangar and the chat line both read AvionEquipado, so they must run before it is
                // cleared two lines below.
                Session.GetRoleplay().Hangar = Session.GetRoleplay().AvionEquipado.Avion;
                Juego.Chat(Session, "*aterrizo y estaciono su " + Session.GetRoleplay().AvionEquipado.Avion + "*", 25);
                Session.GetRoleplay().Volando = false;
                Session.GetRoleplay().AvionEquipado = null;
                Session.GetHabbo().GetRoomUser().ApplyEffect(0);

                #region Cooldown
                // The cooldown is only set after a landing succeeds; the refusal branches above
                // leave it unchanged.
                Session.GetRoleplay().MultiplesColisiones["aterrizar"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
                #endregion
            }
        }
    }
}
