/*
 * Boards the plane named in the player's Hangar field, from a room whose description contains
 * "hangar" or "avion". It runs the same kind of state checks as the parked-plane command, adds a
 * CamionValores check and looks the plane up in ObAviones by name. It then equips the plane,
 * applies its effect and sets Volando. A plane still recorded as parked in a room is first removed
 * from that room through Juego.QuitarVehiculo and saved with SalaId 0. The shared "volar" cooldown
 * is set to 600.
 */
using Plus.HabboHotel.GameClients;
using System;
using System.Linq;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Roleplay.Aviones;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class VolarComando : IChatCommand
    {
        public string PermissionRequired => "comando_aviones_volar";
        public string Parameters => "";
        public string Description => "Volar avion.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Room.Description.Contains("hangar") && !Room.Description.Contains("avion"))
            {
                Session.SendWhisper("No te encuentras en una sala donde se permita volar.", 1);
                return;
            }
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes volar un avion ahora.", 1);
                return;
            }
            if (Session.GetRoleplay().AutoEquipado != null || Session.GetRoleplay().Conduciendo)
            {
                Session.SendWhisper("No puedes volar un avion cuando estas conduciendo.", 1);
                return;
            }
            if (Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando)
            {
                Session.SendWhisper("Ya estas volando un avion.", 1);
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("volar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("volar", 0);
            }
            // The whisper shows the remaining count against 600, the value this command sets.
            if (Session.GetRoleplay().MultiplesColisiones["volar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["volar"] + "/600]", 1);
                return;
            }

            if (Session.GetRoleplay().Empresa != null)
            {
                // Only police, SWAT and paramedic jobs on shift are blocked; other employed
                // players pass.
                if ((Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Juego.EmpleoPermiso(Session, "paramedico")) && Session.GetRoleplay().Trabajando)
                {
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                    return;
                }
            }

            if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas", 1);
                return;
            }

            if (Session.GetRoleplay().ArmaEquipada != null)
            {
                Session.SendWhisper("Retira tu arma antes.", 1);
                return;
            }

            // Only an empty string counts as having no plane out of the hangar.
            if (Session.GetRoleplay().Hangar == "")
            {
                Session.SendWhisper("Aún no tienes un avión fuera del hangar.", 1);
                return;
            }

            EstructuraAvion Avion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Session.GetRoleplay().Hangar);

            // If several owned planes share the Hangar name, each one is processed and the last
            // one stays equipped.
            foreach (RolAviones r in Session.GetRoleplay().ObAviones)
            {
                if (r.Avion == Session.GetRoleplay().Hangar)
                {
                    Session.GetRoleplay().AvionEquipado = r;
                    // A plane parked on a tile leaves its spot.
                    if (r.SalaId != 0)
                    {
                        // The plane's saved room id is passed, and it need not be the caller's
                        // current room.
                        Juego.QuitarVehiculo(Session, r.SalaId, r.FurniId, r.PosX, r.PosY);
                        r.SalaId = 0;
                        Session.GetRoleplay().GuardarAviones(r);
                    }
                    Session.GetHabbo().Effects().ApplyEffect(r.Efecto);
                    Session.GetRoleplay().Volando = true;

                    Juego.Chat(Session, "*se sube a su " + r.Avion + "*", 25);
                }
            }

             // This is reached even when no plane matched the Hangar name, so the 600 wait starts
             // either way.
             Session.GetRoleplay().MultiplesColisiones["volar"] = 600;
             Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
