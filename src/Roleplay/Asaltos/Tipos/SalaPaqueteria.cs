/*
 * Resolves one robbery with a 1–99 roll checked from the top down: 90–99 gives a daily box item,
 * 50–89 kills the player, 30–49 arrests and 1–29 pays a large cash sum. Death and arrest both
 * reset the robbery flags and return early; the box and cash outcomes share the closing chat,
 * whisper and history entry.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaPaqueteria : IAsaltos
    {
        public void Execute(GameClient Usuario, Room Sala)
        {
            string Acciones = "robo la sala";
            string Robado = "nada";
            int CantidadRobada = 0;
            // Spans 99 values: box 10, death 40, arrest 20, cash 29, so death is the most likely
            // single outcome.
            int Probabilidad = new Random().Next(1, 100);

            if (Probabilidad >= (90))
            {
                ItemData furnidata = null;

                // If Juego.FurniCajaDiaria is not a known item nothing is given, but the messages
                // still report a box.
                if (PlusEnvironment.GetGame().GetItemManager().GetItem(Juego.FurniCajaDiaria, out furnidata))
                {
                    Item roboItem = ItemFactory.CreateSingleItem(furnidata, Usuario.GetHabbo(), "", "", Juego.FurniCajaDiaria, 0, 0);
                    if (roboItem != null)
                    {
                        Usuario.GetHabbo().GetInventoryComponent().TryAddItem(roboItem);
                        Usuario.SendPacket(new FurniListNotificationComposer(roboItem.Id, 1));
                        Usuario.SendPacket(new FurniListAddComposer(roboItem));
                        Usuario.SendPacket(new FurniListUpdateComposer());
                    }
                }
                Acciones = "toma una caja diaria y la sube a su automovil";
                Robado = "caja diaria";
            }
            else if (Probabilidad >= (50) && Probabilidad <= 89)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue asesinado por los escoltas de la paqueteria tras ser sorprendido robando un camión.");
                // The cause text embeds a rolled count of 2 to 9 and is set before Muerte runs.
                Usuario.GetRoleplay().CausaMuerte = "retirar " + new Random().Next(2, 10) + " balas de su cuerpo";
                Usuario.GetRoleplay().Muerte();
                // Muerte is called before the robbery flags are cleared; neither arrest statistics
                // nor wanted state are touched on this path.
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }
            else  if (Probabilidad >= (30) && Probabilidad <= 49)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los escoltas de la paqueteria tras ser sorprendido robando un camión.");

                Usuario.GetRoleplay().TerminarAcciones();
                Usuario.GetHabbo().Effects().ApplyEffect(0);
                Usuario.GetRoleplay().NivelBuscado = 0;
                Usuario.GetRoleplay().UltimaSala = 0;
                Usuario.GetRoleplay().Buscado = false;

                Usuario.GetRoleplay().Arrestado = true;
                Usuario.GetRoleplay().ArrestadoDurante = 5;

                Usuario.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000,false);
                Juego.EnviarUsuario(Usuario, Juego.SalaPrision);

                Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Arrestado, 1);
                Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Arrestado, 1);

                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Arrestado", 1);

                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }
            else
            {
                Acciones = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash here is 5000 to 29999; checked throws OverflowException instead of wrapping
                // the balance.
                CantidadRobada = new Random().Next(5000, 30000);
                Usuario.GetHabbo().Credits = checked(Usuario.GetHabbo().Credits + CantidadRobada);
                Usuario.GetRoleplay().ActualizarCreditos();
                Robado = "$" + CantidadRobada;
            }

            Juego.Chat(Usuario, "*" + Acciones + "*", 26);
            Usuario.SendWhisper("Lograste robar " + Robado, 1);
            // History includes the player's current room name, so CurrentRoom must not be null
            // when this line runs.
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + Robado);
        }
    }
}
