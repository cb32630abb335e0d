/*
 * Resolves a melee hit in the roleplay game, either against another player (Execute) or against a
 * pet (ExecuteBot). Execute rolls the damage from the attacker's strength level or equipped weapon
 * and checks that the target can be hit and is within one tile. It then spends the damage on the
 * first layer that applies, in this order: police or SWAT vehicle protection, valuables-truck
 * protection, car armor, personal protection, and finally health. A lethal health hit runs the
 * death chain: weapon or ammo loot, car parking, pet return, paramedic or hospital handling, mafia
 * counters and statistics. ExecuteBot deals a fixed 2 damage to pets and, on a kill, persists the
 * pet's state and moves it out of the room.
 */
using System;
using System.Text;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Armas;
using Plus.HabboHotel.Roleplay.Eventos;

using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;

namespace Plus.HabboHotel.Roleplay.Combate.Tipos
{
	/// <summary>
	/// Combat type for a plain hit. Both methods only read and mutate the roleplay and Habbo state
	/// of the clients passed in; they return nothing and report results through chat, whispers and
	/// packets.
	/// </summary>
	public class Golpe : ICombate
	{
		/// <summary>
		/// Usuario is the attacker and Objetivo the target. A miss costs the attacker 1 energy and
		/// a landed hit costs 5. Early returns for blocked weapons, protected jobs or an asleep
		/// target cost nothing.
		/// </summary>
		public void Execute(GameClient Usuario, GameClient Objetivo, Room Sala)
		{
			// Used only for the weapon damage roll; other rolls below create their own Random
			// instances.
			Random rnd = new Random();
			StringBuilder mensaje = new StringBuilder();

			// danoAplicar's default of 2 is always overwritten by one of the two rolls below.
			// energiaGastar only changes on a kill.
			int energiaGastar = 3, danoAplicar = 2;
			// May be null when the attacker is not found in the room; the null check comes later,
			// at the usuario == objetivo test.
			RoomUser usuario = Sala.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);

			// Unarmed damage follows Random.Next's exclusive upper bound, so the roll lands in 1
			// to 1 + FuerzaNivel. With FuerzaNivel 3 the hit deals 1 to 4.
			if (Usuario.GetRoleplay().ArmaEquipada == null)
                danoAplicar = new Random().Next(1, 2 + Usuario.GetRoleplay().FuerzaNivel);
			else
			{
				// Weapons are refused only when all three conditions hold: the room description
				// lacks "armas", the attacker is in the prison room, and no riot (Motin) is
				// active.
				if (!Sala.Description.Contains("armas") && Usuario.GetHabbo().CurrentRoomId == Juego.SalaPrision && !Usuario.GetRoleplay().Motin)
				{
					Usuario.SendWhisper("Las armas estan desactivadas en esta sala.");
					return;
				}
				else danoAplicar = rnd.Next(Usuario.GetRoleplay().ArmaEquipada.DanMinimo, Usuario.GetRoleplay().ArmaEquipada.DanMaximo + 1);
			}

