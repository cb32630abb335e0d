/*
 * Runs one player's car theft as a role timer lasting RoboAutoTiempo minutes, with each Execute
 * call counting as one second. The theft is abandoned, with a chat line and a news item, if the
 * player stops stealing, falls asleep, is arrested without having escaped, dies, or moves away
 * from the car item RoboAutoFurni. Each minute RoboAutoTiempo drops by one and the player is told
 * what is left. At the end the stolen item goes into the inventory, the owner and police are
 * informed, and experience, mafia points and purge rewards are handed out.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Mafias;
using System;
using System.Collections.Generic;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class RobarAutoTiempo : TiempoRol
    {
        public RobarAutoTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // RoboAutoTiempo is read in minutes from the player's profile; for example, 3 gives
            // 180000 ms.
            TiempoRestante = 60000 * Client.GetRoleplay().RoboAutoTiempo;
        }

        public override void Execute()
        {
            try
            {
                // A missing client, Habbo, profile or avatar ends the timer without clearing the
                // theft fields.
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                else if (Client.GetHabbo().GetRoomUser() == null)
                {
                    Finalizar();
                    return;
                }
                else
                if (!Client.GetRoleplay().RobandoAuto || Client.GetHabbo().GetRoomUser().IsAsleep || Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado || Client.GetRoleplay().Muerto || !Client.GetRoleplay().DistanciaItemInteraccion(Client.GetHabbo().CurrentRoom, InteractionType.AUTOMOVIL, Client.GetRoleplay().RoboAutoFurni))
                {
                    // By precedence the arrest test reads Arrestado and not Fugado, so an escaped
                    // prisoner can keep stealing; the distance check is against the AUTOMOVIL item
                    // whose id is RoboAutoFurni. On abort all three theft fields are zeroed before
                    // the timer ends.
                    Juego.Chat(Client, "*dejo de robar el automovil*", 3);
                    Client.GetRoleplay().RobandoAuto = false;
                    Client.GetRoleplay().RoboAutoTiempo = 0;
                    Client.GetRoleplay().RoboAutoFurni = 0;
                    Juego.InsertarNoticia(Client.GetHabbo().Username + " intento robar un automovil en " + Client.GetHabbo().CurrentRoom.RoomData.Name + ".");
                    Finalizar();
                    return;
                }
                TiempoCuenta = TiempoCuenta + 1;
                TiempoRestante = TiempoRestante - 1000;
                // RoboAutoTiempo is lowered before the minute whisper further down reads it; with
                // 3 minutes, call 60 leaves 120000 ms and RoboAutoTiempo 2, which is what the
                // whisper prints.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().RoboAutoTiempo = Client.GetRoleplay().RoboAutoTiempo - 1;
                }
                if (TiempoRestante <= 0)
                {
                    // The car record and the owner's client are looked up from RoboAutoAId and
                    // RoboAutoPId; TClient may be null, which is checked before the owner is told.
                    Autos.EstructuraAuto MiAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Client.GetRoleplay().RoboAutoAId);

                    GameClient TClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Client.GetRoleplay().RoboAutoPId);
                    int Probabilidad = new Random().Next(1, 2);

                    // The reward comes from the robbery entry for this car furni: its FurniRobo
                    // definition is created as a new item for the thief, added to the inventory,
                    // and announced with notification, add and update packets.
                    var Robo = PlusEnvironment.GetGame().ObRobosAdministrador().RoboPorFurniOriginal(Client.GetRoleplay().RoboAutoFurni);
                    if (Robo != null)
                    {
                        ItemData Item = null;
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(Robo.FurniRobo, out Item))
                        {
                            var GItem = ItemFactory.CreateSingleItem(Item, Client.GetHabbo(), "", "", Robo.FurniRobo, 0, 0);
                            if (GItem != null)
                            {
                                Client.GetHabbo().GetInventoryComponent().TryAddItem(GItem);
                                Client.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListNotificationComposer(GItem.Id, 1));
                                Client.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListAddComposer(GItem));
                                Client.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListUpdateComposer());
                            }
                        }
                    }

                    if (Probabilidad == 1)
                    {
                        // An online owner is told and loses the car's id from MisAutos.
                        if (TClient != null)
                        {
                            TClient.SendWhisper("Acaban de robar tu automovil.", 1);
                            TClient.GetRoleplay().MisAutos.Remove(MiAuto.Id);
                        }
                        Juego.Chat(Client, "*logra robar el automovil haciendose con el*", 26);
                        Juego.InsertarNoticia(Client.GetHabbo().Username + " robo un automovil en " + Client.GetHabbo().CurrentRoom.RoomData.Name + ".");
                        PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Client, true, "Tenemos un reporte de que " + Client.GetHabbo().Username + " acaba de robar un automovil en " + Client.GetHabbo().CurrentRoom.RoomData.Name + " (ID: " + Client.GetHabbo().CurrentRoom.RoomData.Id + ")");
                    }
                    else
                    {
                        Client.SendWhisper("Lograste robar el automovil ahora te pertenece", 1);
                        Juego.InsertarNoticia("Hubo un robo de automovil en " + Client.GetHabbo().CurrentRoom.RoomData.Name + ".");
                        PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Client, true, "Tenemos un reporte de un robo de automovil en " + Client.GetHabbo().CurrentRoom.RoomData.Name + " (ID: " + Client.GetHabbo().CurrentRoom.RoomData.Id + ")");
                    }
                    // State is cleared and rewards given whichever branch ran: 10 experience, and
                    // for mafia members 15 mafia experience, 5 points, refreshed statistics and a
                    // log entry; during a purge RecompensaPurga adds 20.
                    Client.GetRoleplay().RobandoAuto = false;
                    Client.GetRoleplay().RoboAutoTiempo = 0;
                    Client.GetRoleplay().RoboAutoFurni = 0;
                    NivelesRol.darExperiencia(Client, 10);
                    if (Client.GetRoleplay().MiMafia != null)
                    {
                        NivelesRol.darExperienciaMafia(Client, 15);
                        Client.GetRoleplay().MiMafia.Puntos = Client.GetRoleplay().MiMafia.Puntos + 5;
                        Mafias.Mafias.ActualizarEstadisticas(Client);
                        Juego.InsertarLogroMafia(Client.GetRoleplay().MiMafia.Id, "Un miembro robo un automovil.", 5);
                    }
                    if (Juego.EstadoPurga == true)
                        Juego.RecompensaPurga(Client, 20);
                    Finalizar();
                }
                else if (TiempoCuenta == 60)
                {
                    // Reached only on a minute boundary before the end; TiempoCuenta is reset
                    // here, not in the decrement block above.
                    Juego.Chat(Client, "*continua maniobrando para obtener acceso al auto*", 7);
                    Client.SendWhisper("Te restan " + Client.GetRoleplay().RoboAutoTiempo + " minuto(s) para robar el auto", 1);
                    TiempoCuenta = 0;
                }
            }
            catch (Exception)
            {
                // Exceptions call the base Finalizar directly, leaving the theft fields as they
                // were.
                base.Finalizar();
            }
        }
    }
}
