/*
 * Runs a 30-second fishing session, counting down 1000 ms per Execute call. Each call requires the
 * player to be fishing, awake, seated, alive, not arrested without escape, within distance 1 of
 * furni 3530, holding a weapon named "cana" or "supercana", and riding neither a plane nor a car.
 * If any check fails, fishing stops and the effect is cleared. When the timer ends, one roll picks
 * a catch or a death, after which the fishing flag is cleared, the carried item is dropped and 5
 * achievement points are added. TiempoOriginal holds the seconds shown in the whispers sent every
 * 10 calls.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{    
    public class PescaTiempo : TiempoRol
    {
        public PescaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            this.TiempoRestante = 30000;
            // TiempoOriginal is the seconds count shown to the player, kept apart from
            // TiempoRestante, which is in milliseconds.
            this.TiempoOriginal = 30;
        }

        public override void Execute()
        {
            try
            {
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    if (this.Client.GetRoomUser() != null)
                    {
                        // The null check on ArmaEquipada in this condition must stay before the
                        // weapon-name check below, which dereferences it.
                        if (((!this.Client.GetRoleplay().Pescando || this.Client.GetHabbo().GetRoomUser().IsAsleep) || (!this.Client.GetRoleplay().DistanciaItem(this.Client.GetHabbo().CurrentRoom, 3530, 1) || this.Client.GetRoleplay().Arrestado && !this.Client.GetRoleplay().Fugado)) || (this.Client.GetRoleplay().Muerto || this.Client.GetRoleplay().ArmaEquipada == null || this.Client.GetRoleplay().AvionEquipado != null || this.Client.GetRoleplay().AutoEquipado != null) || !this.Client.GetRoomUser().Statusses.ContainsKey("sit"))
                        {
                            Juego.Chat(this.Client, "*dejo de pescar*", 3);
                            this.Client.GetRoleplay().Pescando = false;
                            // Effect 0 clears the fishing effect when fishing stops.
                            this.Client.GetRoomUser().ApplyEffect(0);
                            this.Finalizar();
                        }
                        else {
                            // Only the two fishing-rod weapons may be used. Any other equipped
                            // weapon stops fishing in the same way as the conditions above.
                            if (this.Client.GetRoleplay().ArmaEquipada.Arma != "cana" && this.Client.GetRoleplay().ArmaEquipada.Arma != "supercana")
                            {
                                Juego.Chat(this.Client, "*dejo de pescar*", 3);
                                this.Client.GetRoleplay().Pescando = false;
                                this.Client.GetRoomUser().ApplyEffect(0);
                                this.Finalizar();
                            }
                            else {
                                if (this.Client.GetRoleplay().DistanciaItem(this.Client.GetHabbo().CurrentRoom, 3530, 1))
                                {
                                    // Effect 0x132 is applied on every counting call, not only
                                    // once at the start.
                                    this.Client.GetRoomUser().ApplyEffect(0x132);
                                }
                                this.TiempoCuenta++;
                                this.TiempoRestante -= 1000;
                                if (this.TiempoRestante <= 0)
                                {
                                    // numero runs from 1 to 99, since Random.Next excludes 100.
                                    // The shark is rolled on 1 (1 in 99). Sardine covers 2 to 50,
                                    // trout 51 to 65, crab 66 to 75, octopus 76 to 80, lobster 81
                                    // to 90, and death 91 to 99.
                                    int numero = new Random().Next(1, 100);
                                    if (numero == 1 || numero == 100)
                                    {
                                        // Only the shark is announced to everyone; the common
                                        // catches are shown only in the player's own chat.
                                        PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " logro pescar un tiburon.");
                                        Juego.Chat(this.Client, "*termina de pescar y consigue un tiburon*", 6);
                                        this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Tiburon, 1);
                                    }
                                    else
                                    {
                                        if ((numero >= 2) && (numero <= 50))
                                        {
                                            this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Sardina, 1);
                                            Juego.Chat(this.Client, "*termino de pescar y obtiene una sardina*", 6);
                                        }
                                        else if ((numero >= 0x33) && (numero <= 0x41))
                                        {
                                            this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Trucha, 1);
                                            Juego.Chat(this.Client, "*termino de pescar y obtiene una trucha*", 6);
                                        }
                                        else if ((numero >= 0x42) && (numero <= 0x4b))
                                        {
                                            this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Cangrejo, 1);
                                            Juego.Chat(this.Client, "*termino de pescar y obtiene un Cangrejo*", 6);
                                        }
                                        else if ((numero >= 0x4c) && (numero <= 80))
                                        {
                                            this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Pulpo, 1);
                                            Juego.Chat(this.Client, "*termino de pescar y obtiene un pulpo*", 6);
                                        }
                                        else if ((numero >= 0x51) && (numero <= 90))
                                        {
                                            this.Client.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Langosta, 1);
                                            Juego.Chat(this.Client, "*termino de pescar y obtiene una langosta*", 6);
                                        }
                                        else
                                        {
                                            // The cause of death is drawn from 1 to 9: shark on 1
                                            // to 3, piranha on 4 to 7, and drowning on 8 or 9.
                                            int num2 = new Random().Next(1, 10);
                                            if ((num2 >= 1) && (num2 <= 3))
                                            {
                                                this.Client.GetRoleplay().CausaMuerte = "comido por un tiburon";
                                                Juego.Chat(this.Client, "*muere por que se lo comio un tiburon*", 7);
                                                PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere por que se lo comio un tiburoncin :c.");
                                            }
                                            else if ((num2 >= 4) && (num2 <= 7))
                                            {
                                                this.Client.GetRoleplay().CausaMuerte = "asesinado por una piraña";
                                                Juego.Chat(this.Client, "*muere asesinado por una piraña*", 7);
                                                PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere asesinado por una piraña.");
                                            }
                                            else
                                            {
                                                this.Client.GetRoleplay().CausaMuerte = "ahogado en el lago";
                                                Juego.Chat(this.Client, "*cae al lago y muere ahogado en el lago*", 7);
                                                PlusEnvironment.GetGame().GetClientManager().CNN(this.Client, true, this.Client.GetHabbo().Username + " muere ahogado en el lago.");
                                            }
                                            // Other actions end first, then any pet goes back to
                                            // the inventory, following the same death handling
                                            // used for mining.
                                            this.Client.GetRoleplay().TerminarAcciones();
                                            if (this.Client.GetHabbo().GetRoomUser().Mascota != null)
                                            {
                                                this.Client.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                                                this.Client.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                                                if ((this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo || this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando) || this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
                                                {
                                                    this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                                                    this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                                                    this.Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                                                }
                                                this.Client.GetHabbo().GetInventoryComponent().TryAddPet(this.Client.GetHabbo().GetRoomUser().Mascota.PetData);
                                                this.Client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(this.Client.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                                                this.Client.SendPacket(new PetInventoryComposer(this.Client.GetHabbo().GetInventoryComponent().GetPets()));
                                                // Mascota is cleared last, because the preceding
                                                // removal and inventory packet both read it.
                                                this.Client.GetHabbo().GetRoomUser().Mascota = null;
                                            }
                                            this.Client.GetRoleplay().Vida = 0;
                                            this.Client.GetRoleplay().Muerto = true;
                                            this.Client.GetHabbo().Effects().ApplyEffect(0);
                                            // If a paramedic is employed, the body stays lying in
                                            // the room and an ambulance timer starts; otherwise
                                            // the player goes straight to the hospital room.
                                            if ((Juego.EmpParamedico.Count >= 1) && (this.Client.GetHabbo().GetRoomUser() != null))
                                            {
                                                this.Client.GetHabbo().GetRoomUser().Frozen = true;
                                                this.Client.GetHabbo().GetRoomUser().CanWalk = false;
                                                this.Client.GetHabbo().GetRoomUser().ClearMovement(true);
                                                // An odd rotation is decreased to the even one below
                                                // before lying. Only the even path catches errors
                                                // from adding the status.
                                                if ((this.Client.GetHabbo().GetRoomUser().RotBody % 2) == 0)
                                                {
                                                    try
                                                    {
                                                        this.Client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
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
                                                // MuerteTiempo is set to one minute and the
                                                // ambulance timer gets 1000 as its time value.
                                                this.Client.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 0x3e8, false, new object[0]);
                                                PlusEnvironment.GetGame().GetClientManager().RadioHospital(this.Client, true, this.Client.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + this.Client.GetHabbo().CurrentRoomId);
                                            }
                                            else
                                            {
                                                this.Client.GetRoleplay().Paramedico = true;
                                                // Paramedico is set before the move so that the
                                                // player is seen as already handled on arrival.
                                                Juego.EnviarUsuario(this.Client, Juego.SalaHospital, "");
                                            }
                                            this.Client.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                                            this.Client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                                        }
                                    }
                                    // This block runs after every catch and after death, so one
                                    // roll always ends the session.
                                    this.Client.GetRoleplay().Pescando = false;
                                    // CarryItem(0) makes the user stop carrying any item when
                                    // fishing ends.
                                    this.Client.GetRoomUser().CarryItem(0);
                                    Plus.HabboHotel.Users.HabboStats stats2 = this.Client.GetHabbo().GetStats();
                                    stats2.AchievementPoints += 5;
                                    this.Finalizar();
                                }
                                else if (this.TiempoCuenta == 10)
                                {
                                    // TiempoOriginal drops by 10 every 10 calls: 30 becomes 20
                                    // after 10 s and 10 after 20 s. At 30 s the finish branch runs
                                    // instead, so "0" is never whispered.
                                    this.TiempoOriginal -= 10;                                    
                                    this.Client.SendWhisper("Te restan " + this.TiempoOriginal + " segundo(s) para terminar de pescar.", 1);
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
