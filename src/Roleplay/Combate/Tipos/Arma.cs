/*
 * Resolves one firearm shot in the roleplay combat system, either against another player (Execute)
 * or against a pet (ExecuteBot). Execute first checks the shooter's energy and loaded rounds, then
 * validates the target. It applies the hit to the first layer that fits, in a fixed order:
 * aircraft, patrol or SWAT vehicle protection, cash-truck protection, equipped car armour, body
 * protection, and finally health. Running out of health leads into the death path. Both methods
 * build the chat line in a StringBuilder and read and change state on the players' GetRoleplay()
 * objects. Every hit or miss on a valid target ends by removing one loaded round and the weapon's
 * energy cost.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;

using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Roleplay.Armas;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Roleplay.Combate.Tipos
{
/// <summary>
/// Combat type for ranged weapons; it works on the shooter's ArmaEquipada, so callers must only use
/// it when a weapon is equipped.
/// </summary>
internal class Arma : ICombate
{
	/// <summary>
	/// Usuario is the shooter and Objetivo the target player. If Objetivo is null, the method
	/// returns after the energy and ammo checks without spending a round or energy.
	/// </summary>
	public void Execute(GameClient Usuario, GameClient Objetivo, Room Sala)
	{
		Random random = new Random();
		StringBuilder stringBuilder = new StringBuilder();
		RoomUser roomUser = null;
		RoomUser roomUser2 = null;
		// Passed as the last argument of the final Juego.Chat call; it stays 3 unless the target
		// dies, in which case it becomes 10.
		int num = 3;
		roomUser = Sala.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);
		// Energy is checked before ammo, so a shooter low on energy is told about energy even when
		// the magazine is also empty.
		if (Usuario.GetRoleplay().Energia < Usuario.GetRoleplay().ArmaEquipada.Energia)
		{
			Usuario.SendWhisper("No tienes la energia suficiente para disparar el arma.", 1);
			return;
		}
		if (Usuario.GetRoleplay().ArmaEquipada.BalasCartucho < 1)
		{
			// With Recargar set, an empty magazine passes control to the "recargar" combat type
			// instead of firing. No round or energy is spent on this call either way.
			if (Usuario.GetRoleplay().Recargar)
			{
				AdmCombate.TipoCombate("recargar").Execute(Usuario, null, Sala);
			}
			else
			{
				Usuario.SendWhisper("El arma necesita ser recargada.", 0);
			}
			return;
		}
		// Random.Next excludes its upper bound, so damage ranges from DanMinimo to DanMaximo minus
		// one. For example, 5 and 10 give 5 to 9.
		int bal_golpe = random.Next(Usuario.GetRoleplay().ArmaEquipada.DanMinimo, Usuario.GetRoleplay().ArmaEquipada.DanMaximo);
		// Arithmetic in this block is checked, so any int overflow while subtracting damage,
		// energy or rounds throws OverflowException instead of wrapping.
		checked
		{
			if (Objetivo != null)
			{
				// The target must be in the shooter's room and must not be dead, arrested or
				// frozen. Otherwise nothing is spent.
				if (Objetivo.GetHabbo().CurrentRoomId != Usuario.GetHabbo().CurrentRoomId || Objetivo.GetRoleplay().Muerto || Objetivo.GetRoleplay().Arrestado || Objetivo.GetHabbo().GetRoomUser().Frozen)
				{
					Usuario.SendWhisper("No se encontro el usuario o no puedes dispararle en estos momentos.", 1);
					return;
				}
				// On-duty holders of the "paramedico", "transito" or "bombero" job permissions
				// cannot be shot.
				if (Objetivo.GetRoleplay().Trabajando && (Juego.EmpleoPermiso(Objetivo, "paramedico") || Juego.EmpleoPermiso(Objetivo, "transito") || Juego.EmpleoPermiso(Objetivo, "bombero")))
				{
					Usuario.SendWhisper("No puedes atacar a un paramedico ni oficial de transito.", 1);
					return;
				}
				roomUser2 = Sala.GetRoomUserManager().GetRoomUserByHabbo(Objetivo.GetHabbo().Id);
				// Both room users must resolve in Sala and must differ, which stops a player from
				// shooting themselves.
				if (roomUser == null || roomUser2 == null || roomUser2 == roomUser)
				{
					Usuario.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
					return;
				}
				if (Objetivo.GetHabbo().GetRoomUser().Frozen || Objetivo.GetRoleplay().Arrestado || Objetivo.GetRoleplay().Muerto)
				{
					Usuario.SendWhisper("No puedes dispararle a el usuario actualmente.", 1);
					return;
				}
				// Away (asleep) targets are refused before range is measured, so no round is used.
				if (Objetivo.GetHabbo().GetRoomUser().IsAsleep)
				{
					Usuario.SendWhisper("Esta ausente, espera a que vuelva.", 1);
					return;
				}
				Point Point_1 = new Point(Usuario.GetHabbo().GetRoomUser().Coordinate.X, Usuario.GetHabbo().GetRoomUser().Coordinate.Y);
				Point Point_2 = new Point(Objetivo.GetHabbo().GetRoomUser().Coordinate.X, Objetivo.GetHabbo().GetRoomUser().Coordinate.Y);
				double distanceBetweenPoints2D = Juego.GetDistanceBetweenPoints2D(Point_1, Point_2);
				// Out of range counts as a miss, but it still falls through to the shared round
				// and energy deduction below.
				if (distanceBetweenPoints2D > Usuario.GetRoleplay().ArmaEquipada.RangoGolpe)
				{
					Juego.Chat(Usuario, "*le disparo a " + Objetivo.GetHabbo().Username + " pero fallo*", 3);
				}
				else if (Usuario.GetRoleplay().ArmaEquipada.Arma == "rpg")
				{
					if (Objetivo.GetRoleplay().Volando || Objetivo.GetRoleplay().AvionEquipado != null)
					{
						Juego.Chat(Usuario, "*dispara su rpg hacia " + Objetivo.GetHabbo().Username + " derrumbando su avion*", 3);
						// Downing the plane clears both flight flags and the avatar effect, but
						// the target's health is left unchanged.
						Objetivo.GetRoleplay().AvionEquipado = null;
						Objetivo.GetRoleplay().Volando = false;
						Objetivo.GetHabbo().GetRoomUser().ApplyEffect(0);
						// Sound events are sent from a new thread after 1.5 s, so Execute does not
						// wait for the delay.
						new Thread(() =>
						{
							Thread.Sleep(1500);
							if (Usuario.GetRoleplay().SocketsSonido)
							{
								WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Usuario, "exp_avion"), Usuario.GetHabbo().Id);
							}
							if (Objetivo.GetRoleplay().SocketsSonido)
							{
								WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Objetivo, "exp_avion"), Objetivo.GetHabbo().Id);
							}
						}).Start();
					}
					else
					{
						// An rpg shot at a target on the ground deals no damage; it only posts a
						// chat line and an impact sound.
						Juego.Chat(Usuario, "*disparo su rpg hacia " + Objetivo.GetHabbo().Username + " pero el misil no llego*", 5);
						new Thread(() =>
						{
							Thread.Sleep(1500);
							if (Usuario.GetRoleplay().SocketsSonido)
							{
								WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Usuario, "impacto_rpg"), Usuario.GetHabbo().Id);
							}
							if (Objetivo.GetRoleplay().SocketsSonido)
							{
								WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Objetivo, "impacto_rpg"), Objetivo.GetHabbo().Id);
							}
						}).Start();
					}
				}
				else
				{
					// Start of the chat line; each branch below appends its ending and closing
					// asterisk.
					stringBuilder.Append("*disparo su " + Usuario.GetRoleplay().ArmaEquipada.Arma + " contra " + Objetivo.GetHabbo().Username);
					// Bullets never reach a flying target or one with a plane equipped; the round
					// is still spent.
					if (Objetivo.GetRoleplay().Volando || Objetivo.GetRoleplay().AvionEquipado != null)
					{
						stringBuilder.Append(", pero la bala no llego*");
					}
					else if ((Objetivo.GetRoleplay().Patrulla || Objetivo.GetRoleplay().CamionSwat) && Objetivo.GetRoleplay().ProteccionAuto > 0 && Objetivo.GetRoleplay().AutoEquipado == null)
					{
						// A remaining value below 1 breaks the layer. For example, protection 20
						// and a hit of 20 gives 0, which takes the vehicle away; a hit of 12
						// leaves 8.
						if (Objetivo.GetRoleplay().ProteccionAuto - bal_golpe < 1)
						{
							Objetivo.GetRoleplay().ProteccionAuto = 0;
							stringBuilder.Append(", dejandolo sin auto*");
							NivelesRol.darExperiencia(Usuario, 10);
							Objetivo.GetRoleplay().Patrulla = false;
							Objetivo.GetRoleplay().CamionSwat = false;
							// Losing the vehicle also turns off fast walking that the vehicle had
							// given.
							Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
							Usuario.GetHabbo().GetStats().AchievementPoints += 5;
						}
						else
						{
							Rol roleplay = Objetivo.GetRoleplay();
							roleplay.ProteccionAuto -= bal_golpe;
							stringBuilder.Append(", causando " + bal_golpe + " de daño al auto (" + Objetivo.GetRoleplay().ProteccionAuto + ")*");
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}
					else if (Objetivo.GetRoleplay().CamionValores && Objetivo.GetRoleplay().ProteccionAuto > 0)
					{
						if (Objetivo.GetRoleplay().ProteccionAuto - bal_golpe < 1)
						{
							EstructuraCarga estructuraCarga = PlusEnvironment.GetGame().ObCargasAdministrador().ObtenerCarga(Objetivo.GetRoleplay().ValoresCarga);
							// If the cargo id does not resolve, no rewards are given, but the
							// truck state below is still reset.
							if (estructuraCarga != null)
							{
								// Each currency is added only when positive, and the client is
								// sent the matching balance packet.
								if (estructuraCarga.Creditos > 0)
								{
									Usuario.GetHabbo().Credits += estructuraCarga.Creditos;
									Usuario.SendPacket(new CreditBalanceComposer(Usuario.GetHabbo().Credits));
								}
								if (estructuraCarga.Duckets > 0)
								{
									Usuario.GetHabbo().Duckets = Usuario.GetHabbo().Duckets + estructuraCarga.Duckets;
									Usuario.SendPacket(new HabboActivityPointNotificationComposer(Usuario.GetHabbo().Duckets, estructuraCarga.Duckets, 0));
								}
								if (estructuraCarga.Diamantes > 0)
								{
									Usuario.GetHabbo().Diamonds += estructuraCarga.Diamantes;
									Usuario.SendPacket(new HabboActivityPointNotificationComposer(Usuario.GetHabbo().Diamonds, estructuraCarga.Diamantes, 5));
								}
								// The furni reward is only created when the id maps to known
								// ItemData. It is added to the inventory and announced to the
								// client with three packets.
								if (estructuraCarga.Furni > 0 && PlusEnvironment.GetGame().GetItemManager().GetItem(estructuraCarga.Furni, out ItemData Item))
								{
									Plus.HabboHotel.Items.Item item = ItemFactory.CreateSingleItem(Item, Usuario.GetHabbo(), "", "", estructuraCarga.Furni, 0, 0);
									if (item != null)
									{
										Usuario.GetHabbo().GetInventoryComponent().TryAddItem(item);
										Usuario.SendPacket(new FurniListNotificationComposer(item.Id, 1));
										Usuario.SendPacket(new FurniListAddComposer(item));
										Usuario.SendPacket(new FurniListUpdateComposer());
									}
								}
								Juego.Chat(Usuario, "*logro robar el camion de valores y tomo la carga de " + estructuraCarga.CargaNombre + "*", 7);
								Usuario.SendWhisper("Tomaste " + estructuraCarga.Creditos + " billetes, " + estructuraCarga.Duckets + " duckets y " + estructuraCarga.Diamantes + " del robo.", 0);
								// Announces the robbery to other clients through the client
								// manager's CNN broadcast.
								PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, blnActive: true, "El camion de valores que transportaba " + estructuraCarga.CargaNombre + " acaba de ser robado por " + Usuario.GetHabbo().Username + ".");
							}
							// Clears every truck field so the target is no longer treated as
							// driving the cash truck.
							Objetivo.GetRoleplay().ProteccionAuto = 0;
							Objetivo.GetRoleplay().CamionValores = false;
							Objetivo.GetRoleplay().CamionCarga = false;
							Objetivo.GetRoleplay().ValoresTiempo = 0;
							Objetivo.GetRoleplay().ValoresCarga = 0;
							Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
							// Puts back the effect of the target's own weapon, or clears the
							// effect if none is equipped.
							if (Objetivo.GetRoleplay().ArmaEquipada != null)
							{
								roomUser2.ApplyEffect(Objetivo.GetRoleplay().ArmaEquipada.Efecto);
							}
							else
							{
								roomUser2.ApplyEffect(0);
							}
							Objetivo.SendWhisper("Perdiste la carga.", 0);
							stringBuilder.Append(", destrozando el camion de valores*");
							NivelesRol.darExperiencia(Usuario, 20);
						}
						else
						{
							Rol roleplay2 = Objetivo.GetRoleplay();
							roleplay2.ProteccionAuto -= bal_golpe;
							stringBuilder.Append(", causando " + bal_golpe + " de daño al camion de valores (" + Objetivo.GetRoleplay().ProteccionAuto + ")*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}
					else if (Objetivo.GetRoleplay().AutoEquipado != null)
					{
						// Car armour: when Blindaje would drop below 1, the car loses 10 Estado,
						// its armour is zeroed and it is saved.
						if (Objetivo.GetRoleplay().AutoEquipado.Blindaje - bal_golpe < 1)
						{
							RolAutos autoEquipado = Objetivo.GetRoleplay().AutoEquipado;
							autoEquipado.Estado -= 10;
							Objetivo.GetRoleplay().AutoEquipado.Blindaje = 0;
							stringBuilder.Append(", dejandolo sin auto*");
							NivelesRol.darExperiencia(Usuario, 10);
							Objetivo.GetRoleplay().GuardarAutos(Objetivo.GetRoleplay().AutoEquipado);
							Usuario.GetHabbo().GetStats().AchievementPoints += 5;
							// All speed tiers from the car are switched off before the car is
							// parked.
							roomUser2.FastWalking = false;
							roomUser2.SuperFastWalking = false;
							roomUser2.MegaFastWalking = false;
							roomUser2.SuperMegaFastWalking = false;
							if (Objetivo.GetRoleplay().ArmaEquipada != null)
							{
								roomUser2.ApplyEffect(Objetivo.GetRoleplay().ArmaEquipada.Efecto);
							}
							else
							{
								roomUser2.ApplyEffect(0);
							}
							// Rooms whose description contains "ciudad" park with the Ciudad flag;
							// other rooms use the default parking.
							if (Objetivo.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
							{
								Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "", Ciudad: true);
							}
							else
							{
								Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "");
							}
						}
						else
						{
							RolAutos autoEquipado = Objetivo.GetRoleplay().AutoEquipado;
							autoEquipado.Blindaje -= bal_golpe;
							stringBuilder.Append(", causando " + bal_golpe + " de daño al auto (" + Objetivo.GetRoleplay().AutoEquipado.Blindaje + ")*");
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}
					else if (Objetivo.GetRoleplay().Proteccion > 0)
					{
						// Body protection absorbs the whole hit; any overflow past 0 is not
						// carried over to health.
						if (Objetivo.GetRoleplay().Proteccion - bal_golpe < 1)
						{
							Objetivo.GetRoleplay().Proteccion = 0;
							stringBuilder.Append(", dejandolo sin proteccion*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
							Usuario.GetHabbo().GetStats().AchievementPoints += 3;
						}
						else
						{
							Rol roleplay3 = Objetivo.GetRoleplay();
							roleplay3.Proteccion -= bal_golpe;
							stringBuilder.Append(", causando " + bal_golpe + " de daño a su proteccion (" + Objetivo.GetRoleplay().Proteccion + ")*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}
					else if (Objetivo.GetRoleplay().Vida - bal_golpe < 1)
					{
						if (Objetivo.GetRoleplay().Evento == null)
						{
							if (Objetivo.GetRoleplay().ArmaEquipada != null)
							{
								// Next(1, 10) gives 1 to 9, so the num2 >= 9 test passes only on
								// 9, a 1-in-9 chance.
								int num2 = new Random().Next(1, 10);
								// The shooter takes the target's weapon only if they don't already
								// own that ArmaId and the weapon is not "paralizadora".
								if (!Usuario.GetRoleplay().MisArmas.ContainsKey(Objetivo.GetRoleplay().ArmaEquipada.ArmaId) && num2 >= 9 && Objetivo.GetRoleplay().ArmaEquipada.Arma != "paralizadora")
								{
									EstructuraArma estructuraArma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Objetivo.GetRoleplay().ArmaEquipada.Arma);
									Juego.Chat(Usuario, "*recoge la " + estructuraArma.Arma + " que dejo tirada " + Objetivo.GetHabbo().Username + " al morir*", 10);
									// The weapon row is deleted from the target's database record
									// before it moves to the shooter in memory.
									using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
									{
										dbClient.SetQuery("DELETE FROM rol_usuarios_armas WHERE usuario_id = @usuarioid AND arma_id = @armaid");
										dbClient.AddParameter("armaid", estructuraArma.Id);
										dbClient.AddParameter("usuarioid", Objetivo.GetHabbo().Id);
										dbClient.RunQuery();
									}
									Objetivo.GetRoleplay().ArmaEquipada = null;
									Objetivo.GetRoleplay().MisArmas.Remove(estructuraArma.Id);
									Usuario.GetRoleplay().AgregarArma(estructuraArma, true);
								}
								else if (Objetivo.GetRoleplay().ArmaEquipada.Rango && Objetivo.GetRoleplay().ArmaEquipada.BalasInv >= 5)
								{
									if (Usuario.GetRoleplay().MisArmas.ContainsKey(Objetivo.GetRoleplay().ArmaEquipada.ArmaId))
									{
										// BalasInv / 2 is integer division done before the
										// conversion to double. For example, 9 rounds gives 4, and
										// Next(0, 4) then takes 0 to 3 rounds.
										double dbl_rdm_2 = Objetivo.GetRoleplay().ArmaEquipada.BalasInv / 2;
										int int_rdm = new Random().Next(0, Convert.ToInt32(dbl_rdm_2));
										// When the shooter holds the same weapon, the rounds go to
										// the equipped copy. Otherwise they go to the owned copy,
										// which is saved straight away.
										if (Usuario.GetRoleplay().ArmaEquipada.Arma == Objetivo.GetRoleplay().ArmaEquipada.Arma)
										{
											RolArmas armaEquipada = Usuario.GetRoleplay().ArmaEquipada;
											armaEquipada.BalasInv += int_rdm;
										}
										else
										{
											RolArmas rolArmas = Usuario.GetRoleplay().MisArmas[Objetivo.GetRoleplay().ArmaEquipada.ArmaId];
											rolArmas.BalasInv += int_rdm;
											Usuario.GetRoleplay().GuardarArmas(Usuario.GetRoleplay().MisArmas[Objetivo.GetRoleplay().ArmaEquipada.ArmaId]);
										}
										RolArmas armaEquipada2 = Objetivo.GetRoleplay().ArmaEquipada;
										armaEquipada2.BalasInv -= int_rdm;
										Juego.Chat(Usuario, "*recoge " + int_rdm + " balas de los cartuchos que dejo tirados " + Objetivo.GetHabbo().Username + " al morir*", 10);
										// The target's weapon is saved with its reduced rounds,
										// then unequipped.
										Objetivo.GetRoleplay().GuardarArmas(Objetivo.GetRoleplay().ArmaEquipada);
										Objetivo.GetRoleplay().ArmaEquipada = null;
									}
								}
								else
								{
									// In any other case the target's weapon is saved and
									// unequipped with no loot.
									Objetivo.GetRoleplay().GuardarArmas(Objetivo.GetRoleplay().ArmaEquipada);
									Objetivo.GetRoleplay().ArmaEquipada = null;
								}
							}
							// Ends the target's running actions before the bounty, pet and theft
							// handling.
							Objetivo.GetRoleplay().TerminarAcciones();
							if (Objetivo.GetRoleplay().Recompensa)
							{
								Objetivo.GetRoleplay().DarRecompensa(Usuario);
							}
							// A pet following the dead target is sent back to their inventory. It
							// is taken out of the room and its walk or attack state is cleared.
							if (Objetivo.GetHabbo().GetRoomUser().Mascota != null)
							{
								Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
								Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
								if (Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Paseo || Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Atacando || Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
								{
									Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
									Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
									Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
								}
								Objetivo.GetHabbo().GetInventoryComponent().TryAddPet(Objetivo.GetHabbo().GetRoomUser().Mascota.PetData);
								Objetivo.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Objetivo.GetHabbo().GetRoomUser().Mascota.VirtualId, InGame: false);
								Objetivo.SendPacket(new PetInventoryComposer(Objetivo.GetHabbo().GetInventoryComponent().GetPets()));
								Objetivo.GetHabbo().GetRoomUser().Mascota = null;
							}
							// The shooter robs the dead target before health is set to exactly 0
							// and the death flag is raised.
							Usuario.GetRoleplay().RobarUsuario(Objetivo);
							Objetivo.GetRoleplay().Vida = 0;
							Objetivo.GetRoleplay().Muerto = true;
							Objetivo.GetHabbo().Effects().ApplyEffect(0);
							// When at least one paramedic is listed, the body stays in the room
							// and waits for an ambulance. With none listed, the target is marked
							// for the paramedic and sent to the hospital room.
							if (Juego.EmpParamedico.Count >= 1 && Objetivo.GetHabbo().GetRoomUser() != null)
							{
								if (roomUser2.IsWalking)
								{
									roomUser2.IsWalking = false;
								}
								Objetivo.GetHabbo().GetRoomUser().Frozen = true;
								Objetivo.GetHabbo().GetRoomUser().CanWalk = false;
								Objetivo.GetHabbo().GetRoomUser().ClearMovement(update: true);
								if (Objetivo.GetHabbo().Effects().CurrentEffect > 0)
								{
									Objetivo.GetHabbo().Effects().ApplyEffect(0);
								}
								// If neither diagonal tile (+1,+1) or (+2,+2) is valid, the body
								// is not laid down and only a chat line is posted.
								if (!Sala.GetGameMap().ValidTile(roomUser2.X + 2, roomUser2.Y + 2) && !Sala.GetGameMap().ValidTile(roomUser2.X + 1, roomUser2.Y + 1))
								{
									Juego.Chat(Objetivo, "*muerto pero de pie hijos de puta*", 7);
								}
								else if (!roomUser2.Statusses.ContainsKey("lay"))
								{
									// Lying down needs an even body rotation, so an odd rotation
									// is first turned down by one. In both cases Z drops by 0.35.
									if (roomUser2.RotBody % 2 == 0)
									{
										if (roomUser2 != null)
										{
											try
											{
												roomUser2.Statusses.Add("lay", "1.0 null");
												roomUser2.Z -= 0.35;
												roomUser2.isLying = true;
												roomUser2.UpdateNeeded = true;
											}
											catch
											{
											}
										}
									}
									else
									{
										roomUser2.RotBody--;
										roomUser2.Statusses.Add("lay", "1.0 null");
										roomUser2.Z -= 0.35;
										roomUser2.isLying = true;
										roomUser2.UpdateNeeded = true;
									}
								}
								else
								{
									// A body that already has "lay" is stood back up: Z is raised
									// by 0.35 and the lay state is removed.
									roomUser2.Z += 0.35;
									roomUser2.Statusses.Remove("lay");
									roomUser2.Statusses.Remove("1.0");
									roomUser2.isLying = false;
									roomUser2.UpdateNeeded = true;
								}
								// Starts the death timer at 1 and queues the "ambulancia" timer.
								// Hospital radio listeners are then told which room the body is
								// in.
								Objetivo.GetRoleplay().MuerteTiempo = 1;
								Objetivo.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
								PlusEnvironment.GetGame().GetClientManager().RadioHospital(Usuario, blnActive: true, string.Concat(Objetivo.GetHabbo().Username + " acaba de ser reportado como muerto en la sala ", Objetivo.GetHabbo().CurrentRoomId));
							}
							else
							{
								Objetivo.GetRoleplay().Paramedico = true;
								Juego.EnviarUsuario(Objetivo, Juego.SalaHospital);
							}
							// Mafia members gain mafia experience, a kill and 5 points. The
							// victim's mafia, if any, records a death.
							if (Usuario.GetRoleplay().MiMafia != null)
							{
								NivelesRol.darExperienciaMafia(Usuario, 10);
								Usuario.GetRoleplay().MiMafia.Asesinatos++;
								Usuario.GetRoleplay().MiMafia.Puntos += 5;
								Mafias.Mafias.ActualizarEstadisticas(Usuario);
								Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.AsesinatosMafia);
							}
							if (Objetivo.GetRoleplay().MiMafia != null)
							{
								Objetivo.GetRoleplay().MiMafia.Muertes++;
								Mafias.Mafias.ActualizarEstadisticas(Objetivo);
							}
							// The cause of death asks for 1 to 9 bullets to be removed; it is
							// picked at random.
							Objetivo.GetRoleplay().CausaMuerte = "retirar " + new Random().Next(1, 10) + " balas de su cuerpo";
							stringBuilder.Append(", matandolo*");
							num = 10;
							// Records the kill movement, the kill and death achievements, and the
							// lifetime and weekly statistics for both players.
							Juego.InsertarMovimiento(Usuario.GetHabbo().Id, Objetivo.GetHabbo().Id, 1);
							PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Asesinatos");
							PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Objetivo, "ACH_Muertes");
							Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Asesinatos);
							Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Asesinatos, 1);
							Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.AsesinatosArma);
							Objetivo.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
							Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes);
							Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.MuertesArma);
							NivelesRol.darExperiencia(Usuario, 10);
							Usuario.GetHabbo().GetStats().AchievementPoints += 20;
							// During the purge, a kill also pays the purge reward.
							if (Juego.EstadoPurga)
							{
								Juego.RecompensaPurga(Usuario, 10);
							}
							Objetivo.SendNotification("Fuiste asesinado por " + Usuario.GetHabbo().Username);
						}
					}
					else
					{
						// Plain health hit. For example, Vida 30 and a hit of 8 leaves 22, and the
						// chat shows 22 over VidaMaxima.
						Rol roleplay4 = Objetivo.GetRoleplay();
						roleplay4.Vida -= bal_golpe;
						stringBuilder.Append(", causando " + bal_golpe + " de daño (" + Objetivo.GetRoleplay().Vida + "/" + Objetivo.GetRoleplay().VidaMaxima + ")*");
						Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
						NivelesRol.darExperiencia(Usuario, 1);
					}
					Juego.Chat(Usuario, stringBuilder.ToString(), num);
					PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Disparos");
				}
				// Every shot at a valid target reaches this point, hit or miss, rpg or not, and
				// costs one loaded round and the weapon's energy.
				RolArmas armaEquipada3 = Usuario.GetRoleplay().ArmaEquipada;
				armaEquipada3.BalasCartucho--;
				Rol roleplay5 = Usuario.GetRoleplay();
				roleplay5.Energia -= Usuario.GetRoleplay().ArmaEquipada.Energia;
				// The weapon's sound goes to each player only if that player has socket sound
				// enabled.
				if (Usuario.GetRoleplay().SocketsSonido)
				{
					WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Usuario, Usuario.GetRoleplay().ArmaEquipada.Sonido), Usuario.GetHabbo().Id);
				}
				if (Objetivo.GetRoleplay().SocketsSonido)
				{
					WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Objetivo, Usuario.GetRoleplay().ArmaEquipada.Sonido), Objetivo.GetHabbo().Id);
				}
			}
			return;
		}
	}

    /// <summary>
    /// Shoots a pet in the room. Bot is dereferenced immediately, so a real room user must be
    /// passed. There are no energy or ammo checks here, so callers must handle them.
    /// </summary>
    public void ExecuteBot(Plus.HabboHotel.GameClients.GameClient Usuario, Plus.HabboHotel.Rooms.Room Sala, Plus.HabboHotel.Rooms.RoomUser Bot = null)
	{
		Random random = new Random();
		StringBuilder stringBuilder = new StringBuilder();
		int num = 3;
		// Pets always take a fixed 2 damage; the weapon's damage range is not used.
		int num2 = 2;
		RoomUser roomUserByHabbo = Sala.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);
		if (!Bot.IsPet)
		{
			return;
		}
		if (Bot.PetData == null)
		{
			return;
		}
		checked
		{
			// Pets with no health left are refused without spending a round.
			if (Bot.PetData.VidaActual < 1)
			{
				Usuario.SendWhisper("La mascota ya esta muerta.", 0);
				return;
			}
			Point Point_1 = new Point(Usuario.GetHabbo().GetRoomUser().Coordinate.X, Usuario.GetHabbo().GetRoomUser().Coordinate.Y);
			Point Point_2 = new Point(Bot.Coordinate.X, Bot.Coordinate.Y);
			double distanceBetweenPoints2D = Juego.GetDistanceBetweenPoints2D(Point_1, Point_2);
			if (distanceBetweenPoints2D <= Usuario.GetRoleplay().ArmaEquipada.RangoGolpe)
			{
				stringBuilder.Append("*disparo su " + Usuario.GetRoleplay().ArmaEquipada.Arma + " contra " + Bot.PetData.Name);
				// The pet survives only if health stays above 0. For example, at 2 health, 2 - 2 =
				// 0, so the pet dies.
				if (Bot.PetData.VidaActual - num2 > 0)
				{
					Pet petData = Bot.PetData;
					petData.VidaActual -= num2;
					NivelesRol.darExperiencia(Usuario, 3);
					stringBuilder.Append(", causando " + num2 + " de daño (" + Bot.PetData.VidaActual + "/" + Bot.PetData.VidaMaxima + ")*");
				}
				else
				{
					Bot.PetData.VidaActual = 0;
					num = 10;
					stringBuilder.Append(", matandol@*");
					NivelesRol.darExperiencia(Usuario, 15);
					// A dead pet is taken off the room in memory, and any walk or attack link is
					// cleared.
					Bot.PetData.RoomId = 0;
					Bot.PetData.PlacedInRoom = false;
					if (Bot.PetData.Paseo || Bot.PetData.Atacando || Bot.PetData.Objetivo != null)
					{
						Bot.PetData.Paseo = false;
						Bot.PetData.Atacando = false;
						Bot.PetData.Objetivo = null;
					}
					if (Bot.PetData != null)
					{
						// Persists the death: the bot's room and position are reset to 0 and its
						// health is saved.
						using (IQueryAdapter queryReactor = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
						{
							queryReactor.SetQuery("UPDATE `bots` SET `room_id` = '0', `x` = '0', `Y` = '0', `Z` = '0' WHERE `id` = @petid LIMIT 1");
							queryReactor.AddParameter("petid", Bot.PetData.PetId);
							queryReactor.RunQuery();
							queryReactor.SetQuery("UPDATE `bots_petdata` SET `vida_actual` = @vida WHERE `id` = @petid LIMIT 1");
							queryReactor.AddParameter("vida", Bot.PetData.VidaActual);
							queryReactor.AddParameter("petid", Bot.PetData.PetId);
							queryReactor.RunQuery();
						}
					}
					// The pet is returned to its owner's inventory when the owner is online; an
					// offline owner's pet is only removed from the room.
					if (Bot.PetData.OwnerId != Usuario.GetHabbo().Id)
					{
						GameClient clientByUserID = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Bot.PetData.OwnerId);
						if (clientByUserID != null)
						{
							if (clientByUserID.GetHabbo().GetRoomUser() != null && clientByUserID.GetHabbo().GetRoomUser().Mascota == Bot)
							{
								clientByUserID.GetHabbo().GetRoomUser().Mascota = null;
							}
							clientByUserID.GetHabbo().GetInventoryComponent().TryAddPet(Bot.PetData);
							Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, InGame: false);
							clientByUserID.SendPacket(new PetInventoryComposer(clientByUserID.GetHabbo().GetInventoryComponent().GetPets()));
						}
						else
						{
							Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, InGame: false);
						}
					}
					else
					{
						Usuario.GetHabbo().GetInventoryComponent().TryAddPet(Bot.PetData);
						Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, InGame: false);
						Usuario.SendPacket(new PetInventoryComposer(Usuario.GetHabbo().GetInventoryComponent().GetPets()));
					}
				}
				// Hits and kills both count toward the shots achievement. Hits and misses both
				// spend a round and energy.
				PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Disparos");
				RolArmas armaEquipada = Usuario.GetRoleplay().ArmaEquipada;
				armaEquipada.BalasCartucho--;
				Rol roleplay = Usuario.GetRoleplay();
				roleplay.Energia -= Usuario.GetRoleplay().ArmaEquipada.Energia;
			}
			else
			{
				Juego.Chat(Usuario, "*le disparo a " + Bot.PetData.Name + " pero fallo*", 3);
				RolArmas armaEquipada2 = Usuario.GetRoleplay().ArmaEquipada;
				armaEquipada2.BalasCartucho--;
				Rol roleplay2 = Usuario.GetRoleplay();
				roleplay2.Energia -= Usuario.GetRoleplay().ArmaEquipada.Energia;
			}
			// Unlike Execute, only the shooter is sent the weapon sound.
			if (Usuario.GetRoleplay().SocketsSonido)
			{
				WebSockets.EnviarEventoID("sonido:" + Sonidos.MandarSonido(Usuario, Usuario.GetRoleplay().ArmaEquipada.Sonido), Usuario.GetHabbo().Id);
			}
			return;
		}
	}
}
}
