/*
 * Starts a reading session for the player, or switches it off if one is running. It first checks a
 * 40 cooldown, that the player is off shift, and a state check that also needs 'lectura' in the
 * room description. If already reading, it clears Leyendo. Otherwise it picks a random book, gives
 * the avatar a hand item and starts the 'lectura' timer. The cooldown key 'lectura' is shared with
 * PararLecturaComando, so starting and stopping throttle each other.
 */
using System;
using System.Linq;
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
    class LeerComando : IChatCommand
    {


        public string PermissionRequired
        {
            get { return "comando_estudios_leer"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar lectura."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The entry is created at 0 on first use, so the indexer read below cannot miss the
            // key.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("lectura"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("lectura", 0);
            }
            if(Session.GetRoleplay().MultiplesColisiones["lectura"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["lectura"] + "/40]", 1); return;
            }
            if (Session.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return;
            }
            // The command is rejected when the player is frozen, handcuffed or dead, or arrested
            // unless escaped (Fugado). It is also rejected when the current room's description
            // lacks 'lectura'.
            if (!(!Session.GetHabbo().GetRoomUser().Frozen && (!Session.GetRoleplay().Arrestado || Session.GetRoleplay().Fugado) && !Session.GetRoleplay().Esposado && !Session.GetRoleplay().Muerto) || !Session.GetHabbo().CurrentRoom.RoomData.Description.Contains("lectura"))
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1); return;
            }
            else
            {
                // Running the command while already reading only clears the flag: no message, no
                // timer and no new cooldown.
                if (Session.GetRoleplay().Leyendo == true)
                {
                    Session.GetRoleplay().Leyendo = false;
                }
                else
                {
                    if (Session.GetHabbo().CurrentRoomId != Juego.SalaBiblioteca && !Session.GetHabbo().CurrentRoom.RoomData.Description.Contains("lectura"))
                    {
                        Session.SendWhisper("Necesitas estar en la biblioteca [Sala " + Juego.SalaBiblioteca + "].", 1); return;
                    }
                    
                    else
                    {
                        RoomUser Usuario = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);

                        Random libro = new Random();
                        Random rand = new Random();
                        string Libros= "una nueva lectura";
                      
                        // Next excludes its upper bound, so the hand item is 1003 or 1004.
                        int Mano = rand.Next(1003,1005);
                        // The roll covers 0 to 10: values 1 to 10 pick a title below, and 0 keeps
                        // the generic 'una nueva lectura'.
                        int booklector = libro.Next(0,11);

                        if (booklector == 1) Libros = "Harry Potter y las reliqueas de la muerte"; else
                          if (booklector == 2) Libros = "It"; else
                          if (booklector == 3) Libros = "Don Quijote"; else
                          if (booklector == 4) Libros = "La Biblia"; else
                          if (booklector == 5) Libros = "Cien años de soledad"; else
                          if (booklector == 6) Libros = "El Principito"; else
                          if (booklector == 7) Libros = "El diario de Ana Frank"; else
                          if (booklector == 8) Libros = "El señor de los anillos"; else
                          if (booklector == 9) Libros = "Cronica de una muerte anunciada"; else
                          if (booklector == 10) Libros = "Angeles y Demonios";
                        
                        // LecturaTiempo is set alongside Leyendo; PararLecturaComando later resets
                        // both of them.
                        Session.GetRoleplay().Leyendo = true;
                        Session.GetRoleplay().LecturaTiempo = 3;

                        Usuario.CarryItem(Mano);
                        // The title is kept so PararLecturaComando can name it when reading stops.
                        Session.GetRoleplay().Libro = Libros;

                        Session.GetRoleplay().AdmTiempos.CrearTiempo("lectura", 1000);
                        Juego.Chat(Session, "*comenzo a leer " + Libros + "*", ChatColor.LightGreen);
                        // The 40 cooldown is armed only after a successful start.
                        Session.GetRoleplay().MultiplesColisiones["lectura"] = 40;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
