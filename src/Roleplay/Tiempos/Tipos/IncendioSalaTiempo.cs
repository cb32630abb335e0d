/*
 * Runs a room fire as a global timer driven by the shared Juego.Incendio, IncendioId and
 * IncendioNivel fields. Each Execute call counts as one second off a random two-to-four-minute
 * TiempoRestante. The fire ends quietly when Incendio is cleared or the id is 0, and with a CNN
 * message once IncendioNivel has dropped to 0 or below. Firefighters get a radio update every
 * sixtieth call. When time runs out, every user in the fire room except comandos_empresas holders
 * is killed, and all three fields are reset.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class IncendioSalaTiempo : TiempoSistema
    {
        /// <summary>
        /// Random.Next(2, 5) excludes its upper bound, so the fire lasts 2, 3 or 4 minutes; for
        /// example, 3 gives 180000 ms, used up in 180 calls.
        /// </summary>
        public IncendioSalaTiempo(string Tipo, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Tiempo, Duracion, Parametros)
        {
            TiempoRestante = new Random().Next(2, 5) * 60000;
            TiempoCuenta = 0;
        }

        public override void Execute()
        {
            try
            {
                // Either check failing stops the fire; all three fields are reset together so no
                // partial fire state is left behind.
                if (!Juego.Incendio || Juego.IncendioId == 0)
                {
                    Juego.Incendio = false;
                    Juego.IncendioId = 0;
                    Juego.IncendioNivel = 0;
                    FinalizarTiempo();
                    return;
                }
                else if(Juego.IncendioNivel <= 0)
                {
                    // Reached when IncendioNivel is 0 or below, meaning the fire was put out. The
                    // room id is copied first because the announcement needs the room name after
                    // IncendioId has already been set to 0.
                    int SalaIncendio = Juego.IncendioId;
                    Juego.Incendio = false;
                    Juego.IncendioId = 0;
                    Juego.IncendioNivel = 0;
                    PlusEnvironment.GetGame().GetClientManager().CNN(null, true, "Después de un gran labor de los bomberos el incendio en  " + PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaIncendio).Name + " fue controlado.");

                    FinalizarTiempo();
                    return;
                }
                TiempoCuenta = TiempoCuenta + 1;
                TiempoRestante = TiempoRestante - 1000;
                if (TiempoRestante > 0)
                {
                    // With 180000 ms at the start, call 60 leaves 120000 and the radio reports
                    // 120000 / 60000 = 2 minutes; the counter then restarts.
                    if (TiempoCuenta == 60)
                    {
                        PlusEnvironment.GetGame().GetClientManager().RadioBomberos(null, true, "El incendio en la sala  " + PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Juego.IncendioId).Name + " le restan " + (TiempoRestante / 60000) + " minutos antes de consumir todo.");
                        TiempoCuenta = 0;
                    }
                    return;
                }
                // Reached once TiempoRestante is 0 or less with the fire still burning; the
                // announcement and the user list both load the room from IncendioId.
                PlusEnvironment.GetGame().GetClientManager().CNN(null, true, "El incendio en la sala  " + PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Juego.IncendioId).Name + " consumio todo y mato a las personas dentro del lugar.");
                foreach(RoomUser User in PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Juego.IncendioId).GetRoomUserManager().GetRoomUsers())
                {
                    // Users without a client are skipped, as are comandos_empresas holders; unlike
                    // the bomb, there is no hospital, staff-duty, VIP, arrested or dead exemption.
                    if (User == null || User.GetClient() == null) continue;
                    else if (User.GetClient().GetHabbo().GetPermissions().HasRight("comandos_empresas")) continue;
                    // The weapon and car are stored before the death state is applied; the car is
                    // parked in the current room, with the flag true when its description contains
                    // "ciudad".
                    if (User.GetClient().GetRoleplay().ArmaEquipada != null)
                    {
                        User.GetClient().GetRoleplay().GuardarArmas(User.GetClient().GetRoleplay().ArmaEquipada);
                        User.GetClient().GetRoleplay().ArmaEquipada = null;
                    }
                    if (User.GetClient().GetRoleplay().AutoEquipado != null)
                    {
                        User.GetClient().GetRoleplay().GuardarAutos(User.GetClient().GetRoleplay().AutoEquipado);
                        if (User.GetClient().GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                            Juego.Estacionar(User.GetClient(), User.GetClient().GetHabbo().GetRoomUser(), User.GetClient().GetHabbo().CurrentRoom, "", true);
                        else
                            Juego.Estacionar(User.GetClient(), User.GetClient().GetHabbo().GetRoomUser(), User.GetClient().GetHabbo().CurrentRoom, "", false);
                    }
                    User.GetClient().GetRoleplay().TerminarAcciones();
                    User.GetClient().GetRoleplay().Vida = 0;
                    User.GetClient().GetRoleplay().Muerto = true;
                    User.GetClient().GetHabbo().Effects().ApplyEffect(0);
                    // If paramedics exist and the avatar is present, the body is frozen and laid
                    // down (odd rotation lowered by one first, Z down 0.35), or raised back if
                    // already lying, followed by an ambulance timer and a hospital radio report.
                    // Otherwise the player goes straight to the hospital room.
                    if (Juego.EmpParamedico.Count >= 1 && User.GetClient().GetHabbo().GetRoomUser() != null)
                    {
                        User.GetClient().GetHabbo().GetRoomUser().Frozen = true;
                        User.GetClient().GetHabbo().GetRoomUser().CanWalk = false;
                        User.GetClient().GetHabbo().GetRoomUser().ClearMovement(true);
                        if (!User.GetClient().GetHabbo().GetRoomUser().Statusses.ContainsKey("lay"))
                        {
                            if (User.GetClient().GetHabbo().GetRoomUser().RotBody % 2 == 0)
                            {
                                if (User.GetClient().GetHabbo().GetRoomUser() == null)
                                    return;
                                try
                                {
                                    User.GetClient().GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                    User.GetClient().GetHabbo().GetRoomUser().Z -= 0.35;
                                    User.GetClient().GetHabbo().GetRoomUser().isLying = true;
                                    User.GetClient().GetHabbo().GetRoomUser().UpdateNeeded = true;
                                } catch { }
                            }
                            else
                            {
                                User.GetClient().GetHabbo().GetRoomUser().RotBody--;
                                User.GetClient().GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                User.GetClient().GetHabbo().GetRoomUser().Z -= 0.35;
                                User.GetClient().GetHabbo().GetRoomUser().isLying = true;
                                User.GetClient().GetHabbo().GetRoomUser().UpdateNeeded = true;
                            }
                        }
                        else
                        {
                            User.GetClient().GetHabbo().GetRoomUser().Z += 0.35;
                            User.GetClient().GetHabbo().GetRoomUser().Statusses.Remove("lay");
                            User.GetClient().GetHabbo().GetRoomUser().Statusses.Remove("1.0");
                            User.GetClient().GetHabbo().GetRoomUser().isLying = false;
                            User.GetClient().GetHabbo().GetRoomUser().UpdateNeeded = true;
                        }
                        User.GetClient().GetRoleplay().MuerteTiempo = 1;
                        User.GetClient().GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                        PlusEnvironment.GetGame().GetClientManager().RadioHospital(User.GetClient(), true, User.GetClient().GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + User.GetClient().GetHabbo().CurrentRoomId);
                    }
                    else
                    {
                        User.GetClient().GetRoleplay().Paramedico = true;
                        Juego.EnviarUsuario(User.GetClient(), Juego.SalaHospital, "");
                    }
                    // Each victim also announces the death in chat and gets overall, weekly and
                    // achievement death counts.
                    User.GetClient().GetRoleplay().CausaMuerte = "incendio";
                    Juego.Chat(User.GetClient(), "*murio a causa de quemaduras*", 3);
                    User.GetClient().GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                    User.GetClient().GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(User.GetClient(), "ACH_Muertes", 1);
                }
                // The three fields are cleared after the loop so later reads of Juego.Incendio see
                // no fire.
                Juego.Incendio = false;
                Juego.IncendioId = 0;
                Juego.IncendioNivel = 0;

                FinalizarTiempo();
            }
            catch (Exception)
            {
                // An exception ends the timer without resetting the fire fields.
                FinalizarTiempo();
            }
        }
    }
}
