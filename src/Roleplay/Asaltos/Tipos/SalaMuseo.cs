/*
 * Resolves one robbery with a 1–99 roll: 60–99 arrests, 30–59 pays cash and 1–29 grants one of six
 * mapped furni items. The arrest path clears wanted state, jails the player, records statistics
 * and resets the robbery flags before returning early; the cash and item outcomes end with a chat
 * action, a whisper and a history line.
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
    class SalaMuseo : IAsaltos
    {
        public void Execute(GameClient Usuario, Room Sala)
        {
            string Acciones = "robo la sala";
            string Robado = "nada";
            int CantidadRobada = 0;
            // One Random instance serves both the main roll and the furni pick.
            Random Aleatorio = new Random();
            int Probabilidad = Aleatorio.Next(1, 100);
            // Keys 1..6 map to source furni ids that RoboPorFurniOriginal translates into a stolen
            // item record.
            Dictionary<int, int> OpcionesStaticFurni = new Dictionary<int, int>(){
                    {1, 45453},
                    {2, 45463},
                    {3, 45473},
                    {4, 45483},
                    {5, 45493},
                    {6, 45503}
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

                // Only this failing branch resets RobandoSala and RoboSalaTiempo; the success
                // branches do not touch them.
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }

            if (Probabilidad >= (30) && Probabilidad <= 59)
            {
                Acciones = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash here is 200 to 3499, and checked makes an int overflow throw instead of
                // wrapping.
                CantidadRobada = new Random().Next(200, 3500);
                Usuario.GetHabbo().Credits = checked(Usuario.GetHabbo().Credits + CantidadRobada);
                Usuario.GetRoleplay().ActualizarCreditos();
                Robado = "$" + CantidadRobada;
            }
            else
            {
                // Next(1, 7) yields 1 to 6, the full key range, so the dictionary lookup always
                // finds an entry.
                CantidadRobada = Aleatorio.Next(1, OpcionesStaticFurni.Count + 1);

                EstructuraRobo FurniData = PlusEnvironment.GetGame().ObRobosAdministrador().RoboPorFurniOriginal(OpcionesStaticFurni[CantidadRobada]);
                // A missing record returns without any chat, whisper or history line.
                if (FurniData == null) return;

                ItemData furnidata = null;

                // When the item id is unknown to the item manager nothing is added to the
                // inventory, but the text below still names the loot.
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

                Acciones = "logra tomar un(a) " + FurniData.Nombre + " del museo";
                Robado = FurniData.Nombre + " (objeto historico/obra de arte)";
            }

            Juego.Chat(Usuario, "*" + Acciones + "*", 26);
            Usuario.SendWhisper("Lograste robar " + Robado, 1);
            // History text embeds the player's current room name.
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + Robado);
        }
    }
}
