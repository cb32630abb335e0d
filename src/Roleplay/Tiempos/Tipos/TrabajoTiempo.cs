/*
 * Runs a player's work shifts as a repeating ten-minute countdown. Each Execute call takes 1000 ms
 * off the shift, whispers the remaining minutes every 60 calls and, through a second counter,
 * lowers the minutes held in TrabajoTiempo. When a shift ends it pays the company's wage, adds
 * experience and statistics and starts a new shift without ending the timer. If the player stops
 * working, sleeps, is arrested, dead or sanctioned, leaves the company's work room, or a purge is
 * on, the player is removed from every employment list and loses duty weapons, and any armoured
 * truck is parked before the timer ends.
 */
using System;

using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Turnos de empleo.
    /// </summary>
    public class TrabajoTiempo : TiempoRol
    {
        public TrabajoTiempo(string Tipo, GameClients.GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // 10 × 1000 × 60 = 600,000 ms, and the same value restarts each new shift below.
            TiempoRestante = 10 * 1000 * 60;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }

                // Without a room user the call returns before counting, so the shift pauses for
                // that call instead of ending.
                if (Client.GetRoomUser() == null)
                    return;

                // A working employee with the "valores" permission must also be in a room whose
                // description contains "valores". The ArrestadoDurante and SancionTiempo checks
                // end the shift whenever either is above 0.
                if (!Client.GetRoleplay().Trabajando || Client.GetHabbo().GetRoomUser().IsAsleep || Client.GetRoleplay().Arrestado || Client.GetRoleplay().Muerto || Client.GetRoleplay().Vida < 1 || Client.GetRoleplay().ArrestadoDurante > 0 || !Client.GetRoleplay().Empresa.SalaTrabajo(Client.GetHabbo().CurrentRoomId) || (Client.GetRoleplay().Trabajando && Juego.EmpleoPermiso(Client, "valores") && !Client.GetHabbo().CurrentRoom.Description.Contains("valores")) || Juego.EstadoPurga || Client.GetRoleplay().Sancionado || Client.GetRoleplay().SancionTiempo > 0)
                {
                    // Leaving the shift drops the equipped weapon. The client is then checked
                    // against each employee list and removed wherever present.
                    if (Client.GetRoleplay().ArmaEquipada != null)
                        Client.GetRoleplay().ArmaEquipada = null;

                    if (Juego.EmpArmeria.Contains(Client))
                        Juego.EmpArmeria.Remove(Client);

                    if (Juego.EmpAutomotriz.Contains(Client))
                        Juego.EmpAutomotriz.Remove(Client);

                    if (Juego.EmpBanco.Contains(Client))
                        Juego.EmpBanco.Remove(Client);

                    if (Juego.EmpDealer.Contains(Client))
                        Juego.EmpDealer.Remove(Client);

                    if (Juego.EmpDealer.Contains(Client))
                        Juego.EmpDealer.Remove(Client);

                    if (Juego.EmpHerreria.Contains(Client))
                        Juego.EmpHerreria.Remove(Client);

                    if (Juego.EmpHospital.Contains(Client))
                        Juego.EmpHospital.Remove(Client);

                    if (Juego.EmpParamedico.Contains(Client))
                        Juego.EmpParamedico.Remove(Client);

                    // Police members also lose the glock and paralizadora entries from MisArmas,
                    // looked up by name through the weapons manager, before being taken off the
                    // list.
                    if (Juego.EmpPolicia.Contains(Client))
                    {
                        if (Client.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id))
                            Client.GetRoleplay().MisArmas.Remove(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id);

                        if (Client.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id))
                            Client.GetRoleplay().MisArmas.Remove(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id);

                        Juego.EmpPolicia.Remove(Client);
                    }

                    if (Juego.EmpTaller.Contains(Client))
                        Juego.EmpTaller.Remove(Client);

                    // The client is also taken off Juego.ListaBuscados when present.
                    if (Juego.ListaBuscados.Contains(Client))
                        Juego.ListaBuscados.Remove(Client);

                    if (Juego.EmpAeropuerto.Contains(Client))
                        Juego.EmpAeropuerto.Remove(Client);

                    if (Juego.EmpCorte.Contains(Client))
                        Juego.EmpCorte.Remove(Client);

                    if (Juego.EmpFarmacia.Contains(Client))
                        Juego.EmpFarmacia.Remove(Client);

                    if (Juego.EmpRestaurante.Contains(Client))
                        Juego.EmpRestaurante.Remove(Client);

                    if (Juego.EmpTransito.Contains(Client))
                        Juego.EmpTransito.Remove(Client);

                    if (Juego.EmpBombero.Contains(Client))
                        Juego.EmpBombero.Remove(Client);

                    // SWAT members lose the same two duty weapons as police before being taken off
                    // the list.
                    if (Juego.EmpSwat.Contains(Client))
                    {
                        if (Client.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id))
                            Client.GetRoleplay().MisArmas.Remove(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id);

                        if (Client.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id))
                            Client.GetRoleplay().MisArmas.Remove(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id);

                        Juego.EmpSwat.Remove(Client);
                    }

                    if (Juego.EmpVeterinario.Contains(Client))
                        Juego.EmpVeterinario.Remove(Client);

                    Client.GetRoleplay().Trabajando = false;
                    Client.GetRoleplay().TrabajoTiempo = 0;
                    // If the client was driving the armoured truck, any cargo is dropped first,
                    // then the truck is parked through Juego.Estacionar before the room effect is
                    // reset.
                    if (Client.GetRoleplay().CamionValores)
                    {
                        if (Client.GetRoleplay().CamionCarga)
                        {
                            Client.GetRoleplay().CamionCarga = false;
                            Client.GetRoleplay().ValoresTiempo = 0;
                            Client.GetRoleplay().ValoresCarga = 0;
                        }

                        Juego.Estacionar(Client, Client.GetHabbo().GetRoomUser(), Client.GetHabbo().CurrentRoom, "valores", false);
                        if (Client.GetRoleplay().ArmaEquipada != null)
                            Client.GetHabbo().GetRoomUser().ApplyEffect(Client.GetRoleplay().ArmaEquipada.Efecto);
                        else
                            Client.GetHabbo().GetRoomUser().ApplyEffect(0);
                    }

                    Juego.Chat(Client, "*dejo de trabajar*", 3);
                    Juego.Poof(Client, "poof");
                    Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoCuenta2++;
                TiempoRestante = TiempoRestante - 1000;

                // TiempoCuenta2 runs on its own 60-tick cycle: TrabajoTiempo, the minutes shown,
                // drops once a minute, separate from the whisper counter.
                if (TiempoCuenta2 == 60)
                {
                    Client.GetRoleplay().TrabajoTiempo--;
                    TiempoCuenta2 = 0;
                }

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        // The whisper uses integer division: after the first 60 calls, 540,000 ms
                        // prints 9.
                        Client.SendWhisper("Te restan " + (TiempoRestante / 60000) + " minuto(s) para terminar tu turno");
                        TiempoCuenta = 0;
                    }
                }
                else
                {
                    // Without a company no wage is paid and the counters are not reset.
                    if (Client.GetRoleplay().Empresa == null)
                        return;

                    Habbo CobroTurno = Client.GetHabbo();
                    // The company's Pago is added straight to the Habbo credits and then sent to
                    // the client through ActualizarCreditos.
                    CobroTurno.Credits += Client.GetRoleplay().Empresa.Pago;
                    Client.GetRoleplay().ActualizarCreditos();
                    NivelesRol.darExperiencia(Client, 10);
                    Client.GetRoleplay().TrabajoTiempo = 10;
                    Juego.Chat(Client, "*completo un turno de trabajo*", 6);
                    Client.SendWhisper("Recibiste tu pago de " + Client.GetRoleplay().Empresa.Pago + " y comenzaste un nuevo turno de trabajo");
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Client, "ACH_Turnos", 1);
                    Client.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Turnos, 1);
                    Client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Turnos, 1);
                    Client.GetRoleplay().Turnos++;
                    Client.GetRoleplay().TrabajoTiempo = 10;
                    Client.GetHabbo().GetStats().AchievementPoints += 25;
                    // Resetting the countdown and both counters instead of calling Finalizar
                    // starts the next shift on the next call, so shifts chain until a stop
                    // condition is met.
                    TiempoRestante = 10 * 1000 * 60;
                    TiempoCuenta = 0;
                    TiempoCuenta2 = 0;
                }
            }
            catch (Exception e)
            {
                // Any exception ends the shift timer through Finalizar, without the list cleanup
                // done on a normal stop.
                Finalizar();
            }
        }
    }
}