			// Target must share the attacker's room and must not be dead, arrested or frozen.
			// Otherwise only a whisper is sent and no energy is spent.
			if (Objetivo.GetHabbo().CurrentRoomId != Usuario.GetHabbo().CurrentRoomId || Objetivo.GetRoleplay().Muerto || Objetivo.GetRoleplay().Arrestado || Objetivo.GetHabbo().GetRoomUser().Frozen)
				Usuario.SendWhisper("No se encontro el usuario o no puedes golpearlo en estos momentos.", 1);
			else
			{
				// Working paramedics, transit officers and firefighters are exempt from hits. The
				// check only applies while Trabajando is set.
				if (Objetivo.GetRoleplay().Trabajando)
				{
					if (Juego.EmpleoPermiso(Objetivo, "paramedico") || Juego.EmpleoPermiso(Objetivo, "transito") || Juego.EmpleoPermiso(Objetivo, "bombero"))
					{
						Usuario.SendWhisper("No puedes atacar a un paramedico ni oficial de transito.", 1);
						return;
					}
				}

				// The target's room user is looked up in the given room. Comparing it with usuario
				// catches a player hitting themselves.
				RoomUser objetivo = Sala.GetRoomUserManager().GetRoomUserByHabbo(Objetivo.GetHabbo().Id);
				if (usuario == null || objetivo == null || usuario == objetivo)
					Usuario.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
				else if (!Usuario.GetRoleplay().DistanciaUsuario(usuario, objetivo, 1) || Objetivo.GetRoleplay().Volando || Objetivo.GetRoleplay().AvionEquipado != null)
				{
					Juego.Chat(Usuario, "*intento golpear a " + Objetivo.GetHabbo().Username + " pero fallo*", 3);
					Usuario.GetRoleplay().Energia -= 1;
				}
				else if (Objetivo.GetHabbo().GetRoomUser().IsAsleep)
				{
					Usuario.SendWhisper("Esta ausente, espera a que vuelva.", 1);
					return;
				}
				else
				{
					// Every landed hit counts once in GolpesDados.
					Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.GolpesDados, 1);

					// Tipo de arma utilizada //
					mensaje.Append("*golpea con su " + (Usuario.GetRoleplay().ArmaEquipada != null ? Usuario.GetRoleplay().ArmaEquipada.Arma : " puño") + " a " + Objetivo.GetHabbo().Username);

					// Efecto de esquivar //
					if (Objetivo.GetRoleplay().Volando || Objetivo.GetRoleplay().AvionEquipado != null)
					{
						mensaje.Append(", pero solo se lastima*");
					}

					// Proteccion del auto de patrulla - Policia//
					else if ((Objetivo.GetRoleplay().Patrulla || Objetivo.GetRoleplay().CamionSwat) && Objetivo.GetRoleplay().ProteccionAuto > 0)
					{
						// The layer breaks when the damage reaches the remaining protection. With
						// ProteccionAuto 5 and damage 5 it drops to 0 and the vehicle is lost;
						// with 6 it stays at 1.
						if (Objetivo.GetRoleplay().ProteccionAuto - danoAplicar < 1)
						{
							Objetivo.GetRoleplay().ProteccionAuto = 0;
							mensaje.Append(", dejandolo sin patrulla*");
							// Breaking a police vehicle gives 10 experience and 15 achievement
							// points, and turns off the target's fast walking.
							NivelesRol.darExperiencia(Usuario, 10);
							Objetivo.GetRoleplay().Patrulla = false;
							Objetivo.GetRoleplay().CamionSwat = false;
							Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
							Usuario.GetHabbo().GetStats().AchievementPoints += 15;
						}
						else
						{
							Objetivo.GetRoleplay().ProteccionAuto -= danoAplicar;
							mensaje.Append(", causando " + danoAplicar + " de daño al auto (" + Objetivo.GetRoleplay().ProteccionAuto + ")*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}

					// Proteccion del auto de valores //
					else if (Objetivo.GetRoleplay().CamionValores && Objetivo.GetRoleplay().ProteccionAuto > 0)
					{
						if (Objetivo.GetRoleplay().ProteccionAuto - danoAplicar < 1)
						{
							// Robo de los Valores //
							EstructuraCarga carga = PlusEnvironment.GetGame().ObCargasAdministrador().ObtenerCarga(Objetivo.GetRoleplay().ValoresCarga);
							if (carga != null)
							{
								// Each currency is added and announced on its own, and only when
								// the cargo holds a positive amount of it.
								if (carga.Creditos > 0)
								{
									Usuario.GetHabbo().Credits += carga.Creditos;
									Usuario.SendPacket(new CreditBalanceComposer(Usuario.GetHabbo().Credits));
								}

								if (carga.Duckets > 0)
								{
									Usuario.GetHabbo().Duckets += carga.Duckets;
									Usuario.SendPacket(new HabboActivityPointNotificationComposer(Usuario.GetHabbo().Duckets, carga.Duckets, 0));
								}

								if (carga.Diamantes > 0)
								{
									Usuario.GetHabbo().Diamonds += carga.Diamantes;
									Usuario.SendPacket(new HabboActivityPointNotificationComposer(Usuario.GetHabbo().Diamonds, carga.Diamantes, 5));
								}

								// Furni loot is one item of the cargo's Furni id, created for the
								// attacker. It is added to the inventory only when both the item
								// definition and the created item exist.
								if (carga.Furni > 0)
								{
									ItemData roleplayItem = null;
									if (PlusEnvironment.GetGame().GetItemManager().GetItem(carga.Furni, out roleplayItem))
									{
										Item roleplayItem2 = ItemFactory.CreateSingleItem(roleplayItem, Usuario.GetHabbo(), "", "", carga.Furni, 0, 0);
										if (roleplayItem2 != null)
										{
											Usuario.GetHabbo().GetInventoryComponent().TryAddItem(roleplayItem2);
											Usuario.SendPacket(new FurniListNotificationComposer(roleplayItem2.Id, 1));
											Usuario.SendPacket(new FurniListAddComposer(roleplayItem2));
											Usuario.SendPacket(new FurniListUpdateComposer());
										}
									}
								}
								Juego.Chat(Usuario, "*logro robar el camion de valores y tomo la carga de " + carga.CargaNombre + "*", 7);
								Usuario.SendWhisper("Tomaste " + carga.Creditos + " billetes, " + carga.Duckets + " duckets y " + carga.Diamantes + " del robo.");
								// Broadcasts the robbery through the client manager's CNN call
								// with the attacker's name.
								PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, "El camion de valores que transportaba " + carga.CargaNombre + " acaba de ser robado por " + Usuario.GetHabbo().Username + ".");
							}
							mensaje.Append(", destrozando el camion de valores*");
							// Resets every valuables-truck field on the target so the job ends. It
							// also turns off fast walking.
							Objetivo.GetRoleplay().ProteccionAuto = 0;
							Objetivo.GetRoleplay().CamionValores = false;
							Objetivo.GetRoleplay().CamionCarga = false;
							Objetivo.GetRoleplay().ValoresTiempo = 0;
							Objetivo.GetRoleplay().ValoresCarga = 0;
							Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
							// Replaces the target's current avatar effect with the equipped
							// weapon's effect, or effect 0 when unarmed.
							if (Objetivo.GetRoleplay().ArmaEquipada != null) objetivo.ApplyEffect(Objetivo.GetRoleplay().ArmaEquipada.Efecto);
							else objetivo.ApplyEffect(0);
							Objetivo.SendWhisper("Perdiste la carga.");
							NivelesRol.darExperiencia(Usuario, 20);
						}
						else
						{
							Objetivo.GetRoleplay().ProteccionAuto -= danoAplicar;
							mensaje.Append(", causando " + danoAplicar + " de daño al camion de valores (" + Objetivo.GetRoleplay().ProteccionAuto + ")*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}

					// Proteccion del auto //
					else if (Objetivo.GetRoleplay().AutoEquipado != null)
					{
						if (Objetivo.GetRoleplay().AutoEquipado.Blindaje - danoAplicar < 1)
						{
							Objetivo.GetRoleplay().AutoEquipado.Estado -= 10;
							Objetivo.GetRoleplay().AutoEquipado.Blindaje = 0;
							mensaje.Append(", dejandolo sin auto*");
							NivelesRol.darExperiencia(Usuario, 10);
							// Persists the car with its reduced Estado before it is parked below.
							Objetivo.GetRoleplay().GuardarAutos(Objetivo.GetRoleplay().AutoEquipado);
							Usuario.GetHabbo().GetStats().AchievementPoints += 5;
							// All four walking-speed flags are cleared so the target returns to
							// normal speed after losing the car.
							objetivo.FastWalking = false;
							objetivo.SuperFastWalking = false;
							objetivo.MegaFastWalking = false;
							objetivo.SuperMegaFastWalking = false;
							if (Objetivo.GetRoleplay().ArmaEquipada != null) objetivo.ApplyEffect(Objetivo.GetRoleplay().ArmaEquipada.Efecto);
							else objetivo.ApplyEffect(0);

							// Parks the car. The last argument is true only when the target's
							// current room description contains "ciudad".
							if (Objetivo.GetHabbo().CurrentRoom.Description.Contains("ciudad")) Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "", true);
							else Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "", false);
						}
						else
						{
							Objetivo.GetRoleplay().AutoEquipado.Blindaje -= danoAplicar;
							mensaje.Append(", causando " + danoAplicar + " de daño al auto (" + Objetivo.GetRoleplay().AutoEquipado.Blindaje + ")*");
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}

					// Proteccion Normal //
					else if (Objetivo.GetRoleplay().Proteccion > 0)
					{
						// When protection breaks, only 1 experience is given plus 5 achievement
						// points.
						if (Objetivo.GetRoleplay().Proteccion - danoAplicar < 1)
						{
							Objetivo.GetRoleplay().Proteccion = 0;
							mensaje.Append(", dejandolo sin proteccion*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
							Usuario.GetHabbo().GetStats().AchievementPoints += 5;
						}
						else
						{
							Objetivo.GetRoleplay().Proteccion -= danoAplicar;
							mensaje.Append(", causando " + danoAplicar + " de daño a su proteccion (" + Objetivo.GetRoleplay().Proteccion + ")*");
							Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
							NivelesRol.darExperiencia(Usuario, 1);
						}
					}

					// Vida Normal //
					else if (Objetivo.GetRoleplay().Vida - danoAplicar < 1)
					{
						// Inside an event, a lethal hit only removes the target from a one-vs-one
						// game. In other event modes no death chain runs and no suffix is added to
						// the message.
						if (Objetivo.GetRoleplay().Evento != null)
						{
							if (Objetivo.GetRoleplay().Evento.GetGameMode() == Eventos.Eventos.UnoVsUno)
							{
								mensaje.Append(", matandol@*");
								Objetivo.SendWhisper("Fuiste eliminado por " + Usuario.GetHabbo().Username + ".");
								Objetivo.GetRoleplay().Evento.RemovePlayerFromGame(Objetivo);
							}
						}
						else
						{
							// An armed target either loses the weapon to the attacker, drops part
							// of its ammo, or has the weapon stored.
							if (Objetivo.GetRoleplay().ArmaEquipada != null)
							{
								// Next(1, 10) yields 1 to 9, so the steal needs a 9: a 1-in-9
								// chance. It also requires that the attacker lacks that weapon and
								// that it is not the "paralizadora".
								int chancesArmaActual = new Random().Next(1, 10);
								if (!Usuario.GetRoleplay().MisArmas.ContainsKey(Objetivo.GetRoleplay().ArmaEquipada.ArmaId) && chancesArmaActual >= 9 && Objetivo.GetRoleplay().ArmaEquipada.Arma != "paralizadora")
								{
									EstructuraArma data = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Objetivo.GetRoleplay().ArmaEquipada.Arma);
									Juego.Chat(Usuario, "*recoge la " + data.Arma + " que dejo tirada " + Objetivo.GetHabbo().Username + " al morir*", 10);
									using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
									{
										// Deletes the target's ownership row before the weapon is
										// granted to the attacker, so it is not kept by both.
										dbClient.SetQuery("DELETE FROM rol_usuarios_armas WHERE usuario_id = @usuarioid AND arma_id = @armaid");
										dbClient.AddParameter("armaid", data.Id);
										dbClient.AddParameter("usuarioid", Objetivo.GetHabbo().Id);
										dbClient.RunQuery();
									}

									// Arma no Existente // Y remover cualquier intento de trampa //
									Objetivo.GetRoleplay().ArmaEquipada = null;
									Objetivo.GetRoleplay().MisArmas.Remove(data.Id);
									Usuario.GetRoleplay().AgregarArma(data, true);
								}
								else if (Objetivo.GetRoleplay().ArmaEquipada.Rango && Objetivo.GetRoleplay().ArmaEquipada.BalasInv >= 5)
								{
									// Arma Existente //
									if (Usuario.GetRoleplay().MisArmas.ContainsKey(Objetivo.GetRoleplay().ArmaEquipada.ArmaId))
									{
										// The drop is drawn from 0 up to one less than half the
										// bullets. With BalasInv 10, half is 5 and droppearAhora
										// is 0 to 4.
										double cartuchosDroppear = Convert.ToInt32(Objetivo.GetRoleplay().ArmaEquipada.BalasInv / 2);
										int droppearAhora = new Random().Next(0, Convert.ToInt32(cartuchosDroppear));

										// If the attacker holds the same weapon, the bullets go to
										// the equipped instance. Otherwise they go to the owned
										// copy, which is saved right away.
										if (Usuario.GetRoleplay().ArmaEquipada != null && Usuario.GetRoleplay().ArmaEquipada.Arma == Objetivo.GetRoleplay().ArmaEquipada.Arma)
											Usuario.GetRoleplay().ArmaEquipada.BalasInv += droppearAhora;
										else
										{
											Usuario.GetRoleplay().MisArmas[Objetivo.GetRoleplay().ArmaEquipada.ArmaId].BalasInv += droppearAhora;
											Usuario.GetRoleplay().GuardarArmas(Usuario.GetRoleplay().MisArmas[Objetivo.GetRoleplay().ArmaEquipada.ArmaId]);
										}

										// The target loses exactly the bullets the attacker
										// gained. The weapon is saved and unequipped.
										Objetivo.GetRoleplay().ArmaEquipada.BalasInv -= droppearAhora;
										Juego.Chat(Usuario, "*recoge " + droppearAhora + " balas de los cartuchos que dejo tirados " + Objetivo.GetHabbo().Username + " al morir*", 10);
										Objetivo.GetRoleplay().GuardarArmas(Objetivo.GetRoleplay().ArmaEquipada);
										Objetivo.GetRoleplay().ArmaEquipada = null;
									}
								}
								else
								{
									// Arma a la Guardia, con cartuchos bajos//
									Objetivo.GetRoleplay().GuardarArmas(Objetivo.GetRoleplay().ArmaEquipada);
									Objetivo.GetRoleplay().ArmaEquipada = null;
								}
							}

							// Dropear el auto //
							if (Objetivo.GetRoleplay().AutoEquipado != null)
							{
								Objetivo.GetRoleplay().AutoEquipado.Estado -= 10;
								Objetivo.GetRoleplay().GuardarAutos(Objetivo.GetRoleplay().AutoEquipado);
								if (Sala.Description.Contains("ciudad")) Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "", true);
								else Juego.Estacionar(Objetivo, Objetivo.GetHabbo().GetRoomUser(), Objetivo.GetHabbo().CurrentRoom, "", false);
							}

							// Cancelacion y proteccion de acciones //
							Objetivo.GetRoleplay().TerminarAcciones();

							// Cancelacion de reward //
							if (Objetivo.GetRoleplay().Recompensa) Objetivo.GetRoleplay().DarRecompensa(Usuario);

							// Mascota Equipada //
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
								Objetivo.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Objetivo.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
								Objetivo.SendPacket(new PetInventoryComposer(Objetivo.GetHabbo().GetInventoryComponent().GetPets()));
								Objetivo.GetHabbo().GetRoomUser().Mascota = null;
							}

							// RobarUsuario runs before the target's health and Muerto flag are
							// set.
							Usuario.GetRoleplay().RobarUsuario(Objetivo);
							Objetivo.GetRoleplay().Vida = 0;
							Objetivo.GetRoleplay().Muerto = true;
							Objetivo.GetHabbo().Effects().ApplyEffect(0);

							#region Mundo Paramedico
							// With at least one paramedic online, the body stays in place: frozen,
							// unable to walk, movement cleared, and laid down to wait for an
							// ambulance. With none online, the target is flagged Paramedico and
							// sent straight to the hospital room.
							if (Juego.EmpParamedico.Count >= 1 && Objetivo.GetHabbo().GetRoomUser() != null)
							{
								if (objetivo.IsWalking) objetivo.IsWalking = false;
								Objetivo.GetHabbo().GetRoomUser().Frozen = true;
								Objetivo.GetHabbo().GetRoomUser().CanWalk = false;
								Objetivo.GetHabbo().GetRoomUser().ClearMovement(true);

								if (Objetivo.GetHabbo().Effects().CurrentEffect > 0) Objetivo.GetHabbo().Effects().ApplyEffect(0);

								// The lay pose needs one of the diagonal tiles at +1 or +2 to be
								// valid. When both are invalid the body stays upright.
								if (!Sala.GetGameMap().ValidTile(objetivo.X + 2, objetivo.Y + 2) && !Sala.GetGameMap().ValidTile(objetivo.X + 1, objetivo.Y + 1))
								{
									// No tiene lugar libre todos los lados estan ocupados //
									Juego.Chat(Objetivo, "*muerto pero de pie hijo de puta*", 7);
								}
								else
								{
									#region Acostarse
									// Toggles the lay status. A standing avatar is laid down; an
									// avatar already carrying "lay" is stood back up.
									if (!objetivo.Statusses.ContainsKey("lay"))
									{
										// An even body rotation lies down as is. An odd rotation
										// is first turned one step back to an even value.
										if (objetivo.RotBody % 2 == 0) // Horizontal //
										{
											// Acostarlo horizontal //
											if (objetivo == null) return;
											try
											{
												objetivo.Statusses.Add("lay", "1.0 null");
												// Lowering Z by 0.35 is undone by the matching +
												// 0.35 when standing up, so the toggle restores the
												// height.
												objetivo.Z -= 0.35;
												objetivo.isLying = true;
												objetivo.UpdateNeeded = true;
											}
											catch { }
										}
										else // Vertical //
										{
											// Acostarlo vertical //
											objetivo.RotBody -= 1;
											objetivo.Statusses.Add("lay", "1.0 null");
											objetivo.Z -= 0.35;
											objetivo.isLying = true;
											objetivo.UpdateNeeded = true;
										}
									}
									else
									{
										// Levantar //
										objetivo.Z += 0.35;
										objetivo.Statusses.Remove("lay");
										objetivo.Statusses.Remove("1.0");
										objetivo.isLying = false;
										objetivo.UpdateNeeded = true;
									}
									#endregion
								}

								// Starts the death countdown and an "ambulancia" timer of 1000.
								// The hospital radio is then told the room id of the body.
								Objetivo.GetRoleplay().MuerteTiempo = 1;
								Objetivo.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
								PlusEnvironment.GetGame().GetClientManager().RadioHospital(Usuario, true, Objetivo.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Objetivo.GetHabbo().CurrentRoomId);
							}
							else // Si no hay paramedicos online //
							{
								Objetivo.GetRoleplay().Paramedico = true;
								Juego.EnviarUsuario(Objetivo, Juego.SalaHospital, "");
							}
							#endregion

							#region Mundo Mafia - Asesinatos por Mafia
							// A killer in a mafia gets 10 mafia experience, one kill and 5 points
							// for the mafia. A victim in a mafia adds one death to theirs.
							if (Usuario.GetRoleplay().MiMafia != null)
							{
								NivelesRol.darExperienciaMafia(Usuario, 10);
								Usuario.GetRoleplay().MiMafia.Asesinatos += 1;
								Usuario.GetRoleplay().MiMafia.Puntos += 5;
								Mafias.Mafias.ActualizarEstadisticas(Usuario);
								Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.AsesinatosMafia, 1);
							}

							if (Objetivo.GetRoleplay().MiMafia != null)
							{
								Objetivo.GetRoleplay().MiMafia.Muertes += 1;
								Mafias.Mafias.ActualizarEstadisticas(Objetivo);
							}
							#endregion

							mensaje.Append(", matandol@*");
							// A kill raises energiaGastar to 10; the hit itself still costs the 5
							// energy charged at the end.
							energiaGastar = 10;
							// Records the kill with InsertarMovimiento, then the global, by-hit
							// and weekly counters for both players, and the kill and death
							// achievements.
							Juego.InsertarMovimiento(Usuario.GetHabbo().Id, Objetivo.GetHabbo().Id, 1);
							Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Asesinatos, 1);
							Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.AsesinatosGolpe, 1);
							Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Asesinatos, 1);
							Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
							Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.MuertesGolpe, 1);
							Objetivo.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
							PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Asesinatos", 1);
							PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Objetivo, "ACH_Muertes", 1);
							NivelesRol.darExperiencia(Usuario, 15);
							Usuario.GetHabbo().GetStats().AchievementPoints += 23;
							Objetivo.GetRoleplay().CausaMuerte = "recibir demasiados golpes";

