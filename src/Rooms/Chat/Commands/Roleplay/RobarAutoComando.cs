/*
 * Starts a car theft at the caller's tile. The room's furniture at the same x, y and z is looked
 * up, its base_item is mapped to a car definition, and a random roll weighted by that car's
 * Velocidad decides the outcome. Success stores the theft on the caller's roleplay and creates a
 * "roboauto" timer; the car and owner ids are stored too when rol_usuarios_autos has a car at that
 * x and y. Failure announces an alarm and calls the police radio. Running it again while
 * RobandoAuto is set only clears that flag.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.Communication.Packets.Outgoing;
using Plus;
using Plus.HabboHotel.Items;
using Plus.Database.Interfaces;
using System;
using System.Data;
using Plus.Utilities;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RobarAutoComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_crimen_robar_auto"; }
		}

		public string Parameters
		{
			get { return ""; }
		}

		public string Description
		{
			get { return "Robar automovil."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
            if (Session.GetRoleplay().Trabajando) { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("robar_auto")) { Session.GetRoleplay().MultiplesColisiones.Add("robar_auto", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["robar_auto"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["robar_auto"] + "/300]", 1); return; }

			// && binds tighter than ||, so an arrest blocks only a caller who is not Fugado; an
			// escaped prisoner may steal.
			if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Fugado || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto || Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado != null)
			{ Session.SendWhisper("No puedes hacer esto ahora.", 1); return; }

			// Cancelling returns before the cooldown line, and the stored time and ids stay as
			// they were.
			if (Session.GetRoleplay().RobandoAuto) { Session.GetRoleplay().RobandoAuto = false; return; }
            
            RoomUser CurrentUser = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
			DataRow Furni = null;
			using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
				{
	                // The match includes z, so an item at another height on the same tile is not
	                // found. With no item or no car definition the command ends silently but still
	                // sets the cooldown.
	                dbClient.SetQuery("SELECT base_item FROM items WHERE room_id = @usuario_sala AND x = @usuario_x AND y = @usuario_y AND z = @usuario_z");
                    dbClient.AddParameter("usuario_x", CurrentUser.X);
                    dbClient.AddParameter("usuario_y", CurrentUser.Y);
                    dbClient.AddParameter("usuario_z", CurrentUser.Z);
                    dbClient.AddParameter("usuario_sala", Room.Id);
                    Furni = dbClient.GetRow();
                    if (Furni != null)
                    {
                        var VA = PlusEnvironment.GetGame().ObAutosAdministrador().ObtenerAutoFurni(Convert.ToInt32(Furni["base_item"]));
                        if (VA != null)
                        {
                            // Next's upper bound is exclusive. With Velocidad 1 both draws fall in
                            // 1 to 99 and about 28% of pairs clear the 25-point margin; with
                            // Velocidad 2 they fall in 1 to 199 and about 38% clear it. A higher
                            // Velocidad makes success more likely, and the "pruebas" right always
                            // succeeds.
                            int Prueba = new Random().Next(1, 100 * VA.Velocidad);
                            double PruebaAuto = new Random().Next(1, 100 * VA.Velocidad);
                            if (Prueba >= PruebaAuto + 25 || Session.GetHabbo().GetPermissions().HasRight("pruebas"))
                            {
                            	int ValorChance = 1;
								// Next(1, 3) gives 1 or 2, so the glass-break message and police
								// alert are sent on half of the successes.
								int AzarVisual = new Random().Next(1, 3);
								if(AzarVisual == ValorChance){Juego.Chat(Session, "*le rompe el cristal al automovil*", 7);
                                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "Tenemos un reporte de robo de automovil en " + Room.Name + " (ID: " + Room.RoomId + ")");}
                                else{ Session.SendWhisper("Lograste abrir la puerta sin ninguna sospecha", 1); }
                                Session.GetRoleplay().RobandoAuto = true;
                                // E.g. a Velocidad of 3 gives a RoboAutoTiempo of 18.
                                Session.GetRoleplay().RoboAutoTiempo = VA.Velocidad * 6;
                                Session.GetRoleplay().RoboAutoFurni = Convert.ToInt32(Furni["base_item"]);
                                // The car parked on this tile, and its owner.
                                dbClient.SetQuery("SELECT auto_id, propietario_id FROM rol_usuarios_autos WHERE sala_id = @usuario_sala AND posicion_x = @usuario_x AND posicion_y = @usuario_y");
                                // This lookup matches x and y only, not z.
                                dbClient.AddParameter("usuario_x", CurrentUser.X);
                                dbClient.AddParameter("usuario_y", CurrentUser.Y);
                                dbClient.AddParameter("usuario_sala", Room.Id);
                                DataRow Auto = dbClient.GetRow();
                                // Without a matching row, RoboAutoAId and RoboAutoPId are not
                                // written by this call.
                                if (Auto != null)
                                {
                                    Session.GetRoleplay().RoboAutoAId = Convert.ToInt32(Auto["auto_id"]);
                                    Session.GetRoleplay().RoboAutoPId = Convert.ToInt32(Auto["propietario_id"]);
                                }
                                Session.GetRoleplay().AdmTiempos.CrearTiempo("roboauto", 1000, false);
                            }
                            else
                            {
                                Juego.Chat(Session, "*le rompe el cristal al automovil pero suena la alarma*", 7);
                                // A failed roll announces the attempt and alerts the police every
                                // time, while a success does so only half the time.
                                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "Tenemos un reporte de intento de robo a un automovil en " + Room.Name + " (ID: " + Room.RoomId + ")");
                            }
                        }
                    }
			    }
            Session.GetRoleplay().MultiplesColisiones["robar_auto"] = 300; Session.GetRoleplay().CheckingMultiCooldown = true;
		}
    }
}
