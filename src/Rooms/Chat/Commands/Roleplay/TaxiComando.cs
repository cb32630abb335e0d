/*
 * Sends the caller to another room after a delay, using one of three kinds of ride. Working
 * police, SWAT, transit or medical staff get a work vehicle; a driving caller uses their own
 * equipped car; everyone else gets a paid taxi or uber chosen by rank. Each successful path sets
 * SolicitandoTaxi and a delay in TaxiTiempo, and the shared tail then stores the destination id in
 * Taxi, starts the taxi timer in AdmTiempos and applies a 10-step cooldown. Both the current and
 * the destination room must allow taxis through their descriptions.
 */
#region

using System;
using log4net;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class TaxiComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_taxi";

        public string Parameters => "%sala%";

        public string Description => "Llamar un taxi para dirigirte a una sala.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :taxi %sala%");
                return;
            }

            // Arrested, dead, frozen, training, paralysed or handcuffed callers are refused before
            // any parsing or cooldown check.
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto ||
                Session.GetRoomUser().Frozen
                || Session.GetRoleplay().Entrenando || Session.GetRoleplay().Paralizado ||
                Session.GetRoleplay().Esposado)
            {
                Session.SendWhisper("El taxista no acepto la parada.");
                return;
            }

            // Text that is not a number counts as 0; zero or less is treated like the current
            // room.
            int.TryParse(Params[1], out var room);

            if (room < 1 || room == Session.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("Ya te encuentras en la sala.");
                return;
            }

            // The cooldown check comes after input validation, so a bad room id is reported
            // without showing the cooldown message.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("taxi"))
                Session.GetRoleplay().MultiplesColisiones.Add("taxi", 0);

            if (Session.GetRoleplay().MultiplesColisiones["taxi"] > 0)
            {
                Session.SendWhisper(
                    $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["taxi"]}/10]");
                return;
            }

            // A null result from GenerateRoomData means the id names no room; the request flag is
            // cleared on this refusal and on the next one.
            var roomdata = PlusEnvironment.GetGame().GetRoomManager().GenerateRoomData(room);
            if (roomdata == null)
            {
                Session.SendWhisper("No encontramos la sala.");
                Session.GetRoleplay().SolicitandoTaxi = false;
                return;
            }

            // The destination's description must contain taxi and not cerrada, and the current
            // room's description must contain taxi. Example: a destination described as taxi
            // cerrada is refused.
            if (!(roomdata.Description.Contains("taxi") && !roomdata.Description.Contains("cerrada")) ||
                !Session.GetHabbo().CurrentRoom.RoomData.Description.Contains("taxi"))
            {
                Session.SendWhisper("El taxi no puede llegar a esta sala, tendrás que caminar.");
                Session.GetRoleplay().SolicitandoTaxi = false;
                return;
            }

            // Job rides are tried in the order police, SWAT, transit, then paramedico or hospital,
            // and each needs the caller to be working. Every one arrives with TaxiTiempo 1 and no
            // fare check.
            if (Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                Juego.Chat(Session,
                    $"*pone en marcha la patrulla con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 37);
                Session.GetRoleplay().SolicitandoTaxi = true;
                Session.GetRoleplay().TaxiTiempo = 1;
            }
            else if (Juego.EmpleoPermiso(Session, "swat") && Session.GetRoleplay().Trabajando)
            {
                Juego.Chat(Session,
                    $"*pone en marcha la camioneta de SWAT con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 37);
                Session.GetRoleplay().SolicitandoTaxi = true;
                Session.GetRoleplay().TaxiTiempo = 1;
            }
            else if (Juego.EmpleoPermiso(Session, "transito") && Session.GetRoleplay().Trabajando)
            {
                Juego.Chat(Session,
                    $"*pone en marcha la patrulla de transito con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 37);
                Session.GetRoleplay().SolicitandoTaxi = true;
                Session.GetRoleplay().TaxiTiempo = 1;
            }
            else if ((Juego.EmpleoPermiso(Session, "paramedico") || Juego.EmpleoPermiso(Session, "hospital")) &&
                     Session.GetRoleplay().Trabajando)
            {
                Juego.Chat(Session,
                    $"*pone en marcha la ambulancia con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 15);
                Session.GetRoleplay().SolicitandoTaxi = true;
                Session.GetRoleplay().TaxiTiempo = 1;
            }
            else if (Session.GetRoleplay().Conduciendo && Session.GetRoleplay().AutoEquipado != null)
            {
                // A car with Estado 0, Combustible 0 or any Multa cannot make the trip; this exit
                // leaves the cooldown untouched.
                if ((Session.GetRoleplay().AutoEquipado.Estado == 0 ||
                     Session.GetRoleplay().AutoEquipado.Combustible == 0 ||
                     Session.GetRoleplay().AutoEquipado.Multa > 0) &&
                    Session.GetRoleplay().AutoEquipado != null)
                {
                    Session.SendWhisper("Tu automovil no logro llegar hasta el destino.");
                    return;
                }

                Juego.Chat(Session,
                    "*pone en marcha su " + Session.GetRoleplay().AutoEquipado.Garage +
                    " con direccion desconocida*", 25);
                Session.GetRoleplay().SolicitandoTaxi = true;

                // Velocidad sets the delay: 1 gives 4, 2 gives 3, 3 gives 2, 4 gives 1, and any
                // other value gives 5, matching the whispered seconds.
                if (Session.GetRoleplay().AutoEquipado.Velocidad == 1)
                {
                    Session.SendWhisper("Llegaras a tu destino en 4 segundos");
                    Session.GetRoleplay().TaxiTiempo = 4;
                }
                else if (Session.GetRoleplay().AutoEquipado.Velocidad == 2)
                {
                    Session.SendWhisper("Llegaras a tu destino en 3 segundos");
                    Session.GetRoleplay().TaxiTiempo = 3;
                }
                else if (Session.GetRoleplay().AutoEquipado.Velocidad == 3)
                {
                    Session.SendWhisper("Llegaras a tu destino en 2 segundos");
                    Session.GetRoleplay().TaxiTiempo = 2;
                }
                else if (Session.GetRoleplay().AutoEquipado.Velocidad == 4)
                {
                    Session.SendWhisper("Llegaras a tu destino en 1 segundo");
                    Session.GetRoleplay().TaxiTiempo = 1;
                }
                else
                {
                    Session.SendWhisper("Llegaras a tu destino en 5 segundos");
                    Session.GetRoleplay().TaxiTiempo = 5;
                }

                // The caller's state is checked again after the ride is set up. Any hit clears
                // SolicitandoTaxi and returns before the destination, timer and cooldown are set.
                if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().AutoEquipado == null ||
                    !Session.GetRoleplay().Conduciendo || Session.GetRoleplay().Muerto ||
                    Session.GetRoleplay().Paralizado || Session.GetRoleplay().Esposado ||
                    !Session.GetRoleplay().SolicitandoTaxi)
                {
                    Session.SendWhisper("Tu automovil no logro llegar hasta el destino.");
                    Session.GetRoleplay().SolicitandoTaxi = false;
                    return;
                }
            }
            else
            {
                // At least 3 credits are required, but this method does not deduct them.
                if (Session.GetHabbo().Credits < 3)
                {
                    Session.SendWhisper("Necesitas $3 créditos para pagar el taxi");
                    return;
                }

                // Rank 6 or higher takes the uber black first. Otherwise, a VIPRank above 1 or a
                // rank from 2 to 5 gets an uber, both with delay 1, and everyone else gets a taxi
                // with delay 5. Example: rank 1 with VIPRank 2 gets an uber.
                if (Session.GetHabbo().Rank >= 6)
                {
                    Juego.Chat(Session,
                        $"*solicita un uber black con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 15);
                    Session.GetRoleplay().SolicitandoTaxi = true;
                    Session.GetRoleplay().TaxiTiempo = 1;
                }
                else if (Session.GetHabbo().VIPRank > 1 ||
                         Session.GetHabbo().Rank >= 2 && !(Session.GetHabbo().Rank > 5))
                {
                    Juego.Chat(Session,
                        $"*solicita un uber con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 5);
                    Session.GetRoleplay().SolicitandoTaxi = true;
                    Session.GetRoleplay().TaxiTiempo = 1;
                }
                else
                {
                    Juego.Chat(Session,
                        $"*solicita un taxi con direccion a {roomdata.Name} (ID: {roomdata.Id})*", 14);
                    Session.GetRoleplay().SolicitandoTaxi = true;
                    Session.GetRoleplay().TaxiTiempo = 5;
                }

                // Same state re-check as on the driving path, with a different message.
                if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto ||
                    Session.GetRoleplay().Paralizado || Session.GetRoleplay().Esposado ||
                    !Session.GetRoleplay().SolicitandoTaxi)
                {
                    Session.SendWhisper("El taxi te solicito que te bajaras del taxi.");
                    Session.GetRoleplay().SolicitandoTaxi = false;
                    return;
                }
            }

            // Reached only when a ride was set up, so refused requests never start the cooldown.
            Session.GetRoleplay().Taxi = room;
            Session.GetRoleplay().AdmTiempos.CrearTiempo("taxi", 1000, false);
            Session.GetRoleplay().MultiplesColisiones["taxi"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
