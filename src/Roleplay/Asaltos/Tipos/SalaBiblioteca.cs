/*
 * Resolves one robbery attempt with a single 1–99 roll that leads to arrest, cash or a stolen
 * furni item. An arrest clears wanted state, sends the player to the prison room, starts the
 * prison timer, records statistics and ends the robbery flags before returning early. Cash and
 * item outcomes fall through to a shared ending that posts a chat action, whispers the loot and
 * writes a history line naming the player's current room.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Extras;
using System;
using System.Collections.Generic;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaBiblioteca : IAsaltos
    {
        public void Execute(GameClient Usuario, Room Sala)
        {
            string Acciones = "robo la sala";
            string Robado = "nada";
            int CantidadRobada = 0;
            // Random.Next excludes its upper bound, so the roll is 1 to 99: 60–99 arrests (40
            // values), 30–59 pays cash (30 values) and 1–29 steals a furni (29 values).
            int Probabilidad = new Random().Next(1, 100);
            // Maps keys 1..11 to source furni ids; the item branch draws a key in exactly that
            // range and passes the mapped id to RoboPorFurniOriginal.
            Dictionary<int, int> OpcionesStaticFurni = new Dictionary<int, int>(){
                    {1, 5682},
                    {2, 5683},
                    {3, 5684},
                    {4, 5685},
                    {5, 5686},
                    {6, 5687},
                    {7, 5688},
                    {8, 5689},
                    {9, 5690},
                    {10, 5691},
                    {11, 5762}
                };

            if (Probabilidad >= (60))
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los guardias de la biblioteca después de ser sorprendido robando.");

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

                // Only the failing branch clears the robbery flags here; the success paths leave
                // RobandoSala and RoboSalaTiempo as they are.
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }

            if (Probabilidad >= (30) && Probabilidad <= 59)
            {
                Acciones = "termina de meter todo el dinero a las bolsas completando su asalto";
                CantidadRobada = new Random().Next(100, 3000);
                // The amount is 100 to 2999, and checked makes an addition past int.MaxValue throw
                // OverflowException instead of wrapping to a negative balance.
                Usuario.GetHabbo().Credits = checked(Usuario.GetHabbo().Credits + CantidadRobada);
                Usuario.GetRoleplay().ActualizarCreditos();
                Robado = "$" + CantidadRobada;
            }
            else
            {
                // Next(1, Count + 1) yields 1 to 11, matching every dictionary key, so the indexer
                // below never misses.
                CantidadRobada = new Random().Next(1, OpcionesStaticFurni.Count + 1);

                EstructuraRobo FurniData = PlusEnvironment.GetGame().ObRobosAdministrador().RoboPorFurniOriginal(OpcionesStaticFurni[CantidadRobada]);
                // No robbery record ends the attempt silently: no chat, whisper or history line is
                // produced.
                if (FurniData == null) return;

                ItemData furnidata = null;

                // If the stolen item id is unknown to the item manager, no item is created, yet
                // the messages below still name the loot.
                if (PlusEnvironment.GetGame().GetItemManager().GetItem(FurniData.FurniRobo, out furnidata))
                {
                    Item roboItem = ItemFactory.CreateSingleItem(furnidata, Usuario.GetHabbo(), "", "", FurniData.FurniRobo, 0, 0);
                    if (roboItem != null)
                    {
                        Usuario.GetHabbo().GetInventoryComponent().TryAddItem(roboItem);
                        Usuario.SendPacket(new FurniListNotificationComposer(roboItem.Id, 1));
                        Usuario.SendPacket(new FurniListAddComposer(roboItem));
                        Usuario.SendPacket(new FurniListUpdateComposer());
                    }
                }
                Acciones = "logra tomar un " + FurniData.Nombre + " de las repisas";
                Robado = FurniData.Nombre + " (libro antiguo)";
            }

            Juego.Chat(Usuario, "*" + Acciones + "*", 26);
            Usuario.SendWhisper("Lograste robar " + Robado, 1);
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + Robado);
        }
    }
}
