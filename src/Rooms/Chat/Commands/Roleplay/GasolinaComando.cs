/*
 * Refuels the player's own car by a number of litres. The price depends on the car's Velocidad and
 * doubles away from the gas station. Execute checks that the player is driving a personal car,
 * that exactly one argument was given, that no official vehicle flag is set, the "gasolina"
 * cooldown, and that the amount is valid. It then applies the tank cap and the price, deducts
 * credits and pushes updated stats over WebSockets when enabled, and sets a 10 cooldown.
 */
using Plus.HabboHotel.Roleplay;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class GasolinaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_automoviles_gasolina"; }
        }

        public string Parameters
        {
            get { return "%cantidad%"; }
        }

        public string Description
        {
            get { return "Recargar gasolina a un automovil."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Only a personal car counts, so Conduciendo and AutoEquipado must both be set.
            if (!Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado == null)
                Session.SendWhisper("Debes estar en tu automovil antes de recargarle gasolina.");
            else
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :gasolina %cantidad%");
                    return;
                }

                if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
                {
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                }
                else
                {
                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("gasolina"))
                    {
                        Session.GetRoleplay().MultiplesColisiones.Add("gasolina", 0);
                    }
                    if (Session.GetRoleplay().MultiplesColisiones["gasolina"] > 0)
                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["gasolina"] + "/10]");
                    else
                    {
                        int Cantidad;
                        // A non-numeric argument leaves Cantidad at 0. It is then rejected
                        // together with negatives by the check below.
                        int.TryParse(Params[1], out Cantidad);

                        if (Cantidad < 1)
                            Session.SendWhisper("Ingresa una cantidad valida.");
                        else
                        {                                               
                            // The price is 2 per litre times the car's Velocidad. Example: 20
                            // litres in a Velocidad 3 car cost 40 * 3 = 120 at the station, and
                            // 240 elsewhere.
                            var Precio = Cantidad * 2;
                            var PrecioTotal = 0;
                            PrecioTotal = Precio * Session.GetRoleplay().AutoEquipado.Velocidad;

                            // The station price applies only within 1 tile of
                            // Juego.FurniGasolineria while in room Juego.SalaGasolineria.
                            // Everywhere else the price is doubled.
                            if (Session.GetRoleplay().DistanciaItem(Room, Juego.FurniGasolineria, 1) && Session.GetHabbo().CurrentRoomId == Juego.SalaGasolineria)
                            {
                                // Only purchases that fit in the tank are allowed. Example: at
                                // 90 litres, more than 10 is refused as a full tank, 10 is accepted.
                                if (Session.GetRoleplay().AutoEquipado.Combustible >= 100 || Cantidad > 100 - Session.GetRoleplay().AutoEquipado.Combustible)
                                {
                                    Session.SendWhisper("Tu auto tiene tanque lleno.");
                                    return;
                                }
                                else
                                {
                                    // The balance is checked before deducting, so Credits cannot
                                    // go below zero here.
                                    if (Session.GetHabbo().Credits >= PrecioTotal)
                                    {
                                        Juego.Chat(Session, "*le puso " + Cantidad + " litros de combustible a su " + Session.GetRoleplay().AutoEquipado.Garage + " por $" + PrecioTotal + " billetes*", 6);
                                        Session.GetRoleplay().AutoEquipado.Combustible += Cantidad;
                                        Session.GetHabbo().Credits -= PrecioTotal;
                                        Session.GetRoleplay().ActualizarCreditos();
                                    }
                                    else
                                        Session.SendWhisper("No tienes el dinero suficiente para ponerle gasolina a tu automovil.");
                                }
                            }
                            else
                            {
                                // The same tank cap applies as at the station. A full-tank refusal
                                // returns before the cooldown is set.
                                if (Session.GetRoleplay().AutoEquipado.Combustible >= 100 || Cantidad > 100 - Session.GetRoleplay().AutoEquipado.Combustible)
                                {
                                    Session.SendWhisper("Tu auto tiene tanque lleno.");
                                    return;
                                }
                                else
                                {
                                    if (Session.GetHabbo().Credits >= PrecioTotal * 2)
                                    {
                                        Juego.Chat(Session, "*le puso " + Cantidad + " litros de combustible a su " + Session.GetRoleplay().AutoEquipado.Garage + " por $" + PrecioTotal * 2 + " billetes*", 6);
                                        Session.GetRoleplay().AutoEquipado.Combustible += Cantidad;
                                        Session.GetHabbo().Credits -= PrecioTotal * 2;
                                        Session.GetRoleplay().ActualizarCreditos();
                                        // Refuelling away from the station also sets CanWalk on
                                        // the player's room user.
                                        Session.GetHabbo().GetRoomUser().CanWalk = true;
                                    }
                                    else
                                        Session.SendWhisper("No tienes el dinero suficiente para ponerle gasolina a tu automovil.");
                                }                                
                            }
                            // Updated statistics are sent over WebSockets only when SocketsBarras
                            // is set.
                            if (Session.GetRoleplay().SocketsBarras)
                                WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
                            // The cooldown is set after a purchase and also after a refusal for
                            // lack of money.
                            Session.GetRoleplay().MultiplesColisiones["gasolina"] = 10;
                            Session.GetRoleplay().CheckingMultiCooldown = true;
                        }
                    }
                }                
            }
        }
    }
}
