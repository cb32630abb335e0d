/*
 * Staff chat command that gives a car to an online player and, when the room allows it, puts the
 * player straight into it. It resolves the typed name with the car manager, turns down cars
 * already in MisAutos by Id, adds the car and announces the gift. It then walks ObAutos for
 * entries whose name equals the typed text, so the equip step depends on AgregarAuto having placed
 * the new car in that collection.
 */
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Autos = Plus.HabboHotel.Roleplay.Autos;
    class DarAutoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_dar_auto"; }
        }
        public string Parameters
        {
            get { return "%usuario% %auto%"; }
        }
        public string Description
        {
            get { return "Dar un auto a un usuario"; }
        }
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 3)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :darauto <usuario> <auto>.");
                return;
            }
            string Username = Params.Length >= 1 ? Params[1] : "";
            // The car name is joined from index 2 onward with MergeParams; with the three-entry
            // limit this is the single third word.
            string Auto = Params.Length >= 2 ? CommandManager.MergeParams(Params, 2) : "";

            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Auto))
            {
                Session.SendWhisper("No se encontro el usuario o el auto");
                return;
            }

            GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);

            if (client == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            Autos.EstructuraAuto objAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Auto);

            if (objAuto == null)
            {
                Session.SendWhisper("No se encontro el auto");
                return;
            }

            // Duplicates are found by car Id in MisAutos, and such a case only posts a chat line
            // from the caller.
            if (client.GetRoleplay().MisAutos.ContainsKey(objAuto.Id))
            {
                Juego.Chat(Session, "*le intento dar a " + client.GetHabbo().Username + " un " + objAuto.Auto + " (nuevo automovil) que ya tiene*", 3);
                return;
            }

            // The chat and staff alert are sent after AgregarAuto, so they only report cars that
            // were actually added.
            client.GetRoleplay().AgregarAuto(objAuto);

            Juego.Chat(client, "*firmando papeles de su nuevo " + objAuto.Auto + " por parte de un staff*", 6);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " un auto nuevo ( " + Auto + ")", 0, true);
            // Matching uses C# string equality, which is exact and case-sensitive, against the
            // typed argument; if no entry matches, Garage and the equipped car stay unchanged.
            foreach (RolAutos auto in client.GetRoleplay().ObAutos)
            {
                if (auto.Auto == Auto)
                {
                    // Equipping needs three conditions: a current room, "auto" in its description,
                    // and no car already equipped. A player already driving keeps the old car, but
                    // Garage still changes below.
                    if (client.GetHabbo().CurrentRoom != null && client.GetHabbo().CurrentRoom.RoomData.Description.Contains("auto") && client.GetRoleplay().AutoEquipado == null)
                    {
                        client.GetRoleplay().AutoEquipado = auto;
                        client.GetRoleplay().Conduciendo = true;

                        client.GetRoleplay().GetRoomUser.ApplyEffect(auto.Efecto);
                    }

                    // Garage gets the resolved car Id for every matching entry, whether or not the
                    // car was equipped.
                    client.GetRoleplay().Garage = objAuto.Id;
                }
            }
        }
    }
}
