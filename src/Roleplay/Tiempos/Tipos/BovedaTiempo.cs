/*
 * Runs a vault robbery for one player. Each tick, while the player stays in the vault room awake,
 * alive and not held in prison, lowers a 600000 countdown by 1000, so the robbery takes 600 ticks.
 * Every 60 ticks the BovedaTiempo minute counter drops and the player is whispered the minutes
 * left. At zero the player gets random credits, experience and achievement points, and may get a
 * rare item or trigger a camera report. A mafia member also earns points for the mafia, and then
 * the timer ends.
 */
using System;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class BovedaTiempo : TiempoRol
    {
        public BovedaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros)
            : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            this.TiempoRestante = 600000;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    this.Finalizar();
                    return;
                }

                if (Client.GetRoomUser() == null) return;

                // Leaving the room, stopping the robbery, sleeping, being arrested without having
                // escaped, or dying cancels the robbery with no reward.
                if (Client.GetHabbo().CurrentRoomId != Juego.SalaBoveda || Client.GetRoleplay().RobandoBoveda == false || Client.GetHabbo().GetRoomUser().IsAsleep || (Client.GetRoleplay().Arrestado == true && Client.GetRoleplay().Fugado == false) || Client.GetRoleplay().Muerto == true)
                {
                    Juego.Chat(Client, "*dejo de robar la boveda*", 3);
                    Client.GetRoleplay().RobandoBoveda = false;
                    this.Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante -= 1000;

                // BovedaTiempo drops on every 60th tick, including tick 600, where the payout path
                // then sets it to 0.
                if (TiempoCuenta == 60) { Client.GetRoleplay().BovedaTiempo--; }

                if (TiempoRestante > 0)
                {
                    // TiempoCuenta is reset only in this branch: tick 60 whispers and restarts the
                    // count, while tick 600 pays out instead.
                    if (TiempoCuenta == 60)
                    {
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().BovedaTiempo + " minuto(s) para robar la boveda", 1);
                        TiempoCuenta = 0;
                    }
                }
                else
                {
                    // Random.Next excludes its upper bound. Credits range from 10 to 29999, the
                    // camera roll is 0 or 1, and the bar roll is 1 to 99, so 58 comes up about
                    // once in 99 robberies.
                    int CreditosGanados = new Random().Next(10, 30000);
                    int CamaraSeguridad = new Random().Next(0, 2);
                    int BarraOro = new Random().Next(1, 100);

                    Client.GetHabbo().Credits += CreditosGanados;
                    Client.GetRoleplay().ActualizarCreditos();
                    NivelesRol.darExperiencia(Client, 10);

                    if (BarraOro == 58)
                    {
                        PlusEnvironment.GetGame().GetClientManager().CNN(Client, true, Client.GetHabbo().Username + " robo un lingote de la boveda del banco.");
                        Juego.Chat(Client, "*toma un lingote que encontro escondido*", 7);
                        ItemData FurniData = null;
                        // The item is created and its packets sent only if the item definition is
                        // found and creation returns an item.
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(532591, out FurniData))
                        {
                            Item furni = ItemFactory.CreateFuckItem(FurniData, Client.GetHabbo(), "", "", 532591, 0, 0);
                            if (furni != null) { Client.GetHabbo().GetInventoryComponent().TryAddItem(furni); Client.SendPacket(new FurniListNotificationComposer(furni.Id, 1)); Client.SendPacket(new FurniListAddComposer(furni)); Client.SendPacket(new FurniListUpdateComposer()); }
                        }
                    }

                    Client.GetRoleplay().RobandoBoveda = false;
                    Client.GetRoleplay().BovedaTiempo = 0;

                    Juego.Chat(Client, "*completo el robo a la boveda*", 26);
                    Client.SendWhisper("Lograste tomar $" + CreditosGanados + " billetes", 1);

                    Juego.InsertarHistoriaUsuario(Client.GetHabbo().Id, "Robo la boveda tomando $" + CreditosGanados + " billetes");

                    HabboStats stats = Client.GetHabbo().GetStats();
                    stats.AchievementPoints += 15;

                    // A camera roll of 1, about half of all robberies, publicly names the player.
                    if (CamaraSeguridad == 1)
                        PlusEnvironment.GetGame().GetClientManager().CNN(Client, true, "Las camaras captaron a una persona aparentemente identificada como " + Client.GetHabbo().Username + " entrando a la boveda.");

                    // Mafia members also earn mafia experience, add 3 points to the mafia and
                    // write a mafia log entry.
                    if (Client.GetRoleplay().MiMafia != null)
                    {
                        NivelesRol.darExperienciaMafia(Client, 20);
                        Mafias.RolMafia Mafia = Client.GetRoleplay().MiMafia;
                        Mafia.Puntos += 3; Mafias.Mafias.ActualizarEstadisticas(Client);
                        Juego.InsertarLogroMafia(Client.GetRoleplay().MiMafia.Id, "Un miembro de la mafia robo la boveda tomando $" + CreditosGanados + " billetes", 1);
                    }

                    if (Juego.EstadoPurga == true) Juego.RecompensaPurga(Client, 20);
                    this.Finalizar();
                }
            }
            catch (Exception Ex)
            {
                this.Finalizar();
            }
        }
    }
}
