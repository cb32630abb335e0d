/*
 * Takes one of the player's own planes out of the hangar and records it as the plane they will
 * fly. Execute checks the room, the player's state, a 5-count cooldown, and job or service-vehicle
 * limits. It then looks up the named plane through the plane manager and checks it against
 * MisAviones. On success the plane name is stored in Hangar; apart from the cooldown, that is the
 * only state the command changes.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Aviones;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class HangarComando : IChatCommand
    {

        public string PermissionRequired => "comando_aviones_hangar";

        public string Parameters => "%avion%";

        public string Description => "Sacar avion del hangar.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {

            // Allowed only where the room description mentions hangar or aeropuerto.
            if (!Room.Description.Contains("hangar") && !Room.Description.Contains("aeropuerto"))
            {
                Session.SendWhisper("En esta sala no se puede volar.", 1);
            }
            else if (Session.GetRoleplay().Volando || Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
            }
            else
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("hangar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("hangar", 0);
                }
                if (Session.GetRoleplay().MultiplesColisiones["hangar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["hangar"] + "/5]", 1);
                }
                else
                {
                    // The on-duty check for police, SWAT and paramedic applies only to players who
                    // belong to a company.
                    if (Session.GetRoleplay().Empresa != null)
                    {
                        if ((Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Juego.EmpleoPermiso(Session, "paramedico")) && Session.GetRoleplay().Trabajando)
                        {
                            Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                            return;
                        }
                    }
                    // Driving any service vehicle blocks taking a plane out.
                    if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
                    {
                        Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                    }
                    else if (Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando)
                    {
                        Session.SendWhisper("Aterriza antes.", 1);
                    }
                    else if (Params.Length < 2 || string.IsNullOrEmpty(Params[1]))
                    {
                        Session.SendWhisper("Espesifica el avion.");
                    }
                    else
                    {
                        EstructuraAvion AvionEsp = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Params[1]);
                        // Ownership is by plane Id: the plane found must be a key in MisAviones,
                        // and a failed lookup counts as not owned.
                        if (AvionEsp != null && Session.GetRoleplay().MisAviones.ContainsKey(AvionEsp.Id))
                        {
                            // Hangar stores the plane's name, not the plane record.
                            Session.GetRoleplay().Hangar = AvionEsp.Avion;
                            Juego.Chat(Session, "*toma las llaves de su " + AvionEsp.Avion + " y lo saca del hangar*");
                        }
                        else
                            Session.SendWhisper("No tienes este avion.");
                        // The 5-count cooldown starts after any lookup, owned or not, but not
                        // after the earlier refusals.
                        Session.GetRoleplay().MultiplesColisiones["hangar"] = 5;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
