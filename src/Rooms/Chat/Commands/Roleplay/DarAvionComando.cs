/*
 * Staff chat command that gives an airplane to a player who is in the caller's room. It resolves
 * the name with the planes manager, requires caller and target to share a room id, turns down
 * planes already in MisAviones by Id, and then adds the plane and announces it. A last pass over
 * ObAviones equips the matching plane when the room description contains "avion" and no plane is
 * equipped, and records its name in Hangar.
 */
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Aviones = Plus.HabboHotel.Roleplay.Aviones;
    class DarAvionComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_dar_avion"; }
        }
        public string Parameters
        {
            get { return "%usuario% %avion%"; }
        }
        public string Description
        {
            get { return "Dar un avion a un usuario"; }
        }
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 3)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :daravion <usuario> <avion>.");
                return;
            }
            string Username = Params.Length >= 1 ? Params[1] : "";
            // Unlike the car and weapon commands, the name is the raw third entry, with no
            // MergeParams.
            string Avion = Params.Length >= 2 ? Params[2] : "";

            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Avion))
            {
                Session.SendWhisper("No se encontro el usuario o el avion");
                return;
            }

            GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);

            if (client == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            Aviones.EstructuraAvion objAvion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Avion);

            if (objAvion == null)
            {
                Session.SendWhisper("No se encontro el auto");
                return;
            }
            // The same-room check runs after the name lookup, so an unknown plane is reported
            // before a wrong room.
            if (Session.GetHabbo().CurrentRoomId != client.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("El usuario no se encuentra en la sala");
                return;
            }
            // Ownership is tested by plane Id; a duplicate posts a chat line from the caller and
            // stops.
            if (client.GetRoleplay().MisAviones.ContainsKey(objAvion.Id))
            {
                Juego.Chat(Session, "*le intento dar a " + client.GetHabbo().Username + " un " + objAvion.Avion + " (nuevo avion) que ya tiene*", 3);
                return;
            }

            client.GetRoleplay().AgregarAvion(objAvion);

            Juego.Chat(client, "*firmando papeles de su nuevo " + objAvion.Avion + " por parte de un staff*", 6);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " un avion nuevo ( " + Avion + ")", 0, true);
            // Entries match when RolAviones.Avion equals the typed name exactly, case included.
            foreach (RolAviones avione in client.GetRoleplay().ObAviones)
            {
                if (avione.Avion == Avion)
                {
                    // Both conditions must hold: a room description containing "avion" and no
                    // plane already equipped. Otherwise the plane is only recorded below.
                    if (client.GetHabbo().CurrentRoom.RoomData.Description.Contains("avion") && client.GetRoleplay().AvionEquipado == null)
                    {
                        client.GetRoleplay().AvionEquipado = avione;
                        client.GetRoleplay().Volando = true;

                        client.GetRoleplay().GetRoomUser.ApplyEffect(avione.Efecto);
                    }

                    // Hangar stores the plane's name string, while the car command stores an Id in
                    // Garage.
                    client.GetRoleplay().Hangar = avione.Avion;
                }
            }
        }
    }
}
