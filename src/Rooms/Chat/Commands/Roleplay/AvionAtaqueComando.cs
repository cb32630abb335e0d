/*
 * Switches the active weapon of the plane the player is flying to machine guns, bombs or missiles.
 * It only works in rooms whose description contains "avion", for a player who is free to act, is
 * flying and has a plane equipped. A choice is accepted only if the plane has that weapon, and
 * then the mode is stored in the plane's Ataque field and the matching ammo count is whispered. A
 * 10-unit cooldown under "avion_ataque" is kept in MultiplesColisiones.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AvionAtaqueComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_aviones_ataque"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Cambiar ataque de avion."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Exactly one argument is required: Params[0] is the command itself and Params[1] the
            // weapon name.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :ataqueavion %ataque%", 1);
            }
            else if (!Room.Description.Contains("avion"))
            {
                Session.SendWhisper("En esta sala no se puede volar.", 1);
            }
            else if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
            }
            else if (!Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado == null)
            {
                Session.SendWhisper("No estas volando.", 1);
            }
            else
            {
                #region Cooldown
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("avion_ataque")) { Session.GetRoleplay().MultiplesColisiones.Add("avion_ataque", 0); }

                if (Session.GetRoleplay().MultiplesColisiones["avion_ataque"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["avion_ataque"] + "/10]", 1);
                    return;
                }
                #endregion

                // Because the length check above requires two entries, Params[1] is always present
                // here.
                var ataque = (Params.Length >= 1) ? Params[1] : "";

                // Both singular and plural spellings are accepted, and the lowercase conversion
                // makes the match case-insensitive; "Misil" and "misiles" select the same mode.
                switch (ataque.ToLower())
                {
                    case "metralletas":
                    case "metralleta":
                        // Each mode is gated by a flag on the equipped plane (Metralletas,
                        // LanzaBombas, Lanzacohetes); a plane without the flag keeps its current
                        // Ataque.
                        if (!Session.GetRoleplay().AvionEquipado.Metralletas)
                        {
                            Session.SendWhisper("Tu avión no tiene metralletas.", 1);
                            break;
                        }

                        Juego.Chat(Session, "*salen las metralletas por arriba de las alas del avion*", 3);
                        // The stored mode is always the plural canonical name, whichever spelling
                        // the player typed.
                        Session.GetRoleplay().AvionEquipado.Ataque = "metralletas";
                        Session.SendWhisper("Tienes " + Session.GetRoleplay().AvionEquipado.Balas + " balas disponibles.", 1);

                        break;
                    case "bombas":
                    case "bomba":
                        if (!Session.GetRoleplay().AvionEquipado.LanzaBombas)
                        {
                            Session.SendWhisper("Tu avión no tiene compuerta para bombas.", 1);
                            break;
                        }

                        Juego.Chat(Session, "*se abre una compuerta debajo del avion*", 3);
                        Session.GetRoleplay().AvionEquipado.Ataque = "bombas";
                        Session.SendWhisper("Tienes " + Session.GetRoleplay().AvionEquipado.Bombas + " bombas disponibles.", 1);

                        break;
                    case "misiles":
                    case "misil":
                        if (!Session.GetRoleplay().AvionEquipado.Lanzacohetes)
                        {
                            Session.SendWhisper("Tu avión no tiene lanza misiles.", 1);
                            break;
                        }

                        Juego.Chat(Session, "*salen los misiles por debajo del avion*", 3);
                        Session.GetRoleplay().AvionEquipado.Ataque = "misiles";
                        Session.SendWhisper("Tienes " + Session.GetRoleplay().AvionEquipado.Misiles + " misiles disponibles.", 1);

                        break;
                    default:
                        Session.SendWhisper("Uso del comando - :ataqueavion %metralletas/bombas/misiles%", 1);
                        break;
                }

                #region Cooldown
                // The 10-unit cooldown is set after the switch in every case, including an
                // unsupported weapon or an unknown name answered with the usage text.
                Session.GetRoleplay().MultiplesColisiones["avion_ataque"] = 10;
                Session.GetRoleplay().CheckingMultiCooldown = true;
                #endregion
            }
        }
    }
}
