/*
 * Handles the chat command that unloads a truck loaded by CargarComando. It uses the same company
 * gate and a 15 cooldown, then requires a loaded truck and looks the stored load up again. Only in
 * the load's delivery room does it pay a random bonus and, on a two-in-ten roll, the load's fixed
 * credits, duckets, diamonds and furni. Afterwards the load fields on the roleplay state are
 * cleared, whether or not the load was found. That means the truck has to be reloaded before the
 * next delivery.
 */
using System;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class DescargarComando : IChatCommand
    {
        public string PermissionRequired { get { return "comando_empresas_descargar"; } }
        public string Parameters { get { return ""; } }

        public string Description { get { return "Descargar camion de valores."; } }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // This is the same silent gate as loading: without the company right or a company, the
            // command does nothing.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            // Only holders of the right, or on-shift 'valores' employees, reach the unloading
            // logic; others get no reply.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "valores") && Session.GetRoleplay().Trabajando))
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("descargar_valores"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("descargar_valores", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["descargar_valores"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["descargar_valores"] + "/15]", 1);
                    return;
                }
                else if (!Session.GetRoleplay().CamionValores || !Session.GetRoleplay().CamionCarga || Session.GetRoleplay().ValoresCarga < 1)
                {
                    Session.SendWhisper("No estas en el camion de valores o no esta cargado.");
                    return;
                }
                else
                {
                    EstructuraCarga Carga = PlusEnvironment.GetGame().ObCargasAdministrador().ObtenerCarga(Session.GetRoleplay().ValoresCarga);
                    Random Random = new Random();
                    // Next(0, 10) yields 0 to 9, and this one roll is shared by every reward
                    // below. So credits, duckets, diamonds and furni are all granted together when
                    // Chance is 8 or 9 (two in ten), or none of them are.
                    int Chance = Random.Next(0, 10);
                    if (Carga != null)
                    {
                        // A wrong room returns before the state is cleared and before the cooldown
                        // is set. The player keeps the load and can retry at once in the right
                        // room.
                        if (Carga.SalaEntrega != Room.Id)
                        {
                            Session.SendWhisper("Esta no es la sala de entrega, tu destino es la " + Carga.SalaEntrega);
                            return;
                        }
                        else
                        {
                            // The bonus range grows with the level: level 2 gives 500 to 3999.
                            // Next throws ArgumentOutOfRangeException when the upper bound is
                            // below 500, which happens for a level of 0 or less.
                            int Creds = Random.Next(500, 2000 * Carga.Nivel);
                            // Each fixed reward is skipped when its amount is 0, and the client is
                            // sent the new balance after each change.
                            if (Carga.Creditos > 0)
                            {
                                if (Chance >= 8)
                                {
                                    Session.GetHabbo().Credits += Carga.Creditos;
                                    Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));
                                }
                            }

                            if (Carga.Duckets > 0)
                            {
                                if (Chance >= 8)
                                {
                                    Session.GetHabbo().Duckets += Carga.Duckets;
                                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Duckets, Carga.Duckets));
                                }
                            }

                            if (Carga.Diamantes > 0)
                            {
                                if (Chance >= 8)
                                {
                                    Session.GetHabbo().Diamonds += Carga.Diamantes;
                                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Diamonds, Carga.Diamantes, 5));
                                }
                            }

                            // Carga.Furni is used both as the definition to look up and as the
                            // base item passed to CreateSingleItem. If the definition is missing
                            // or creation returns null, the furni is skipped without a message.
                            if (Carga.Furni > 0)
                            {
                                if (Chance >= 8)
                                {
                                    ItemData Data = null;
                                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(Carga.Furni, out Data))
                                    {
                                        Item Item = ItemFactory.CreateSingleItem(Data, Session.GetHabbo(), "", "", Carga.Furni, 0, 0);
                                        if (Item != null)
                                        {
                                            Session.GetHabbo().GetInventoryComponent().TryAddItem(Item);
                                            Session.SendPacket(new FurniListNotificationComposer(Item.Id, 1));
                                            Session.SendPacket(new FurniListAddComposer(Item));
                                            Session.SendPacket(new FurniListUpdateComposer());
                                        }
                                    }
                                }
                            }

                            Juego.Chat(Session, "*llego a su destino y descargo " + Carga.CargaNombre + " (carga nivel " + Carga.Nivel + ")*", ChatColor.Red);
                            // Within this branch the cash bonus below is always paid, while the
                            // extra rewards depend on the roll.
                            Session.SendWhisper("La empresa encargada del pedido te dio un bonus de $" + Creds + " y posiblemente algo más.");

                            PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, ("La camioneta de valores llega a su destino con su carga de " + Carga.CargaNombre + "."));

                            // Creds is added after the fixed rewards, regardless of Chance, and
                            // ActualizarCreditos runs once the credits have changed.
                            Session.GetHabbo().Credits += Creds;
                            Session.GetRoleplay().ActualizarCreditos();
                        }
                    }
                    else
                    {
                        Juego.Chat(Session, "*mientras iba a descargar el camion, se dio cuenta que estaba vacio*", ChatColor.Orange);
                        Session.SendWhisper("Llegaste sin carga.");
                    }

                    // This is reached both after a delivery and when the stored load no longer
                    // resolves, so an empty truck is also reset.
                    Session.GetRoleplay().CamionCarga = false;
                    Session.GetRoleplay().ValoresTiempo = 0;
                    Session.GetRoleplay().ValoresCarga = 0;

                    // The 15 cooldown is armed only on these paths, not on the earlier rejections.
                    Session.GetRoleplay().MultiplesColisiones["descargar_valores"] = 15;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }
    }
}
