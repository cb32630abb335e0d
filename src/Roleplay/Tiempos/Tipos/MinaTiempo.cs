/*
 * Runs a mining session whose length in minutes comes from the roleplay field MinaTiempo, counting
 * down 1000 ms per Execute call. Each call checks that the player is still mining, awake, within
 * distance 1 of the furni stored in MinaFurni, alive, and not arrested without having escaped.
 * Otherwise the session stops and all mining fields are cleared. When the countdown runs out, one
 * roll from 1 to 59 picks the reward: a ruby, money and gold, a diamond, a treasure, a crown, or
 * death. Every outcome, death included, then clears the mining state and adds 5 achievement
 * points.
 */
namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    using Plus.Communication.Packets.Outgoing.Inventory.Furni;
    using Plus.Communication.Packets.Outgoing.Inventory.Pets;
    using Plus.Communication.Packets.Outgoing.Inventory.Purse;
    using Plus.HabboHotel.GameClients;
    using Plus.HabboHotel.Items;
    using Plus.HabboHotel.Roleplay;
    using Plus.HabboHotel.Roleplay.Tiempos;
    using Plus.HabboHotel.Rooms;
    using Plus.HabboHotel.Users;
    using System;

    public class MinaTiempo : TiempoRol
    {
        public MinaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // GetRoleplay is dereferenced here, so the client must already have roleplay data when
            // the timer is built. For example, MinaTiempo = 3 gives 180000 ms, which is 180 calls.
            this.TiempoRestante = 60000 * this.Client.GetRoleplay().MinaTiempo;
        }

        public override void Execute()
        {
            try
            {
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    // Without a room user the call returns, leaving the timer alive with its
                    // countdown paused.
                    if (this.Client.GetRoomUser() != null)
                    {
                        // Any one of these conditions stops mining. The distance check uses the
                        // furni id saved in MinaFurni when mining began, so walking away from it
                        // ends the session.
                        if (((!this.Client.GetRoleplay().Minando || this.Client.GetHabbo().GetRoomUser().IsAsleep) || (!this.Client.GetRoleplay().DistanciaItem(this.Client.GetHabbo().CurrentRoom, this.Client.GetRoleplay().MinaFurni, 1) || this.Client.GetRoleplay().Arrestado && !this.Client.GetRoleplay().Fugado)) || this.Client.GetRoleplay().Muerto)
                        {
                            Juego.Chat(this.Client, "*dejo de minar*", 3);
                            this.Client.GetRoleplay().Minando = false;
                            // MinaFurni and MinaTiempo are zeroed together with Minando, so no
                            // stale target or minute count is left for the next session.
                            this.Client.GetRoleplay().MinaFurni = 0;
                            this.Client.GetRoleplay().MinaTiempo = 0;
                            this.Finalizar();
                        }
                        else
                        {
                            this.TiempoCuenta++;
                            this.TiempoRestante -= 0x3e8;
                            // The minute counter drops before the finish check, so the whisper
                            // further down reports the already reduced minutes.
                            if (this.TiempoCuenta == 60)
                            {
                                this.Client.GetRoleplay().MinaTiempo--;
                            }
                            if (this.TiempoRestante <= 0)
                            {
                                // Random.Next excludes its upper bound, so numero runs from 1 to
                                // 59. The ranges below cover 3, 11, 3, 3 and 3 of those values.
                                // The other 36 values (1, 16 to 21, 25, 26, 30 and 34 to 59) fall
                                // into the death branch.
                                int numero = new Random().Next(1, 60);
                                if ((numero >= 2) && (numero <= 4))
                                {
                                    // Rare finds are announced to everyone through the news
                                    // channel before the private chat line.
                                    PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " encontro un Ruby en la mina.");
                                    Juego.Chat(this.Client, "*termina de picar la mina y encuentra un rubi*", 6);
                                    Plus.HabboHotel.Items.ItemData data = null;
                                    // The furni reward is given only if the item definition
                                    // exists. The backpack ruby below is added even when that
                                    // lookup or the item creation fails.
                                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(445457, out data))
                                    {
                                        Item item = ItemFactory.CreateFuckItem(data, this.Client.GetHabbo(), "", "", 445457, 0, 0);
                                        if (item != null)
                                        {
                                            // The item is added to the inventory, then the client
                                            // is told about it in three steps: notify, add,
                                            // update. This lets the furni appear without a reload.
                                            this.Client.GetHabbo().GetInventoryComponent().TryAddItem(item);
                                            this.Client.SendPacket(new FurniListNotificationComposer(item.Id, 1));
                                            this.Client.SendPacket(new FurniListAddComposer(item));
                                            this.Client.SendPacket(new FurniListUpdateComposer());
                                        }
                                    }
                                    this.Client.GetRoleplay().AgregarObjeto(Plus.HabboHotel.Roleplay.Rol.ObjetoMochila.Rubi, 1);
                                }
                                else if ((numero >= 5) && (numero <= 15))
                                {
                                    // The cash amount runs from 200 to 9999 because the upper
                                    // bound is excluded.
                                    int item = new Random().Next(200, 0x2710);
                                    Plus.HabboHotel.Users.Habbo habbo = this.Client.GetHabbo();
                                    Plus.HabboHotel.Users.Habbo habbo3 = this.Client.GetHabbo();
                                    Plus.HabboHotel.Users.Habbo habbo5 = this.Client.GetHabbo();
                                    // The chained assignment sets Credits to the prior balance
                                    // plus the amount, and the next line sends the resulting total
                                    // to the client.
                                    habbo.Credits = habbo3.Credits = habbo5.Credits + item;
                                    this.Client.SendPacket(new CreditBalanceComposer(this.Client.GetHabbo().Credits));
                                    // Gold is added in a separate roll of 1 to 9 units,
                                    // independent of the cash amount.
                                    this.Client.GetRoleplay().AgregarObjeto(Plus.HabboHotel.Roleplay.Rol.ObjetoMochila.Oro, new Random().Next(1, 10));
                                    Juego.Chat(this.Client, "*termina de picar la mina y encuentra $" + item + " billetes*", 6);
                                }
                                else if ((numero >= 22) && (numero <= 24))
                                {
                                    PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " encontro un Diamante en la mina.");
                                    Juego.Chat(this.Client, "*termina de picar la mina y encuentra un diamante*", 6);
                                    Plus.HabboHotel.Items.ItemData data2 = null;
                                    // Same pattern as the ruby: the furni is added only if the
                                    // definition and item exist, while the backpack diamond is
                                    // always added.
                                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(9680, out data2))
                                    {
                                        Item item2 = ItemFactory.CreateFuckItem(data2, this.Client.GetHabbo(), "", "", 9680, 0, 0);
                                        if (item2 != null)
                                        {
                                            this.Client.GetHabbo().GetInventoryComponent().TryAddItem(item2);
                                            this.Client.SendPacket(new FurniListNotificationComposer(item2.Id, 1));
                                            this.Client.SendPacket(new FurniListAddComposer(item2));
                                            this.Client.SendPacket(new FurniListUpdateComposer());
                                        }
                                    }
                                    this.Client.GetRoleplay().AgregarObjeto(Plus.HabboHotel.Roleplay.Rol.ObjetoMochila.Diamante, 1);
                                }
                                else if ((numero >= 0x1b) && (numero <= 0x1d))
                                {
                                    PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " encontro un Tesoro en la mina.");
                                    Juego.Chat(this.Client, "*termina de picar la mina y encuentra un tesoro*", 6);
                                    Plus.HabboHotel.Items.ItemData data3 = null;
                                    // The treasure gives only the furni item and adds nothing to
                                    // the backpack.
                                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(1000000010, out data3))
                                    {
                                        Item item3 = ItemFactory.CreateFuckItem(data3, this.Client.GetHabbo(), "", "", 1000000010, 0, 0);
                                        if (item3 != null)
                                        {
                                            this.Client.GetHabbo().GetInventoryComponent().TryAddItem(item3);
                                            this.Client.SendPacket(new FurniListNotificationComposer(item3.Id, 1));
                                            this.Client.SendPacket(new FurniListAddComposer(item3));
                                            this.Client.SendPacket(new FurniListUpdateComposer());
                                        }
                                    }
                                }
                                else if ((numero >= 0x1f) && (numero <= 0x21))
                                {
                                    PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " encontro una Corona de Oro en la mina.");
                                    Juego.Chat(this.Client, "*termina de picar la mina y encuentra una corona*", 6);
                                    Plus.HabboHotel.Items.ItemData data4 = null;
                                    // The crown, like the treasure, gives only the furni item.
                                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(0x13b5, out data4))
                                    {
                                        Item item4 = ItemFactory.CreateFuckItem(data4, this.Client.GetHabbo(), "", "", 0x13b5, 0, 0);
                                        if (item4 != null)
                                        {
                                            this.Client.GetHabbo().GetInventoryComponent().TryAddItem(item4);
                                            this.Client.SendPacket(new FurniListNotificationComposer(item4.Id, 1));
                                            this.Client.SendPacket(new FurniListAddComposer(item4));
                                            this.Client.SendPacket(new FurniListUpdateComposer());
                                        }
                                    }
                                }
                                else
                                {
                                    // Picks the cause of death that is stored, shown in chat and
                                    // announced in the news.
                                    int num2 = new Random().Next(1, 3);
                                    if (num2 == 1)
                                    {
                                        this.Client.GetRoleplay().CausaMuerte = "una intoxicación en la mina";
                                        Juego.Chat(this.Client, "*muere a causa de una intoxicacion*", 7);
                                        PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere en la mina a causa de una intoxicacion.");
                                    }
                                    else if (num2 == 2)
                                    {
                                        this.Client.GetRoleplay().CausaMuerte = "una explosión en la mina";
                                        Juego.Chat(this.Client, "*muere a causa de una explosión*", 7);
                                        PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere en la mina a causa de una explosión.");
                                    }
                                    else
                                    {
                                        this.Client.GetRoleplay().CausaMuerte = "un derrumbe en la mina";
                                        Juego.Chat(this.Client, "*muere a causa de un derrumbe*", 7);
                                        PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere en la mina a causa de un derrumbe.");
                                    }
                                    // Other running actions are ended before death is applied, so
                                    // no other activity continues on a dead player.
                                    this.Client.GetRoleplay().TerminarAcciones();
                                    // A pet in the room is returned to the inventory first: its
                                    // room placement is cleared, any walk, attack or target is
                                    // dropped, the bot is removed from the room, and the client's
                                    // pet list is refreshed.
                                    if (this.Client.GetHabbo().GetRoomUser().Mascota != null)
                                    {
                                        this.Client.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                                        this.Client.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                                        if (((this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo || this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando) || this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null))
                                        {
                                            this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                                            this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                                            this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                                        }
                                        this.Client.GetHabbo().GetInventoryComponent().TryAddPet(this.Client.GetHabbo().GetRoomUser().Mascota.PetData);
                                        this.Client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(this.Client.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                                        this.Client.SendPacket(new PetInventoryComposer(this.Client.GetHabbo().GetInventoryComponent().GetPets()));
                                        // The link to the pet is cleared only after the bot has
                                        // been removed and the list sent, because those steps read
                                        // Mascota.
                                        this.Client.GetHabbo().GetRoomUser().Mascota = null;
                                    }
                                    this.Client.GetRoleplay().Vida = 0;
                                    this.Client.GetRoleplay().Muerto = true;
                                    this.Client.GetHabbo().Effects().ApplyEffect(0);
                                    // With at least one paramedic employed, the body stays in the
                                    // room and waits for an ambulance. Otherwise the player is
                                    // sent straight to the hospital room.
                                    if ((Juego.EmpParamedico.Count >= 1) && (this.Client.GetHabbo().GetRoomUser() != null))
                                    {
                                        this.Client.GetHabbo().GetRoomUser().Frozen = true;
                                        this.Client.GetHabbo().GetRoomUser().CanWalk = false;
                                        this.Client.GetHabbo().GetRoomUser().ClearMovement(true);
                                        // An odd body rotation is decreased by one before lying
                                        // down, so the lay status is always applied at an even
                                        // rotation. For example, rotation 3 becomes 2.
                                        if ((this.Client.GetHabbo().GetRoomUser().RotBody % 2) == 0)
                                        {
                                            try
                                            {
                                                // On the even-rotation path, a failure while adding
                                                // the lay status (for example if the key is already
                                                // present) is caught here, so the rest of the death
                                                // handling still runs.
                                                this.Client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                                // The avatar is lowered by 0.35 while lying. The
                                                // odd-rotation path below has no such guard, so an
                                                // error there reaches the outer catch and only ends
                                                // the timer.
                                                this.Client.GetHabbo().GetRoomUser().Z -= 0.35;
                                                this.Client.GetHabbo().GetRoomUser().isLying = true;
                                                this.Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else
                                        {
                                            this.Client.GetHabbo().GetRoomUser().RotBody--;
                                            this.Client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                            this.Client.GetHabbo().GetRoomUser().Z -= 0.35;
                                            this.Client.GetHabbo().GetRoomUser().isLying = true;
                                            this.Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                        }
                                        this.Client.GetRoleplay().MuerteTiempo = 1;
                                        // An "ambulancia" timer is started with 1000, and
                                        // MuerteTiempo is set to 1 minute for the death countdown.
                                        this.Client.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 0x3e8, false, new object[0]);
                                        PlusEnvironment.GetGame().GetClientManager().RadioHospital(this.Client, true, this.Client.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + this.Client.GetHabbo().CurrentRoomId);
                                    }
                                    else
                                    {
                                        // Paramedico marks the player as already handled when sent
                                        // directly to the hospital.
                                        this.Client.GetRoleplay().Paramedico = true;
                                        Juego.EnviarUsuario(this.Client, Juego.SalaHospital, "");
                                    }
                                    // The death is counted both in the lifetime statistics and in
                                    // the weekly statistics.
                                    this.Client.GetRoleplay().AgregarEstadistica(Plus.HabboHotel.Roleplay.Rol.TipoEstadistica.Muertes, 1);
                                    this.Client.GetRoleplay().AgregarSemanal(Plus.HabboHotel.Roleplay.Rol.TipoSemanales.Muertes, 1);
                                }
                                // This reset runs after every reward branch and after death, so
                                // one roll always ends the session.
                                this.Client.GetRoleplay().Minando = false;
                                this.Client.GetRoleplay().MinaFurni = 0;
                                this.Client.GetRoleplay().MinaTiempo = 0;
                                Plus.HabboHotel.Users.HabboStats stats2 = this.Client.GetHabbo().GetStats();
                                stats2.AchievementPoints += 5;
                                this.Finalizar();
                            }
                            else
                            {
                                if (this.TiempoCuenta == 60)
                                {
                                    // MinaTiempo was reduced just above, so for a 3-minute session
                                    // the first whisper says 2 minutes.
                                    this.Client.SendWhisper("Te restan " + this.Client.GetRoleplay().MinaTiempo + " minuto(s) para terminar de minar.", 1);
                                    this.TiempoCuenta = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    this.Finalizar();
                }
            }
            catch (Exception)
            {
                this.Finalizar();
            }
        }
    }
}