							// Recompensa Purga //
							#region Recompensa Purga
							if (Juego.EstadoPurga)
							{
								Juego.RecompensaPurga(Usuario, 5);
							}
							#endregion

							// Notificaciones //
							Objetivo.SendNotification("Fuiste asesinado por " + Usuario.GetHabbo().Username);
						}
					}

					// Restar la vida normal //
					else
					{
						// Non-lethal health damage gives 3 experience.
						Objetivo.GetRoleplay().Vida -= danoAplicar;
						// The message shows the remaining health against the maximum, for example
						// 7/10 after a 3-point hit on 10.
						mensaje.Append(", causandole " + danoAplicar + " de daño (" + Objetivo.GetRoleplay().Vida + "/" + Objetivo.GetRoleplay().VidaMaxima + ")*");
						Usuario.GetRoleplay().ActualizarEstadisticas(Usuario, Objetivo);
						NivelesRol.darExperiencia(Usuario, 3);
					}

					// Runs for every landed hit, whichever layer absorbed it, including lethal
					// event hits.
					Juego.Chat(Usuario, mensaje.ToString(), 3);
					PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Golpes", 1);
					Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.GolpesRecibidos, 1);
					Usuario.GetRoleplay().Energia -= 5;
				}
			}
		}

		/// <summary>
		/// Pet attack. A null Bot gives a whisper, while a non-pet or a pet without data returns
		/// silently. Damage is always the default 2 here, whatever weapon is equipped.
		/// </summary>
		public void ExecuteBot(GameClient Usuario, Room Sala, RoomUser Bot = null)
		{
			Random rnd = new Random();
			StringBuilder mensaje = new StringBuilder();

			int energiaGastar = 3, danoAplicar = 2;
			RoomUser usuario = Sala.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);

			if (Bot != null)
			{
				if (!Bot.IsPet) return;
				if (Bot.PetData == null) return;

				// La mascota ya esta muerta //
				if (Bot.PetData.VidaActual < 1)
					Usuario.SendWhisper("La mascota ya esta muerta.");
				else if (!Usuario.GetRoleplay().DistanciaUsuario(usuario, Bot, 1))
				{
					Juego.Chat(Usuario, "*intento golpear a " + Bot.PetData.Name + " pero fallo*", 5);
					Usuario.GetRoleplay().Energia -= 3;
				}
				else
				{
					Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.GolpesDados, 1);
					// Tipo de arma utilizada //
					mensaje.Append("*golpea con su " + (Usuario.GetRoleplay().ArmaEquipada != null ? Usuario.GetRoleplay().ArmaEquipada.Arma : " puño") + " a " + Bot.PetData.Name);

					// The pet survives only with health left above 0. VidaActual 3 drops to 1,
					// while VidaActual 2 or less dies.
					if (Bot.PetData.VidaActual - danoAplicar > 0)
					{
						Bot.PetData.VidaActual -= danoAplicar;
						NivelesRol.darExperiencia(Usuario, 3);
						mensaje.Append(", causando " + danoAplicar + " de daño (" + Bot.PetData.VidaActual + "/" + Bot.PetData.VidaMaxima + ")*");
					}
					else // Mascota sin vida
					{
						// On death the pet's health, room and placement are reset and any walk or
						// attack state is cleared, before everything is written to the database.
						Bot.PetData.VidaActual = 0;
						energiaGastar = 10;
						mensaje.Append(", matandol@*");
						NivelesRol.darExperiencia(Usuario, 15);
						Bot.PetData.RoomId = 0;
						Bot.PetData.PlacedInRoom = false;

						#region  Cancelacion de acciones //
						if (Bot.PetData.Paseo || Bot.PetData.Atacando || Bot.PetData.Objetivo != null)
						{
							Bot.PetData.Paseo = false;
							Bot.PetData.Atacando = false;
							Bot.PetData.Objetivo = null;
						}
						#endregion

						#region Guardar en caso de ser necesario //
						if (Bot.PetData != null)
						{
							using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
							{
								// Writes room 0 and a zeroed position for the bot, then stores its
								// current health of 0 in the pet data table.
								dbClient.SetQuery("UPDATE `bots` SET `room_id` = '0', `x` = '0', `Y` = '0', `Z` = '0' WHERE `id` = @petid LIMIT 1");
								dbClient.AddParameter("petid", Bot.PetData.PetId);
								dbClient.RunQuery();
								dbClient.SetQuery("UPDATE `bots_petdata` SET `vida_actual` = @vida WHERE `id` = @petid LIMIT 1");
								dbClient.AddParameter("vida", Bot.PetData.VidaActual);
								dbClient.AddParameter("petid", Bot.PetData.PetId);
								dbClient.RunQuery();
							}
						}
						#endregion

						// A pet whose owner is offline keeps its database changes and is removed
						// from the room, but not returned to an inventory here.
						if (Bot.PetData.OwnerId != Usuario.GetHabbo().Id)
						{
							// Mascota fuera del room // Verifica el online del dueño //
							GameClient mascotaInventario = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Bot.PetData.OwnerId);
							// An online owner loses the link to this pet if it was their active
							// pet. The pet goes back to their inventory and their pet list is
							// refreshed.
							if (mascotaInventario != null)
							{
								#region Limpiador de Mascotas de su Inventario //
								if (mascotaInventario.GetHabbo().GetRoomUser() != null && mascotaInventario.GetHabbo().GetRoomUser().Mascota == Bot)
									mascotaInventario.GetHabbo().GetRoomUser().Mascota = null;
								#endregion

								mascotaInventario.GetHabbo().GetInventoryComponent().TryAddPet(Bot.PetData);
								Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, false);
								mascotaInventario.SendPacket(new PetInventoryComposer(mascotaInventario.GetHabbo().GetInventoryComponent().GetPets()));
							}
							else
							{
								Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, false);
							}
						}
						else
						{
							// Mascota en uso por su dueño //
							Usuario.GetHabbo().GetInventoryComponent().TryAddPet(Bot.PetData);
							Sala.GetRoomUserManager().RemoveBot(Bot.VirtualId, false);
							Usuario.SendPacket(new PetInventoryComposer(Usuario.GetHabbo().GetInventoryComponent().GetPets()));
						}
					}

					// A landed hit on a pet costs 8 energy whether or not it kills. energiaGastar
					// (3, or 10 after a kill) is passed as Chat's third argument.
					Usuario.GetRoleplay().Energia -= 8;
					Juego.Chat(Usuario, mensaje.ToString(), energiaGastar);
				}
			}
			else Usuario.SendWhisper("No se encontro el usuario o mascota que intentaste atacar.", 0);
		}
	}
}
