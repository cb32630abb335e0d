/*
 * Runs the nuclear bomb countdown as a global timer whose first parameter is the GameClient
 * holding the bomb. Each Execute call counts as one second taken off a five-minute TiempoRestante.
 * While the holder stays valid and Juego.EstadoBomba stays set, every sixtieth call has the holder
 * narrate progress and radios working paramedic or business-command staff. If the holder drops
 * out, everyone is told the city is safe and the timer ends. When time runs out, a separate thread
 * broadcasts a 15-second countdown and then kills exposed players outside the hospital, while
 * Execute itself clears EstadoBomba and finishes the timer at once.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Uses the TiempoSistema base for TiempoRestante, TiempoCuenta, Parametros and
    /// FinalizarTiempo, and reads Juego.EstadoBomba on every call. Any clearing of that flag is
    /// picked up on the next call and handled as a defuse.
    /// </summary>
    public class BombaTiempo : TiempoSistema
    {
        /// <summary>
        /// Tiempo is handed to the base class but not used for the countdown here; the bomb length
        /// is fixed at 5 minutes, so 5 * 60000 = 300000 ms, which the 1000 ms taken per call uses
        /// up in 300 calls.
        /// </summary>
        public BombaTiempo(string Tipo, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Tiempo, Duracion, Parametros)
        {
            int Minutos = 5;
            TiempoRestante = Minutos * 60000;
            TiempoCuenta = 0;
        }

        public override void Execute()
        {
            try
            {
                // The cast happens before any null check, so a missing or wrongly typed first
                // parameter throws and lands in the catch, which ends the timer.
                GameClient Client = (GameClient)Parametros[0];

                // The holder counts as gone when disconnected, without a Habbo or roleplay
                // profile, dead or arrested; any of these, or EstadoBomba already being false, is
                // treated as the bomb being stopped.
                if(Client == null || !Juego.EstadoBomba || Client.Desconectado || Client.GetHabbo() == null || Client.GetRoleplay() == null || Client.GetRoleplay().Muerto || Client.GetRoleplay().Arrestado)
                {
                    // The announcement goes to every client with a Habbo, iterating a ToList
                    // snapshot rather than the live client collection.
                    lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                    {
                        foreach (var TClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                        {
                            if (TClient == null || TClient.GetHabbo() == null) continue;
                            TClient.SendWhisper("[CNN] El problema con la bomba nuclear fue solucionado, la ciudad esta a salvo.", 34);
                        }
                    }
                    // The flag is cleared here as well because this path is also reached with
                    // EstadoBomba still true, for example when the holder dies or is arrested.
                    Juego.EstadoBomba = false;
                    FinalizarTiempo();
                    return;
                }
                // TiempoCuenta counts calls inside the current minute and TiempoRestante the
                // milliseconds left; both advance only on calls that pass the checks above.
                TiempoCuenta = TiempoCuenta + 1;
                TiempoRestante = TiempoRestante - 1000;
                if (TiempoRestante > 0)
                {
                    // Once a minute the remaining time is shown in whole minutes by integer
                    // division; on call 60 TiempoRestante is 300000 - 60000 = 240000, and 240000 /
                    // 60000 prints 4.
                    if (TiempoCuenta == 60)
                    {
                        Juego.Chat(Client, "*alterando bomba nuclear (" + TiempoRestante / 60000 + " minutos restantes)*", 4);
                        lock (PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                        {
                            foreach (var TClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                            {
                                if (TClient == null || TClient.GetHabbo() == null || TClient.GetRoleplay() == null) continue;
                                // A recipient must be a paramedic employee or hold the
                                // comandos_empresas right, and in either case must be currently
                                // working (Trabajando).
                                if (!Juego.EmpleoPermiso(TClient, "paramedico") && !TClient.GetHabbo().GetPermissions().HasRight("comandos_empresas")) continue;
                                else if (!TClient.GetRoleplay().Trabajando) continue;
                                
                                TClient.SendWhisper("[RADIO] La bomba nuclear se activo tienes " + TiempoRestante / 60000 + " minuto(s) para detenerla.", 30);
                            }
                        }
                        // Resetting the counter starts the next one-minute window.
                        TiempoCuenta = 0;
                    }
                    return;
                }
                // Reached when TiempoRestante hits 0, on the 300th counted call. Cuenta and
                // BombaMuertes are captured by the lambda, so the final report reads the count the
                // thread built up.
                int Cuenta = 15;
                int BombaMuertes = 0;
                // The countdown and blast run on a new thread so the one-second sleeps do not
                // block Execute. Exceptions thrown on that thread are not caught by the
                // surrounding try, which covers only this method's own thread.
                new System.Threading.Thread(() =>
                {
                    // Each pass whispers the current count, decrements it and sleeps one second,
                    // so players see 15 down to 1, and the blast follows the sleep after 1.
                    while (Cuenta > 0)
                    {
                        lock (PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                        {
                            foreach (var TClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                            {
                                if (TClient == null || TClient.GetHabbo() == null) continue;
                                TClient.SendWhisper("[CNN] La bomba nuclear esta por explotar... (" + Cuenta + " segundos)", 1);
                            }
                        }
                        Cuenta--;
                        System.Threading.Thread.Sleep(1000);
                        if (Cuenta == 0)
                        {
                            lock (PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                            {
                                foreach (var TClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                                {
                                    if (TClient == null || TClient.GetHabbo() == null || TClient.GetRoleplay() == null) continue;
                                    // By operator precedence this reads (mod_tool and
                                    // StaffLaborando) or VIPRank > 1, so on-duty moderators and
                                    // any VIP rank above 1 are spared; arrested and dead players
                                    // are skipped on the next line.
                                    if (TClient.GetHabbo().GetPermissions().HasRight("mod_tool") && TClient.GetRoleplay().StaffLaborando || TClient.GetHabbo().VIPRank > 1) continue;
                                    else if (TClient.GetRoleplay().Arrestado || TClient.GetRoleplay().Muerto) continue;

                                    // Players in Juego.SalaHospital survive, are told why, and are
                                    // not counted in BombaMuertes.
                                    if (TClient.GetHabbo().CurrentRoomId == Juego.SalaHospital)
                                    {
                                        TClient.SendWhisper("[CNN] La bomba nuclear exploto y por suerte las defensas del hospital inpidieron que afectara.", 1);
                                        continue;
                                    }

                                    // From here the player is a casualty. The equipped weapon and
                                    // car are stored first, and the car is parked in the current
                                    // room, with the flag true when the room description contains
                                    // "ciudad".
                                    BombaMuertes++;
                                    if (TClient.GetRoleplay().ArmaEquipada != null)
                                    {
                                        TClient.GetRoleplay().GuardarArmas(TClient.GetRoleplay().ArmaEquipada);
                                        TClient.GetRoleplay().ArmaEquipada = null;
                                    }
                                    if (TClient.GetRoleplay().AutoEquipado != null)
                                    {
                                        TClient.GetRoleplay().GuardarAutos(TClient.GetRoleplay().AutoEquipado);
                                        if (TClient.GetHabbo().CurrentRoom != null && TClient.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                                            Juego.Estacionar(TClient, TClient.GetHabbo().GetRoomUser(), TClient.GetHabbo().CurrentRoom, "", true);
                                        else if (TClient.GetHabbo().CurrentRoom != null)
                                            Juego.Estacionar(TClient, TClient.GetHabbo().GetRoomUser(), TClient.GetHabbo().CurrentRoom, "", false);
                                    }
                                    // Death is recorded as Vida 0 with Muerto true, after
                                    // TerminarAcciones, and effect 0 is applied to the avatar.
                                    TClient.GetRoleplay().TerminarAcciones();
                                    TClient.GetRoleplay().Vida = 0;
                                    TClient.GetRoleplay().Muerto = true;
                                    TClient.GetHabbo().Effects().ApplyEffect(0);
                                    // With at least one paramedic employee and an avatar present,
                                    // the body is frozen in place for an ambulance. Otherwise the
                                    // player is flagged with Paramedico and sent straight to
                                    // Juego.SalaHospital.
                                    if (Juego.EmpParamedico.Count >= 1 && TClient.GetHabbo().GetRoomUser() != null)
                                    {
                                        TClient.GetHabbo().GetRoomUser().Frozen = true;
                                        TClient.GetHabbo().GetRoomUser().CanWalk = false;
                                        TClient.GetHabbo().GetRoomUser().ClearMovement(true);
                                        // A standing avatar is laid down. An odd body rotation is
                                        // first lowered by one so the lay status always uses an
                                        // even rotation (RotBody 3 becomes 2), and Z drops by
                                        // 0.35. An avatar that already has the lay status is
                                        // instead raised 0.35 and has it removed.
                                        if (!TClient.GetHabbo().GetRoomUser().Statusses.ContainsKey("lay"))
                                        {
                                            if (TClient.GetHabbo().GetRoomUser().RotBody % 2 == 0)
                                            {
                                                if (TClient.GetHabbo().GetRoomUser() == null)
                                                    return;
                                                try
                                                {
                                                    TClient.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                                    TClient.GetHabbo().GetRoomUser().Z -= 0.35;
                                                    TClient.GetHabbo().GetRoomUser().isLying = true;
                                                    TClient.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                                }
                                                catch { }
                                            }
                                            else
                                            {
                                                TClient.GetHabbo().GetRoomUser().RotBody--;
                                                TClient.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                                TClient.GetHabbo().GetRoomUser().Z -= 0.35;
                                                TClient.GetHabbo().GetRoomUser().isLying = true;
                                                TClient.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                            }
                                        }
                                        else
                                        {
                                            TClient.GetHabbo().GetRoomUser().Z += 0.35;
                                            TClient.GetHabbo().GetRoomUser().Statusses.Remove("lay");
                                            TClient.GetHabbo().GetRoomUser().Statusses.Remove("1.0");
                                            TClient.GetHabbo().GetRoomUser().isLying = false;
                                            TClient.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                        }
                                        // MuerteTiempo is set to 1 and an "ambulancia" role timer
                                        // is created, then the hospital radio gets the player's
                                        // name and room id.
                                        TClient.GetRoleplay().MuerteTiempo = 1;
                                        TClient.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                                        PlusEnvironment.GetGame().GetClientManager().RadioHospital(TClient, true, TClient.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + TClient.GetHabbo().CurrentRoomId);
                                    }
                                    else
                                    {
                                        TClient.GetRoleplay().Paramedico = true;
                                        Juego.EnviarUsuario(TClient, Juego.SalaHospital, "");
                                    }
                                    // Every casualty, frozen or sent to hospital, gets the same
                                    // cause of death, one death in both overall and weekly
                                    // statistics, ACH_Muertes progress and a notification.
                                    TClient.GetRoleplay().CausaMuerte = "bomba nuclear";
                                    TClient.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                                    TClient.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(TClient, "ACH_Muertes", 1);
                                    TClient.SendNotification("La bomba nuclear exploto y la radioactividad te afecto.");
                                }
                            }
                            // Sent once after the loop; BombaMuertes excludes everyone skipped or
                            // sheltered in the hospital.
                            lock (PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                            {
                                foreach (var TClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                                {
                                    if (TClient == null || TClient.GetHabbo() == null) continue;
                                    TClient.SendWhisper("[CNN] La empresa encargada de la planta nuclear anuncia " + BombaMuertes + " muertes a causar del percance nuclear.", 33);
                                }
                            }
                        }
                    }
                }).Start();
                // These run as soon as the thread starts, without waiting for the blast, so the
                // timer is already finished and EstadoBomba already false during the 15-second
                // countdown.
                Juego.EstadoBomba = false;
                FinalizarTiempo();
            }
            catch(Exception)
            {
                // Any exception ends the timer but leaves EstadoBomba as it was.
                FinalizarTiempo();
            }
        }
    }
}
