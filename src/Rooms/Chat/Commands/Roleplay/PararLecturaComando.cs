/*
 * Stops a reading session started by LeerComando. It clears Leyendo and LecturaTiempo, announces
 * the stored book title and restarts the shared 'lectura' cooldown.
 */
using Plus.HabboHotel;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Users;
using Plus.Core;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Database;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Users.Effects;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PararLecturaComando : IChatCommand
    {


        public string PermissionRequired
        {
            get { return "comando_estudios_parar_lectura"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Dejar de leer."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("lectura"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("lectura", 0);
            }

            // This reuses LeerComando's 'lectura' cooldown, so right after starting to read, the
            // player must wait out the 40 before stopping.
            if (Session.GetRoleplay().MultiplesColisiones["lectura"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["lectura"] + "/40]", 1); return;
            }

            // This is checked after the cooldown, so a player who is not reading but still on
            // cooldown sees the cooldown message instead.
            if (Session.GetRoleplay().Leyendo == false)
            {
                Session.SendWhisper("No estas leyendo.", 1); return;
            }
            else
            {
                Session.GetRoleplay().Leyendo = false;
                Session.GetRoleplay().LecturaTiempo = 0;
                // Libro still holds the title set by LeerComando, since nothing here clears it.
                Juego.Chat(Session, "*detuvo su lectura de " + Session.GetRoleplay().Libro + "*", ChatColor.LightGreen);

                // Stopping restarts the shared 40 cooldown, which also delays the next start.
                Session.GetRoleplay().MultiplesColisiones["lectura"] = 40;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
